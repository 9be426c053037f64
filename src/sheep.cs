/*
 * Animates one sheep sprite on a round planet by stepping through a fixed cycle of motion states.
 * Each state has a Set method that seeds random parameters and an Update method that runs every
 * frame. Start picks a random first state, and Update dispatches on it and writes the working
 * scale back. A timeout in changeTime, or a landing inside an Update method, calls ChangeState,
 * which moves to the next enum value and wraps after SKIPPING. After OnIsDelete the state logic
 * stops: the sheep flies off, spins, shrinks, plays animTexture frames and destroys its GameObject
 * once its x scale reaches zero.
 */
using UnityEngine;

public class sheep : MonoBehaviour {

    /// <summary>
    /// Bounds for the random countdown that Start and ChangeState put into changeTime; some Set
    /// methods replace it with their own range.
    /// </summary>
    private const float actionTimeMin = 2.0f;
    private const float actionTimeMax = 3.0f;

    private const float moveSpeedMin = 20.0f;
    private const float moveSpeedMax = 40.0f;

    private const float velocityMin = 1.0f;
    private const float velocityMax = 1.05f;

    private const float jumpPowerMin = 100.0f;
    private const float jumpPowerMax = 120.0f;

    /// <summary>
    /// The declaration order is the play order, because ChangeState adds one to state and wraps
    /// from SKIPPING back to BURST_OPEN. MAX must stay last, since Start uses it as the exclusive
    /// upper bound of its random pick.
    /// </summary>
    public enum STATE
    {
        BURST_OPEN = 0, //5つの大きな円
        FIGURE_EIGHT,   //12の数字形状
        ROLL_INTO,      //転がる、角度変化
        SPONGE,         //スポンジの動き
        BURST_OPEN2,    //8つの大きな円
        SHUDDER,        //ぶるぶる
        SIDE_ROLL,      //横ロール軸回転
        BURST_OPEN3,    //３つの大きな円
        SKIPPING ,      //スキップ
        MAX
    }

    //色の配列
    public Color[] color;

    /// <summary>
    /// Start overwrites this with a random state, so the inspector value does not decide the first
    /// motion.
    /// </summary>
    public STATE state = STATE.SIDE_ROLL;   //状態

    /// <summary>
    /// Seconds left before Update forces ChangeState; it is counted down with
    /// gameManager.deltaTime.
    /// </summary>
    private float changeTime;           //状態が変わるまでの時間
    private Vector3 moveDirc;           //移動する方向
    private float moveSpeed;            //移動量
    private float velocity;             //変化量
    private float jumpPower;            //跳ねる力
    /// <summary>
    /// Velocity in units per second, added to the position each frame; the gravity steps subtract
    /// from its y.
    /// </summary>
    private Vector3 movePower = Vector3.zero;           //移動強さ
    /// <summary>
    /// Launch velocity kept by SetRollInto and SetSkipping so that each bounce can restart from it.
    /// </summary>
    private Vector3 startPower = Vector3.zero;          //移動強さの初期値
    /// <summary>
    /// Landing height, taken from the y position when a hopping state starts; landing below it
    /// clamps y and ends or repeats the hop.
    /// </summary>
    private float ground;   //地面の高さ
    /// <summary>
    /// Accumulated z rotation in degrees, rebuilt into a quaternion every frame by the spinning
    /// states.
    /// </summary>
    private float rotationCount;        //回転させる量
    /// <summary>
    /// Working copy of localScale for the current frame; the Update methods change it and Update
    /// writes it back after the dispatch.
    /// </summary>
    private Vector3 newScale = Vector3.zero;            //さらに縮むサイズ
    private float randomGravity;        //ランダムな重力
    private float moveTime;             //移動確認の時間
    private float swingTime;            //揺れを確認する時間
    private Vector3 baseScale = Vector3.zero;           //ベースのスケール
    private Vector3 basePosition = Vector3.zero;        //ベースの位置
    /// <summary>
    /// Coin flip made in SetFigureEight and SetSideRoll that selects the mirrored variant of those
    /// motions.
    /// </summary>
    private bool randomMove;
    /// <summary>
    /// Sponge phase flag: false while the sheep swells during the hop, true once it has passed
    /// baseScale.x + 3 and is shrinking back.
    /// </summary>
    private bool scaleMove;
    private float randomSwingRange;
    /// <summary>
    /// Once set, Update runs only the fly-away-and-shrink path and no state ever runs again.
    /// </summary>
    private bool isDelete;              //削除する用フラグ
    private sheepManager sheepManagerScript;
    private Transform myTransform;

    //惑星の中心と半径
    private Vector3 planetCenter = new Vector3(0.0f,-1432.0f,0.0f);
    /// <summary>
    /// Used together with planetCenter as a sphere; several Update methods project the sheep back
    /// onto this radius when it is outside.
    /// </summary>
    private float planetRadius = 1900.0f;
    
    /// <summary>
    /// Frames of the delete animation, shown at ten frames per second of animTime.
    /// </summary>
    public Texture[] animTexture;
    private float animTime = 0.0f;
    
	void Awake()
	{
		// Caches the transform in Awake so it is ready before Start and the Set methods use it.
		myTransform = transform;
	}

	void Start () {

        //オブジェクトが重なるのでランダムに移動させる
        Vector3 newPosition = transform.position;
        // The integer overload of Random.Range excludes its upper bound, so z moves by a multiple
        // of 50 between -250 and 200.
        newPosition.z += UnityEngine.Random.Range(-5, 5) * 50;
        transform.position = newPosition;

        // Copying the sheep's z into the centre makes the Distance checks measure only in the x-y
        // plane.
        planetCenter.z = myTransform.position.z;

		sheepManagerScript = GameObject.Find("sheepManager").GetComponent<sheepManager>();

        movePower = Vector3.zero;
        //移動までの時間
        changeTime = UnityEngine.Random.Range(actionTimeMin, actionTimeMax);
        //最初の状態をランダムに決める
        state = (STATE)UnityEngine.Random.Range(0, (int)STATE.MAX);
        // The integer Random.Range above never returns MAX, so state is one of the nine real
        // states. Each case calls its Set method, and all three burst variants share SetBurstOpne.
        switch (state)
        {
            case STATE.BURST_OPEN:
                SetBurstOpne();
                break;

            case STATE.BURST_OPEN2:
                SetBurstOpne();
                break;

            case STATE.BURST_OPEN3:
                SetBurstOpne();
                break;

            case STATE.FIGURE_EIGHT:
                SetFigureEight();
                break;

            case STATE.ROLL_INTO:
                SetRollInto();
                break;

            case STATE.SPONGE:
                SetSponge();
                break;

            case STATE.SHUDDER:
                SetShudder();
                break;

            case STATE.SIDE_ROLL:
                SetSideRoll();
                break;

            case STATE.SKIPPING:
                SetSkipping();
                break;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (isDelete == false)
        {

            //現在のスケールを取得
            newScale = myTransform.localScale;

            // The Update methods move the transform directly; only UpdateSponge and UpdateShudder
            // change newScale.
            switch (state)
            {
                default:
                    break;

                case STATE.BURST_OPEN:
                    UpdateBurstOpne();
                    break;

                case STATE.BURST_OPEN2:
                    UpdateBurstOpne();
                    break;

                case STATE.BURST_OPEN3:
                    UpdateBurstOpne();
                    break;

                case STATE.FIGURE_EIGHT:
                    UpdateFigureEight();
                    break;

                case STATE.ROLL_INTO:
                    UpdateRollInto();
                    break;

                case STATE.SPONGE:
                    UpdateSponge();
                    break;

                case STATE.SHUDDER:
                    UpdateShudder();
                    break;

                case STATE.SIDE_ROLL:
                    UpdateSideRoll();
                    break;

                case STATE.SKIPPING:
                    UpdateSkipping();
                    break;
            }

            //大きさを戻す
            myTransform.localScale = newScale;

            // SPONGE and BURST_OPEN skip the countdown and leave only when their own Update method
            // detects a landing; the other states also advance when changeTime runs out.
            if (state != STATE.SPONGE && state != STATE.BURST_OPEN && state != STATE.SPONGE)
            {
                //遷移までの時間を減らす
                changeTime -= gameManager.deltaTime;

                //時間が切れたら遷移
                if (changeTime < 0.0f)
                {
                    ChangeState();
                }
            }
        }
        //delete用処理
        else
        {
            //現在のアニメーション位置を出す
            int i = (int)(animTime * 10.0f);

            // Frame index is animTime × 10, so animTime 0.25 shows frame 2. Past the last frame,
            // the texture stays on the final image and animTime stops growing.
            if (i < animTexture.Length)
            {
                GetComponent<Renderer>().material.mainTexture = animTexture[i];
                animTime += gameManager.deltaTime;
            }

            //移動先の座標を作成
            Vector3 newPosition = myTransform.position;

            //座標設定
            newPosition += moveDirc * moveSpeed * gameManager.deltaTime;

            //移動量を変更
            moveSpeed *= 1.02f;

            //座標適用
            myTransform.position = newPosition;

            //大きさ取得
            newScale = myTransform.localScale;

            //大きさ設定
            newScale -= new Vector3(50.0f, 50.0f, 0.0f) * gameManager.deltaTime;

            //大きさ適用
            myTransform.localScale = newScale;

            //現在の角度に回転値を設定
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationCount);

            //回転値変化
            rotationCount += 800.0f * Time.deltaTime;

            // The scale shrinks 50 units per second on x and y, so a sheep with x scale 100
            // disappears after about two seconds. Meanwhile moveSpeed grows 2% per frame, so its
            // acceleration depends on the frame rate.
            if (newScale.x <= 0.0f)
            {
                // Only the GameObject is removed here; the sheep's count was already lowered by
                // whoever called OnIsDelete.
                Destroy(gameObject);
            }
        }
	}

    /// <summary>
    /// Lets sheepManager skip sheep that are already in their exit animation when choosing sheep to
    /// remove.
    /// </summary>
    public bool GetIsDelete()
    {
        return isDelete;
    }

    /// <summary>
    /// 削除用処理が動いた
    /// </summary>
    public void OnIsDelete()
    {
        // Switches Update to the exit path on the next frame. The direction is a random x-y vector
        // normalized to length one; if both components are near zero, Unity's Normalize gives zero
        // and the sheep only spins and shrinks in place.
        isDelete = true;

        //移動する方向を設定
        moveDirc = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), 0.0f);

        //移動する方向を正規化する
        moveDirc.Normalize();

        //移動の速さを設定
        moveSpeed = UnityEngine.Random.Range(200.0f, 400.0f);

        //回転値リセット
        rotationCount = 0.0f;

        //現在の角度の初期化
        myTransform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// 一つ先のアニメーションを実行
    /// </summary>
    void ChangeState()
    {
        //数値一個ずつリセット
        movePower = Vector3.zero;
        // A fresh default countdown; the Set method called below may overwrite it.
        changeTime = UnityEngine.Random.Range(actionTimeMin, actionTimeMax);

        //現在の状態を一つ先に
        state += 1;

        //範囲内であるかチェック
        if (state > STATE.SKIPPING)
        {
            //一番最初に戻す
            state = STATE.BURST_OPEN;
        }

        // Same Set dispatch as in Start, so each state re-seeds its parameters from the sheep's
        // current position every time it is entered.
        switch (state)
        {
            case STATE.BURST_OPEN:
                SetBurstOpne();
                break;

            case STATE.BURST_OPEN2:
                SetBurstOpne();
                break;

            case STATE.BURST_OPEN3:
                SetBurstOpne();
                break;

            case STATE.FIGURE_EIGHT:
                SetFigureEight();
                break;

            case STATE.ROLL_INTO:
                SetRollInto();
                break;

            case STATE.SPONGE:
                SetSponge();
                break;

            case STATE.SHUDDER:
                SetShudder();
                break;

            case STATE.SIDE_ROLL:
                SetSideRoll();
                break;

            case STATE.SKIPPING:
                SetSkipping();
                break;
        }
    }

    /// <summary>
    /// Ballistic jump with 2200 units/s² gravity. With an upward speed of 1000, the apex comes
    /// after about 0.45 s and the sheep returns to ground after about 0.9 s. The spin runs at
    /// 600°/s, opposite in sign to the horizontal motion.
    /// </summary>
    void UpdateBurstOpne()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

        //重力をかける
        //移動量ダウン
        movePower.y -= 2200.0f * gameManager.deltaTime;

        //適当に回転させる
        if (movePower.x < 0.0f)
        {
            //角度を現在の角度に設定
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationCount);
            //回転値変化
            rotationCount += 600.0f * gameManager.deltaTime;
        }
        else
        {
            //角度を現在の角度に設定
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationCount);
            //回転値変化
            rotationCount -= 600.0f * gameManager.deltaTime;
        }

        //算出した加速度を現在の移動量に足す
        newPosition += movePower * gameManager.deltaTime;

        //(計算に使用して使い捨て)自分の位置を原点に設定して惑星半径を数値に入れて惑星外に出ているかを確認する
        if (Vector3.Distance(myTransform.position, planetCenter) > planetRadius)
        {
            //自分が惑星表面についていれば動かないように
            if (ground < newPosition.y)
            {
                // The sphere test uses the position before this frame's move. While a sheep
                // outside the radius is still above ground, its horizontal speed decays 5% per
                // frame.
                movePower.x *= 0.95f;
            }
            else
            {
                //着地させる
                Vector3 testVec = newPosition - planetCenter;
                // Projects the new position along the line from planetCenter onto the sphere
                // surface.
                testVec.Normalize();
                newPosition = planetCenter + (testVec * planetRadius);
            }
        }

        //床高さ制限
        if (ground > newPosition.y)
        {
            // Landing back at launch height ends the burst at once, whatever changeTime remains.
            newPosition.y = ground;

            //遷移
            ChangeState();
        }

        //メッシュに適用
        myTransform.position = newPosition;

    }

    /// <summary>
    /// Horizontal speed is 400–500 with a random sign, and upward speed is 800–1100. ground is the
    /// current height, so the landing test fires when the sheep comes back down to where it jumped
    /// from.
    /// </summary>
    void SetBurstOpne()
    {
        //横方向の加速度をランダムに設定
        movePower.x = UnityEngine.Random.Range(400.0f, 500.0f);

        //多分左右に飛ばすので値を変更
        if (UnityEngine.Random.Range(0.0f, 100.0f) < 50.0f)
        {
            //値をひっくり返す
            movePower.x *= -1.0f;
        }

        //縦方向の制限
        movePower.y = UnityEngine.Random.Range(800.0f, 1100.0f);

        //回転の初期化
        myTransform.rotation = Quaternion.identity;

        //現在の高さを設定
        ground = myTransform.position.y;

        //回転値初期化
        rotationCount = 0.0f;

        //xの正負で向きを変更
        SetTextureDirec(movePower.x);

    }


    /// <summary>
    /// Repeated rolling bounces. Gravity is random per entry (500–600), and the spin runs at 400°/s
    /// against the horizontal direction. Unlike the other states, the sphere projection here runs
    /// after the floor clamp.
    /// </summary>
    void UpdateRollInto()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

        //下に引っ張られる力をかける
        movePower.y -= randomGravity * gameManager.deltaTime;

        //ゆっくり回しておく
        if (movePower.x < 0.0f)
        {
            //角度を現在の角度に設定
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationCount);
            //回転値変化
            rotationCount += 400.0f * gameManager.deltaTime;
        }
        else
        {
            //角度を現在の角度に設定
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, rotationCount);
            //回転値変化
            rotationCount -= 400.0f * gameManager.deltaTime;
        }

        //算出した加速度を現在の移動量に足す
        newPosition += movePower * gameManager.deltaTime;



        //床高さ制限
        if (ground > newPosition.y)
        {
            // On each landing both launch components lose 10% and are reloaded into movePower, so
            // an upward speed of 300 becomes 270, then 243.
            newPosition.y = ground;

            //減速
            startPower.x *= 0.9f;
            startPower.y *= 0.9f;

            // ground then drops by 20 each bounce, so every following landing happens 20 units
            // lower.
            movePower = startPower;

            //高さ抑える
            ground -= 20.0f;
        }

        //(計算に使用して使い捨て)自分の位置を原点に設定して惑星半径を数値に入れて惑星外に出ているかを確認する
        if (Vector3.Distance(myTransform.position, planetCenter) > planetRadius)
        {
            //着地させる
            Vector3 testVec = newPosition - planetCenter;
            testVec.Normalize();
            newPosition = planetCenter + (testVec * planetRadius);
        }

        //メッシュに適用
        myTransform.position = newPosition;
    }

    /// <summary>
    /// Uses a fixed three-second lifetime instead of the random one set by ChangeState.
    /// </summary>
    void SetRollInto()
    {
        changeTime = 3.0f;

        //横方向の移動量を設定
        movePower.x = UnityEngine.Random.Range(100.0f, 150.0f);

        //多分左右に飛ばすので値を変更
        if (UnityEngine.Random.Range(0.0f, 100.0f) < 50.0f)
        {
            //値をひっくり返す
            movePower.x *= -1.0f;
        }

        //縦方向の制限
        movePower.y = UnityEngine.Random.Range(250.0f, 350.0f);

        // Keeps the launch velocity so UpdateRollInto can restart each bounce from a decayed copy.
        startPower = movePower;

        //回転の初期化
        myTransform.rotation = Quaternion.identity;

        //現在の高さを設定
        ground = myTransform.position.y;

        //回転値初期化
        rotationCount = 0.0f;

        //重力
        randomGravity = UnityEngine.Random.Range(500.0f, 600.0f);

        //xの正負で向きを変更
        SetTextureDirec(movePower.x);

    }

    /// <summary>
    /// Velocity, not position, follows sin(t) on x and cos(2t) on y, each scaled by
    /// randomSwingRange. Integrated over time, this traces a 1:2 loop: x like -cos(t) and y like
    /// sin(2t)/2, which draws a figure eight. The sprite wobbles ±4° at 10 rad/s.
    /// </summary>
    void UpdateFigureEight()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

        myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Sin(10.0f * swingTime) * 4.0f);

        //数字のようなものを書くようにする
        if (randomMove == true)
        {
            newPosition +=  new Vector3(Mathf.Sin(moveTime * 1.0f) * randomSwingRange,
                            Mathf.Cos((moveTime * 1.0f) + (moveTime * 1.0f)) * randomSwingRange,
                                                    0.0f) * gameManager.deltaTime;
        }
        else
        {
            newPosition += new Vector3(Mathf.Sin(moveTime * 1.0f) * randomSwingRange,
                                      -Mathf.Cos((moveTime * 1.0f) + (moveTime * 1.0f)) * randomSwingRange,
                                                    0.0f) * gameManager.deltaTime;
        }

        // Points the texture along the horizontal direction of this frame's step, so it flips
        // twice per loop.
        SetTextureDirec(newPosition.x - myTransform.position.x);

        //惑星に食われない処理
        //(計算に使用して使い捨て)自分の位置を原点に設定して惑星半径を数値に入れて惑星外に出ているかを確認する
        if (Vector3.Distance(myTransform.position, planetCenter) > planetRadius)
        {
            //着地させる
            Vector3 testVec = newPosition - planetCenter;
            testVec.Normalize();
            newPosition = planetCenter + (testVec * planetRadius);
        }

        //メッシュに適用
        myTransform.position = newPosition;

        //時間ずらし
        moveTime += gameManager.deltaTime;

        //時間ずらし
        swingTime += gameManager.deltaTime;
    }

    /// <summary>
    /// Lasts 4–5 seconds. Both timers restart so the loop begins at its phase origin.
    /// </summary>
    void SetFigureEight()
    {
        changeTime = UnityEngine.Random.Range(4.0f,5.0f);
        //角度の初期化
        myTransform.rotation = Quaternion.identity;

        moveTime = 0.0f;
        swingTime = 0.0f;

        //多分左右に飛ばすので値を変更
        randomMove = false;
        if (UnityEngine.Random.Range(0.0f, 100.0f) < 50.0f)
        {
            randomMove = true;
        }

        // A larger range gives a wider path; peak speed equals this value in units per second.
        randomSwingRange = UnityEngine.Random.Range(30.0f, 50.0f);
    }

    /// <summary>
    /// Two phases. For the first 0.8 s the sprite shrinks 7 units/s and jitters within ±1 of
    /// basePosition.x. After that it hops with 520 gravity, so an upward speed of 450 keeps it
    /// airborne about 1.7 s. During the hop it swells at 10 units/s, then shrinks back toward
    /// baseScale.
    /// </summary>
    void UpdateSponge()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

        //状態でやることかえる
        if (moveTime < 0.8f)
        {
            //小さくなる
            newScale.x -= 7.0f * gameManager.deltaTime;
            // After 0.8 s the scale is about 5.6 below base, so swelling to base + 3 takes about
            // 0.86 s of the hop.
            newScale.y -= 7.0f * gameManager.deltaTime;

            //横へ移動する
            newPosition.x = basePosition.x + UnityEngine.Random.Range(-1.0f, 1.0f);

        }
        else
        {
            if (scaleMove == false)
            {
                //大きくする
                newScale.x += 10.0f * gameManager.deltaTime;
                newScale.y += 10.0f * gameManager.deltaTime;

                //変化量がベースの値の3以上になったら値を変更する
                if (newScale.x > baseScale.x + 3.0f)
                {
                    scaleMove = true;
                }
            }
            else
            {
                //小さくする
                newScale.x -= 10.0f * gameManager.deltaTime;
                newScale.y -= 10.0f * gameManager.deltaTime;

                //ベースの値に戻す
                if (newScale.x < baseScale.x)
                {
                    // Clamps to the stored base so the shrink cannot undershoot the original size.
                    newScale.x = baseScale.x;
                    newScale.y = baseScale.y;
                }
            }

            //重力
            movePower.y -= 520.0f * gameManager.deltaTime;

            //上に持ち上げる
            //算出した重力を現在の移動量に足す
            newPosition += movePower * gameManager.deltaTime;
        }

        //時間加算
        moveTime += gameManager.deltaTime;

        //床高さ制限
        if (newPosition.y < ground)
        {
            // Landing stops all motion and moves on; this is the only way out of SPONGE, since
            // Update skips its countdown.
            newPosition.y = ground;

            //減速
            movePower = Vector3.zero;

            //遷移
            ChangeState();
        }
        //メッシュに適用
        myTransform.position = newPosition;
    }

    /// <summary>
    /// Sets no changeTime, because the sponge ends on landing rather than on the countdown.
    /// baseScale and basePosition are the anchors that UpdateSponge returns to.
    /// </summary>
    void SetSponge()
    {
        scaleMove = false;

        //回転を戻す
        myTransform.rotation = Quaternion.identity;

        movePower.x = 0.0f;
        movePower.y = UnityEngine.Random.Range(400.0f, 500.0f);

        //床の高さを設定
        ground = myTransform.position.y;

        //時間を戻す
        moveTime = 0.0f;

        //ベースのサイズを設定
        baseScale = myTransform.localScale;

        //ベースの位置を設定
        basePosition = myTransform.position;

    }

    /// <summary>
    /// About every 0.03 s, picks a fresh x offset of ±1 around basePosition and one scale offset of
    /// ±1 applied to both x and y. Between picks, only the timer moves.
    /// </summary>
    void UpdateShudder()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

        //時間が0.03を超えたら
        if (moveTime > 0.03f)
        {
            //横に移動
            float offsetX = UnityEngine.Random.Range(-1.0f, 1.0f);
            newPosition.x = basePosition.x + offsetX;

            //大きさを設定
            float scaleOffset = UnityEngine.Random.Range(-1.0f, 1.0f);
            newScale = new Vector3(baseScale.x + scaleOffset, baseScale.y + scaleOffset, baseScale.z);

            //時間を初期化
            moveTime = 0.0f;
        }

        //時間加算
        moveTime += gameManager.deltaTime;

        //メッシュに適用
        myTransform.position = newPosition;

    }

    /// <summary>
    /// Stores the anchors that each shake is offset from, so the jitter never drifts away from
    /// where the state began.
    /// </summary>
    void SetShudder()
    {
        //回転を戻す
        myTransform.rotation = Quaternion.identity;

        //ベースのサイズを設定
        baseScale = myTransform.localScale;

        //ベースの位置を設定
        basePosition = myTransform.position;

        //時間を戻す
        moveTime = 0.0f;
    }

    /// <summary>
    /// Rocks ±16° at 2.5 rad/s, a period of about 2.5 s, without moving. The sine variant starts
    /// upright and the cosine variant starts tilted 16°.
    /// </summary>
    void UpdateSideRoll()
    {
        //多分左右に飛ばすので値を変更
        if (randomMove == false)
        {
            //角度の設定をしよう
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Sin(2.5f * swingTime) * 16.0f);
        }
        else
        {
            //角度の設定をしよう
            myTransform.rotation = Quaternion.Euler(0.0f, 0.0f, Mathf.Cos(2.5f * swingTime) * 16.0f);
        }
        //時間ずらし
        swingTime += gameManager.deltaTime;

    }

    /// <summary>
    /// Lasts 3–5 seconds, with a coin flip for which rocking phase to use.
    /// </summary>
    void SetSideRoll()
    {
        changeTime = UnityEngine.Random.Range(3.0f, 5.0f);
        //角度の初期化
        myTransform.rotation = Quaternion.identity;

        swingTime = 0.0f;

        //多分左右に飛ばすので値を変更
        randomMove = false;
        if (UnityEngine.Random.Range(0.0f, 100.0f) < 50.0f)
        {
            randomMove = true;
        }
    }

    /// <summary>
    /// Hopping under 850 gravity with a constant horizontal speed. An upward speed of 175 gives
    /// about 0.41 s per hop. Here the sphere projection runs before this frame's movement is added.
    /// </summary>
    void UpdateSkipping()
    {
        //移動先を取得
        Vector3 newPosition = myTransform.position;

		//重力をかける
		movePower.y -= 850.0f * gameManager.deltaTime;

        //床高さ制限
        if (ground  > newPosition.y)
        {
			// Requiring downward motion stops a new bounce from firing on the frame just after
			// one, while the sheep is still below ground.
			if(movePower.y < 0.0f)
			{

				newPosition.y = ground;
				
				//座標リセット
				movePower.y = startPower.y;
				
				//高さ抑える
				float groundShift = 10.0f;
				// With 70% chance ground drops by 10, otherwise it rises by 10, so successive hops
				// wander mostly downward.
				if(UnityEngine.Random.Range(0.0f,100.0f) < 70.0f)
				{
					groundShift *= -1.0f;
				}
				ground += groundShift;
			}
        }

        //(計算に使用して使い捨て)自分の位置を原点に設定して惑星半径を数値に入れて惑星外に出ているかを確認する
        if (Vector3.Distance(myTransform.position, planetCenter) > planetRadius)
        {
            //着地させる
            Vector3 testVec = newPosition - planetCenter;
            testVec.Normalize();
            // Same sphere projection as the other states, pulling the sheep back onto the planet
            // surface.
            newPosition = planetCenter + (testVec * planetRadius);
        }

        //算出した加速度を現在の移動量に足す
        newPosition += movePower * gameManager.deltaTime;

        //メッシュに適用
        myTransform.position = newPosition;

    }

    /// <summary>
    /// Horizontal speed is 80–150 with a random sign, and upward speed is 150–200. startPower keeps
    /// the upward speed that every later hop restarts with.
    /// </summary>
    void SetSkipping()
    {
        //横方向の加速度をランダムに設定
        movePower.x = UnityEngine.Random.Range(80.0f, 150.0f);

        //多分左右に飛ばすので値を変更
        if (UnityEngine.Random.Range(0.0f, 100.0f) < 50.0f)
        {
            //値をひっくり返す
            movePower.x *= -1.0f;
        }

        //縦方向の制限
        movePower.y = UnityEngine.Random.Range(150.0f, 200.0f);

        //回転の初期化
        myTransform.rotation = Quaternion.identity;

        //初期の移動強さを保存
        startPower = movePower;

        //現在の高さを設定
        ground = myTransform.position.y;

        //回転値初期化
        rotationCount = 0.0f;

        //xの正負で向きを変更
        SetTextureDirec(movePower.x);

    }

    /// <summary>
    /// xの値に応じて向きを変える
    /// </summary>
    void SetTextureDirec(float direcX)
    { 
        // 左向きならテクスチャを左右反転
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(direcX < 0.0f ? -1.0f : 1.0f, 1.0f);
    }
    
    void SetID(int id)
    {
    }
}
