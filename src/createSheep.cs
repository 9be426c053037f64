/*
 * Keeps the player's sheep counts and adds income every frame, and each valid tap adds more.
 * Update reads the building income from buildManager each frame and adds it either in 0.1-second
 * steps or scaled by timeSpeed. It refreshes the UI text, caps the counters at
 * gameManager.decimalMax and passes the running total to GameCenterManager. Tap income comes from
 * handManager, and KillSheep, TenseiReset and AddSheepCount change the same counts. Save and Load
 * store them in PlayerPrefs, and the decimals are kept as strings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class createSheep : MonoBehaviour
{
    public Text sheepCountText;     // 羊の数のテキスト
    public Text sheepPerSecText;    // 1秒あたりの羊の増加数のテキスト
    public Text sheepPerTapText;    // タップあたりの羊の増加数のテキスト

    /// <summary>
    /// The current spendable count: KillSheep lowers it and never lets it go below 0.
    /// </summary>
    public decimal sheepCount = 1;   // 保有してる羊の数
    /// <summary>
    /// The running total across tensei resets: KillSheep never lowers it, and it is the value sent
    /// for the GameCenter check.
    /// </summary>
    public decimal sumSheepCount = 1; // 全体の累積羊の数
    public decimal consumeSheepCount; // これまで犠牲になった羊の数
    /// <summary>
    /// A base per-second amount added to the building income in Update and SetText.
    /// </summary>
    public ulong auto_per_sec;     // 1秒あたりの羊増加数

    private gameManager gameManagerScript;  // マネージャースクリプト
    private buildManager buildManagerScript;    // buildManagerスクリプト
    private handManager handManagerScript;  // handManagerスクリプト

    public sheepManager sheepManagerScript; // sheepManagerスクリプト

    /// <summary>
    /// Time left over that is still below one 0.1-second step. Update carries it from frame to
    /// frame while timeSpeed is 0.
    /// </summary>
    private float time;

    public GameObject nudeSheepPrefab;    // Objectプレハブ格納
    public GameObject tapAddTextPrefab;   // タップしたところに現れるテキスト

    private decimal tapNum;    // タップした回数

    public SoundManager soundManagerScript;   // SoundManagerスクリプト取得

    private int tenseiNum;      // 転生回数

	// UI当たり判定
	[System.Serializable]
	public class uguiData
    {
		public GameObject uguiButton;
		public Vector3 hitRange;	// x,yで当たり判定範囲
	}
	/// <summary>
	/// Screen areas that GetIsCheckTouchUguiButton treats as buttons, so taps inside them do not
	/// create sheep.
	/// </summary>
	public uguiData[] uguiDataInfo;

    // GameCenterスコア送信時のチェック
    int gameCenterCheckIndex;
    public GameCenterManager gamecenterManagerScript;

    void Start()
    {
        gameManagerScript = GetComponent<gameManager>();
        buildManagerScript = GameObject.Find("buildManager").GetComponent<buildManager>();
        handManagerScript = GameObject.Find("handManager").GetComponent<handManager>();
    }

    // 1フレームごとの処理
    void Update()
    {
        // Time is kept only while timeSpeed is 0; the other branch clears it.
        time += gameManager.deltaTime;

        //秒間加算量取得
        decimal tempAutoPerSec = auto_per_sec;
        // Asks for the building income every frame, so level, skill and fever changes take effect
        // at once.
        tempAutoPerSec += buildManagerScript.GetTotalAddPerSec();

        if (gameManagerScript.timeSpeed == 0)  // timescaleが0じゃないときはtime == 0(バグ防止)
        {
            if (time >= 0.1f)
            {
				// Splits time into whole tenths and a remainder. For example, 0.37 becomes 3.7;
				// floor gives 3, so 0.3 seconds is credited and 0.07 is carried into the next
				// frame.
				float saveTime = time;
				saveTime *= 10;
				time *= 10;

        		saveTime = Mathf.Floor(saveTime);
        		time -= saveTime;
				time /= 10;

				saveTime /= 10;

				// Both counts grow by the same amount, so the total never falls behind the
				// spendable count through income.
				sheepCount += tempAutoPerSec * (decimal)saveTime;
				sumSheepCount += tempAutoPerSec * (decimal)saveTime;

				// マイナスになっていたら０にしようね
                if(time < 0)
                {
                    time = 0;
                }

            }
        }
        else
        {
            // When timeSpeed is not 0, income is the per-second rate × timeSpeed on every frame,
            // whatever the frame length.
            sheepCount += tempAutoPerSec * gameManagerScript.timeSpeed;
            sumSheepCount += tempAutoPerSec * gameManagerScript.timeSpeed;
            time = 0;
        }

        // テキストアップデート
        SetText();

        // マウスで左クリックしたとき
        if (Input.GetMouseButtonDown(0))
        {
            // タップ驚きの許可をとっていなかったら使われない
            if (gameManagerScript.GetIsHelp())
            {
                // While GetIsHelp is true, a click does nothing at all.
                return;
            }

            TapCreateSheep();
        }

        // 変数がオーバーフローされた時の対策おーばーふろーさんバイバイ
        if(sheepCount > gameManager.decimalMax)
        {
            // Each counter is capped at gameManager.decimalMax after income and taps are added.
            sheepCount = gameManager.decimalMax;
        }
        if(sumSheepCount > gameManager.decimalMax)
        {
            sumSheepCount = gameManager.decimalMax;
        }

        // GameCenterスコア送信をチェック
        if(gamecenterManagerScript.GetIsCheck())
        {
			if(gameCenterCheckIndex == 0)
			{
				Debug.Log("インデックスが０になってます");
			}

            // Sends the running total together with the current index, which AddGameCenterIndex,
            // SetGameCenterIndex and Load set.
            gamecenterManagerScript.CheckUpdate(gameCenterCheckIndex ,sumSheepCount);
        }
    }
    
    // GameCenterスコア送信のインデックスの追加
    public void AddGameCenterIndex()
    {
        gameCenterCheckIndex++;
    }
    
	public void SetGameCenterIndex(int setIndex)
	{
		gameCenterCheckIndex = setIndex;
	}

    //羊を増やす
    public void TapCreateSheep()
    {
		// A tap is ignored while any menu or panel with one of these names exists in the scene.
		if(GameObject.Find("BuildMenu(Clone)") != null ||
		   GameObject.Find("HandMenu(Clone)") != null ||
		   GameObject.Find("SkillMenu(Clone)") != null ||
		   GameObject.Find("TrophyMenu(Clone)") != null ||
		   GameObject.Find("OptionMenu(Clone)") != null ||
		   GameObject.Find("AdsPanel") != null ||
		   GameObject.Find("SnsPanel") != null ||
		   GameObject.Find("ReviewPanel") != null ||
		   GameObject.Find("BackKeyPanel") != null)
		{
			// 何もしない
			return;
		}

		if(GetIsCheckTouchUguiButton())
		{
			// 何もしない
			return;
		}




        // 色々ごちゃごちゃやってるのはUIフリック対策お願いです

        switch (UnityEngine.Random.Range(0, 3))
        {
            // Random.Range with int bounds excludes the upper bound, so values 0 to 2 choose one
            // of the three sheep sounds with equal chance.
            case 0:
                soundManagerScript.PlaySE(SoundManager.SE.SHEEP_A);
                break;
            case 1:
                soundManagerScript.PlaySE(SoundManager.SE.SHEEP_B);
                break;
            case 2:
                soundManagerScript.PlaySE(SoundManager.SE.SHEEP_C);
                break;
        }

        // タップした時の場所にテキスト作りましょう
        Vector3 TapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        // Scales viewport coordinates by 640 × 1136 and moves the origin to the centre; viewport
        // (0.5, 0.5) becomes (0, 0). The text is then raised by 100 on y.
        TapPosition.x *= 640;
        TapPosition.y *= 1136;
        TapPosition.x -= 320;
        TapPosition.y -= 568;
        TapPosition.y += 100;

        // The text appears at the tap position in the same centred coordinates that
        // GetIsCheckTouchUguiButton uses for its hit test.
        GameObject tapTextObj = Instantiate(tapAddTextPrefab, TapPosition, Quaternion.identity);
        tapTextObj.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // タップした数を増やしちゃう
        tapNum++;

        // The tap count is capped at decimalMax as well.
        if(tapNum > gameManager.decimalMax)
        {
            tapNum = gameManager.decimalMax;
        }

        // 羊を増やすー
        sheepCount += handManagerScript.GetTotalAddPerTap();
        // GetTotalAddPerTap is called once for each count, so both counts use the value it returns
        // at that moment.
        sumSheepCount += handManagerScript.GetTotalAddPerTap();
    }

	public bool GetIsCheckTouchUguiButton()
	{
        Vector3 TouchPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        TouchPos.x *= 640;
        TouchPos.y *= 1136;
        TouchPos.x -= 320;
        TouchPos.y -= 568;

		// Each entry is a box centred on its button's localPosition with half-widths hitRange.x
		// and hitRange.y. The comparisons are strict, so a touch exactly on an edge counts as
		// outside. For example, a button at (0, -500) with hitRange (100, 50) catches touches with
		// y between -550 and -450.
		for(int i = 0; i < uguiDataInfo.Length; ++i)
		{
			if(TouchPos.y < (uguiDataInfo[i].uguiButton.transform.localPosition.y + uguiDataInfo[i].hitRange.y))
			{
				if(TouchPos.y > (uguiDataInfo[i].uguiButton.transform.localPosition.y - uguiDataInfo[i].hitRange.y))
				{
					if(TouchPos.x < (uguiDataInfo[i].uguiButton.transform.localPosition.x + uguiDataInfo[i].hitRange.x))
					{
						if(TouchPos.x > (uguiDataInfo[i].uguiButton.transform.localPosition.x - uguiDataInfo[i].hitRange.x))
						{
							// タッチ判定範囲内である場合はtrueを返しマス
							return true;
						}
					}
				}
			}
		}

		return false;
	}

    // テキスト表示
    void SetText()
    {
        if (sheepCountText != null)
        {
            sheepCountText.text = sheepCount.ToString("N0");
        }
        if (sheepPerSecText != null)
        {
            // Uses the same income sum as Update, so the per-second text matches what Update is
            // adding.
            decimal tempAutoPerSec = auto_per_sec;
            tempAutoPerSec += buildManagerScript.GetTotalAddPerSec();

            sheepPerSecText.text = tempAutoPerSec.ToString("N0");
        }
        if (sheepPerTapText != null)
        {
            sheepPerTapText.text = handManagerScript.GetTotalAddPerTap().ToString("N0");
        }
    }

    // 羊の量を返す関数
    public decimal GetSheepCount()
    {
        return sheepCount;
    }
    public decimal GetSumSheepCount()
    {
        return sumSheepCount;
    }

    // 羊を殺す関数
    public void KillSheep(decimal killCount)
    {
        soundManagerScript.PlaySE(SoundManager.SE.DELETE_SHEEP);    // 羊消えるよー

        // 描画から消す
        if(sheepCount != 0)
        {
            // The share of the flock to remove is passed as a fraction; for example, killing 50 of
            // 200 passes 0.25. The call is skipped at 0 sheep because dividing a decimal by 0
            // throws.
            sheepManagerScript.DeleteSheep(killCount / sheepCount);
        }

        // Every sheep killed is added to consumeSheepCount, even when killCount is more than the
        // sheep the player has.
        sheepCount -= killCount;
        consumeSheepCount += killCount;

        if(consumeSheepCount > gameManager.decimalMax)
        {
            consumeSheepCount = gameManager.decimalMax;
        }

        // sheepCountが０より小さくなったら０にする
        if(sheepCount < 0)
        {
            // The count is lowered to 0 after it is subtracted, so a kill larger than the count
            // leaves 0 and not a negative value.
            sheepCount = 0;
        }

        SetText();
    }

    // 犠牲になった羊の数返す関数
    public decimal GetConsumeSheepCount()
    {
        return consumeSheepCount;
    }

    // 押された回数(タップした回数)返す関数
    public decimal GetTapNum()
    {
        return tapNum;
    }

    // 転生数を返す関数
    public int GetTenseiNum()
    {
        return tenseiNum;
    }
    // 転生数を増やす関数
    public void AddTenseiNum()
    {
        tenseiNum++;

		// Kept at or below intMax so it stays within int.
		tenseiNum = Mathf.Clamp(tenseiNum, 0, gameManager.intMax);
    }

    // 転生されたときに呼ばれるリセット関数
    public void TenseiReset()
    {
        // 犠牲になった羊の数も選定として加算してあげてもいいんじゃないの？
        // 羊はこれまでの人生が忙しすぎたんだよ
        // という感じで全部殺しちゃう感じ
        KillSheep(sheepCount);

        // Because KillSheep runs first, the whole flock is added to consumeSheepCount. The player
        // then starts again with exactly 1 sheep, and that sheep is also added to the total.
        sheepCount = 1;  // 羊の量ではガチガチにリセット!
        sumSheepCount += 1;    // 累計数足し
    }

    // 羊の数を追加する
    public void AddSheepCount(decimal addSheepNum)
    {
        sheepCount += addSheepNum;
        sumSheepCount += addSheepNum;
    }

    // セーブ
    public void Save()
    {
        // Save and Load must use the same key strings. The decimals go through ToString and come
        // back through decimal.Parse.
        PlayerPrefs.SetString("sheepCount", sheepCount.ToString());
        PlayerPrefs.SetString("consmeSheepCount", consumeSheepCount.ToString());
        PlayerPrefs.SetString("tapNum", tapNum.ToString());
        PlayerPrefs.SetInt("tenseiNum", tenseiNum);
		PlayerPrefs.SetInt("gameCenterCheckIndex", gameCenterCheckIndex);
		PlayerPrefs.SetString("sumSheepCount", sumSheepCount.ToString());

    }

    // ロード
    public void Load()
    {
        // キー情報があるかどうか
        if (PlayerPrefs.HasKey("sheepCount"))
        {
            // Only the sheepCount key is checked; every other key is then read as if it were also
            // present.
            sheepCount = decimal.Parse(PlayerPrefs.GetString("sheepCount"));
            consumeSheepCount = decimal.Parse(PlayerPrefs.GetString("consmeSheepCount"));
            tapNum = decimal.Parse(PlayerPrefs.GetString("tapNum"));
            tenseiNum = PlayerPrefs.GetInt("tenseiNum");
            gameCenterCheckIndex = PlayerPrefs.GetInt("gameCenterCheckIndex");
			sumSheepCount = decimal.Parse(PlayerPrefs.GetString("sumSheepCount"));
        }

    }

}
