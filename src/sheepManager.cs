/*
 * Keeps the number of sheep objects in the scene in step with the numeric sheep total held by
 * createSheep. Each Exec run aims for one object per 15 counted sheep, capped at sheepMax, and
 * spawns a limited batch through Generate and CreateSheep, which choose a prefab by weighted
 * random over unlocked SheepInfo entries. Update plays sheep voices more often as the population
 * grows, and through CheckLimit lowers sheepMax and sends surplus sheep into their exit animation
 * when the frame rate drops. sheepCount is the shared live count: spawning raises it and every
 * removal path lowers it.
 */
using UnityEngine;

public class sheepManager : MonoBehaviour {

	/// <summary>
	/// Fixed length of bornList, the spawn points used once 20 or more sheep exist.
	/// </summary>
	public const int bornMax = 8;	//出現地点の最大数

    private const int sheepTypeMax = 24;

    /// <summary>
    /// One spawnable sheep type. weight is its relative chance in the random draw, and a negative
    /// limitSkillId means it needs no unlock.
    /// </summary>
    [System.Serializable]
    public class SheepInfo
    {
        public int id;              //羊のID
        public int weight;          //重み付けの値
        public int limitSkillId;    //出現させるために開放しなければいけないスキルID
    }

	public int sheepID = 0;
	/// <summary>
	/// Cap on live sheep objects; CheckLimit can lower it to 1000 or 500 but nothing here raises it
	/// again.
	/// </summary>
	public int sheepMax = 6000;
	/// <summary>
	/// Live sheep that are not yet deleting; removal paths decrement it as soon as they call
	/// OnIsDelete.
	/// </summary>
	public int sheepCount;
	public GameObject[] sheepPrefab;
	public GameObject[] bornList = new GameObject[bornMax];
	public GameObject bornStart;

    createSheep createSheepScript;
	
	private GameObject SheepGrp;

    /// <summary>
    /// Upper bound on spawns in one Exec run; the loop stops after oneCreateMax + 1 Generate calls.
    /// </summary>
    public int oneCreateMax = 100;

    private int adsSheepTapNum = 0;
    private int angelSheepTapNum = 0;
    private ExecManager execManager;
    public RandomEntry randomEntryScript;

    //羊の出る確率一覧
    public SheepInfo[] sheepInfoList = new SheepInfo[sheepTypeMax];
    public skillManager skillManagerScript;

    public float sheepVoicdTimeMin = 15.0f;
    public float sheepVoicdTimeMax = 45.0f;


    public float sheepVoicdTime;
    /// <summary>
    /// Indexed by the level of skill 22, so it needs an entry for every level that skill can reach.
    /// </summary>
    public float[] restCreateSheepRate;

    private long backGroundTime;

	// Use this for initialization
	void Start () {
        // Start depends on scene objects with these exact names and registers this object with an
        // ExecManager.
        execManager = GameObject.Find("SheepExecManager").GetComponent<ExecManager>();
        execManager.SetExecObject(gameObject);
        execManager.StartExec(0);

        createSheepScript = GameObject.Find("gameManager").GetComponent<createSheep>();
        SheepGrp = GameObject.Find ("SheepGrp");

	}
	
	// Update is called once per frame
	void Update () {

        // Voices and frame-rate trimming run only while at least one sheep exists.
        if (sheepCount >= 1)
        {
            CheckLimit();

            //羊の数から声のWAITを変える
            float t = ((float)sheepCount / sheepMax);
            // t = 1.25 − count/max, so an empty field waits 18.75–56.25 s between voices and a
            // full one 3.75–11.25 s.
            t = 1.0f - t + 0.25f;
            sheepVoicdTime -= Time.deltaTime;
            if (sheepVoicdTime < 0.0f)
            {
                sheepVoicdTime = UnityEngine.Random.Range(sheepVoicdTimeMin * t,sheepVoicdTimeMax * t);
                // The integer Random.Range excludes 3, so the three sounds are equally likely.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        GameObject.Find("SoundManager").SendMessage("PlaySE", SoundManager.SE.SHEEP_A);
                        break;
                    case 1:
                        GameObject.Find("SoundManager").SendMessage("PlaySE", SoundManager.SE.SHEEP_B);
                        break;
                    case 2:
                        GameObject.Find("SoundManager").SendMessage("PlaySE", SoundManager.SE.SHEEP_C);
                        break;
                }
            }
        }
	}


    //ある程度重かったら羊を減らして対応する
    void CheckLimit()
    {
        // Frame rate strictly between 10 and 20 caps the field at 1000, and below 10 caps it at
        // 500. A rate of exactly 10 or 20 triggers neither cap.
        bool isReduce = false;

        //FPSが20未満だった場合
        if (FPS.fps < 20 && FPS.fps > 10 && sheepMax > 1000)
        {
            //羊を減らす
            sheepMax = 1000;
            isReduce = true;
        }
        if (FPS.fps < 10 && sheepMax > 500)
        {
            //羊を減らす
            sheepMax = 500;
            isReduce = true;
        }

        //データはそのままで減らすので
        if (isReduce)
        {
            //減らす数
            int deleteNum = sheepCount - sheepMax;

            // deleteNum is fixed before the loop, so decrementing sheepCount inside does not move
            // the target; if it is zero or negative, nothing is removed.
            int hitCount = 0;
            //見つけたオブジェを取得
            GameObject[] findObjs = GameObject.FindGameObjectsWithTag("Sheep");

            foreach (GameObject findObj in findObjs)
            {
                //コンポーネントを取得
                if (findObj.GetComponent<sheep>().GetIsDelete() == false)
                {
                    if (hitCount < deleteNum)
                    {
                        // Sheep already leaving were skipped above, so each removed sheep lowers
                        // sheepCount exactly once.
                        findObj.GetComponent<sheep>().OnIsDelete();
                        hitCount += 1;
                        sheepCount--;
                    }
                }
            }
        }

    }

    /// <summary>
    /// 生成を行う
    /// </summary>
    void Exec()
    {
        //現在の羊さんをセット
        decimal createNum = createSheepScript.sheepCount;

        // The total is held as decimal. Capping it at ten million before dividing by 15 bounds the
        // target at about 666,667, which the default sheepMax of 6000 undercuts anyway.
        if (createNum >= new decimal(10000000))
        {
            createNum = new decimal(10000000);
        }
        //割り算
        createNum = createNum / new decimal(15);
        //基準値以上は上限
        if (createNum > sheepMax)
        {
            createNum = sheepMax;
        }
        //自分より多い場合再び生成を行う
        if (createNum > sheepCount)
        {
            // The target never exceeds sheepMax, so while it is above sheepCount, Generate always
            // succeeds. Example: 1500 counted gives a target of 100; with 40 present, 60 are
            // spawned.
            int generateCount = 0;
            //回すと時間がかかるので上限を超えたら抜ける
            while (createNum > sheepCount)
            { 
                Generate();
                generateCount += 1;

                if (generateCount > oneCreateMax)
                {
                    break;
                }
            }
        }
        
    }

    /// <summary>
    /// Credits createSheep with the per-second rate from buildManager times the rate for the
    /// current level of skill 22. The float is converted to decimal through its string form.
    /// </summary>
    public void ExecFromLoad()
    {
        //残りの秒数で何体増えているかを確認
        string restCreateSecRate = restCreateSheepRate[skillManagerScript.GetLevel(22)].ToString();

        //現在の一匹のパーセンテージ*追加数で計算を出しで
        createSheepScript.AddSheepCount(GameObject.Find("buildManager").GetComponent<buildManager>().GetTotalAddPerSec(-1) * decimal.Parse(restCreateSecRate));
    }

    /// <summary>
    /// Timestamp that BackGroundCreate later measures the elapsed seconds from.
    /// </summary>
    public void SetBackGroundTime(long setTime)
    {
        backGroundTime = setTime;
    }

    public void BackGroundCreate()
    {
        //残りの秒数で何体増えているかを確認
        string restCreateSecRate = restCreateSheepRate[skillManagerScript.GetLevel(22)].ToString();


        // Elapsed seconds × per-second rate × skill rate; for example, 60 s at 2 per second with
        // rate 0.5 adds 60.
        decimal elapseSec = (decimal)GameObject.Find("TimeManager").GetComponent<TimeManager>().GetElapseSec(backGroundTime);
        //秒 ✕ (一匹のパーセンテージ✕追加数)ので計算を出しで
        createSheepScript.AddSheepCount(elapseSec * (GameObject.Find("buildManager").GetComponent<buildManager>().GetTotalAddPerSec(-1) * decimal.Parse(restCreateSecRate)));

        // Logs the same product again, recomputed by a second set of lookups.
        Debug.Log("移動してた秒" + elapseSec + "たした数" + elapseSec *
             (GameObject.Find("buildManager").GetComponent<buildManager>().GetTotalAddPerSec(-1) * decimal.Parse(restCreateSecRate)));

    }

    /// <summary>
    /// 引数に応じて対応する生成時間を返す
    /// </summary>
    public float GetRestCreateSheepRate(int lv)
    {
        return restCreateSheepRate[lv];    
    }

	//羊の削除を行えるようにする
	public void DeleteSheep(decimal killRate)
	{
        //1以下の場合は割合で減らす
        if (killRate <= 1)
        {
            // A rate of 1 or less removes that fraction, truncated; 250 sheep at 0.3 removes 75. A
            // negative rate removes nothing.
            decimal deleteNum = sheepCount * killRate;

            //減らした数
            int hitCount = 0;
            //見つけたオブジェを取得
            GameObject[] findObjs = GameObject.FindGameObjectsWithTag("Sheep");

            foreach (GameObject findObj in findObjs)
            {
                //コンポーネントを取得
                if (findObj.GetComponent<sheep>().GetIsDelete() == false)
                {
                    if (hitCount < (int)deleteNum)
                    {
                        findObj.GetComponent<sheep>().OnIsDelete();
                        hitCount += 1;
                        sheepCount--;
                    }
                }
            }
        }
        //基準値が1より大きい場合
        else
        {
            // Any rate above 1 sends every live sheep into its exit animation.
            GameObject[] findObjs = GameObject.FindGameObjectsWithTag("Sheep");

            foreach (GameObject findObj in findObjs)
            {
                //コンポーネントを取得
                if (findObj.GetComponent<sheep>().GetIsDelete() == false)
                {
                    findObj.GetComponent<sheep>().OnIsDelete();
                    sheepCount--;
                }
            }
        }
	}

	//羊を生成する
	void Generate()
	{
        //最大値を超えぬように
        if (sheepCount >= sheepMax)
        {
            // At the cap the call does nothing, so sheepCount and the scene stay unchanged.
            return;
        }

        //カウント加算
        sheepCount++;

        //今から出現させるところ
        Vector3 born = new Vector3();

        //出現地点指定
        float bornScale = 0;

        //数が少ないうちはスタート地点から出す
        if (sheepCount < 20)
        {
            //スタートのらから出す
            born = bornStart.transform.position;

            //生成用
            bornScale = bornStart.transform.localScale.x / 2;
        }
        else
        {
            // The integer Random.Range excludes bornList.Length, so every spawn point can be
            // chosen.
            int i = UnityEngine.Random.Range(0, bornList.Length);

            //出現位置指定
            born = bornList[i].transform.position;

            //生成用
            bornScale = bornList[i].transform.localScale.x / 2;
            
        }

        //カウント用
        Vector3 born2 = new Vector3(0.0f,0.0f,0.0f);

        //ランダムの出現位置
        Quaternion rot = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));

        //ランダムで出した物を設定させる
        born2.x = UnityEngine.Random.Range(0.0f, bornScale);
        born2.y = 0.0f;

        // Rotates the point (r, 0, 0) by a whole-degree angle from 0 to 359 around z. The distance
        // r is uniform up to half the spawn object's x scale.
        born2 = rot * born2;

        // The offset is relative to the chosen spawn point, so the sheep lands within that radius
        // of it.
        born2 += born;

        //生成
        CreateSheep(born2);
	}

    /// <summary>
    /// Same position choice as Generate, but it neither counts nor spawns; the 20-sheep threshold
    /// reads the current sheepCount.
    /// </summary>
    public Vector3 GetRandomPosition()
    {
        //今から出現させるところ
        Vector3 born = new Vector3();

        //出現地点指定
        float bornScale = 0;

        //数が少ないうちはスタート地点から出す
        if (sheepCount < 20)
        {
            //スタートのらから出す
            born = bornStart.transform.position;

            //生成用
            bornScale = bornStart.transform.localScale.x / 2;
        }
        else
        {
            int i = UnityEngine.Random.Range(0, bornList.Length);

            //出現位置指定
            born = bornList[i].transform.position;

            //生成用
            bornScale = bornList[i].transform.localScale.x / 2;

        }

        //カウント用
        Vector3 born2 = new Vector3(0.0f, 0.0f, 0.0f);

        //ランダムの出現位置
        Quaternion rot = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));

        //ランダムで出した物を設定させる
        born2.x = UnityEngine.Random.Range(0.0f, bornScale);
        born2.y = 0.0f;

        born2 = rot * born2;

        born2 += born;

        return born2;

    }

    //生成処理
    void CreateSheep(Vector3 createPosition)
    {
        //ランダム処理の初期化
        randomEntryScript.Init();

        // The random table is cleared and refilled on every spawn, so a type unlocked by a skill
        // becomes eligible on the next sheep.
        EntrySheep();

        //乱数取得
        int getId = randomEntryScript.Get();

        //エラーチェック
        if (getId < 0)
        {
            Debug.Log("なにかがおかしい");
        }

        //羊の情報を検索してIDから対応する羊の配列の添字を返す
        int searchId = -1;
        // If two entries share an id, the loop leaves the last matching index.
        for (int i = 0; i < sheepInfoList.Length; ++i)
        {
            if (sheepInfoList[i].id == getId)
            {
                searchId = i;
            }
        }
        //エラーチェック
        if (getId < 0)
        {
            Debug.Log("なにかがおかしい");
        }

        //生成
        GameObject obj = Instantiate(sheepPrefab[searchId], createPosition, Quaternion.identity);

        //生成された物の親をセット
        obj.transform.SetParent(SheepGrp.transform);
    }

    /// <summary>
    /// Registers every type whose limitSkillId is negative, plus each type whose required skill
    /// skillManager reports as unlocked.
    /// </summary>
    void EntrySheep()
    {
        //表示予定の羊をリストに登録させる
        for (int i = 0; i < sheepInfoList.Length; ++i)
        {
            //指定がないものは当然追加
            if (sheepInfoList[i].limitSkillId < 0)
            {
                //乱数に登録
                randomEntryScript.Add(sheepInfoList[i].id, sheepInfoList[i].weight);
            }
            //スキルが取得されていたら追加、取得されていなかったら追加しない
            else
            {
                if (skillManagerScript.GetIsUnLock(sheepInfoList[i].limitSkillId))
                {
                    //乱数に登録
                    randomEntryScript.Add(sheepInfoList[i].id, sheepInfoList[i].weight);
                }
            }
        }
    }

	//引数で与えた位置に生成する
	public void GenerateOne(Vector3 newPosition)
	{

        //最大値を超えぬように
        if (sheepCount >= sheepMax)
        {
            // Same cap as Generate; the caller's position is used unchanged.
            return;
        }

		//生成する数加算
		sheepCount++;
		
		//生成
        CreateSheep(newPosition);
	}

	//クリック回数を加算
	public void AddAdsSheepTapNum(int addNum)
	{
		adsSheepTapNum += addNum;
        // The clamp keeps the total between 0 and gameManager.intMax, so a negative addNum cannot
        // push it below zero.
        adsSheepTapNum = Mathf.Clamp(adsSheepTapNum, 0, gameManager.intMax);
	}

	//クリック回数を加算
	public void AddAngelSheepTapNum(int addNum)
	{
		angelSheepTapNum += addNum;
        angelSheepTapNum = Mathf.Clamp(angelSheepTapNum, 0, gameManager.intMax);
	}

	//クリック回数を返す
	public int GetAdsSheepTapNum()
	{
		return adsSheepTapNum;
	}
	//クリック回数を返す
	public int GetAngelSheepTapNum()
	{
		return angelSheepTapNum;
	}

    public void Save()
    {
        // Only the two tap totals are persisted here; sheepCount and sheepMax are not saved.
        PlayerPrefs.SetInt("adsSheepTapNum", adsSheepTapNum);
        PlayerPrefs.SetInt("angelSheepTapNum", angelSheepTapNum);
    }

    public void Load()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts both totals at
        // zero.
        adsSheepTapNum = PlayerPrefs.GetInt("adsSheepTapNum");
        angelSheepTapNum = PlayerPrefs.GetInt("angelSheepTapNum");
    }
}
