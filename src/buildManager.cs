/*
 * Tracks each building's level, cost table and fever timing table, and turns level changes into
 * visible buildings, per-second sheep income and pop-up windows. Save and Load persist this state
 * through PlayerPrefs; on the first run Load fills the cost and timing tables and writes them out.
 * Start schedules CreateBuild one second later, and that pass shows every building whose level is
 * already above 0. AddLevel raises a level, activates a building on its first purchase and records
 * pending SNS, info and fever-icon state. CreateSnsWindow later turns the pending SNS state into a
 * panel or an interstitial ad.
 */
using UnityEngine;

public class buildManager : MonoBehaviour
{
	public const int BUILD_LEVEL_MAX = 100;     // ビルドレベル最大値
	public const int BUILD_KIND_MAX = 10;       // ビルド最大種類数
    public const int BUILD_INFO_MAX = 10;       // ビルド情報最大数

	[System.Serializable]
	public class BuildInfo
	{
        public ulong add;					// 1レベルあたりの秒間加算量
		public ulong level;					// 現在のレベル
        public int skillID;                 // スキルIDの紐付け
        public float cameraMoveRate;        // カメラ移動速度の調整
		public bool isFirstBuild;			// 最初の選択がこのビルドかどうか

        public ulong cost;                   // コスト
        /// <summary>
        /// Entry n is the price of the purchase made at level n; SetCostList builds it from cost,
        /// and Load can replace it with the saved values.
        /// </summary>
        public decimal[] costList = new decimal[BUILD_LEVEL_MAX];    // コスト格納リスト
    }
	/// <summary>
	/// The code indexes buildInfo, buildObjBase and buildObjInstance with the same building index,
	/// so all three arrays must hold BUILD_INFO_MAX entries in the same order.
	/// </summary>
	public BuildInfo[] buildInfo = new BuildInfo[BUILD_INFO_MAX];

	public GameObject[] buildObjBase = new GameObject[BUILD_INFO_MAX];		// ビルドオブジェクト基礎
	public GameObject[] buildObjInstance = new GameObject[BUILD_INFO_MAX];	// ビルドオブジェクト実態

    [System.Serializable]
    public class FeverTimingInfo
    {
        public int startTiming;     // フィーバーが始まるタイミングの初期値
        public int timingChangeLv;  // フィーバータイミングが切り替わるレベル
        /// <summary>
        /// Indexes timingList: CheckFeverTiming compares the level with timingList[checkIndex] and
        /// then moves to the next entry.
        /// </summary>
        public int checkIndex;      // 何回フィーバータイミングを上げたかの判定
                                    // ( 次のフィーバータイミングの計算の時に使う )
        public int[] timingList = new int[BUILD_LEVEL_MAX];  // フィーバータイミング格納用
    }
    /// <summary>
    /// CheckFeverTiming indexes this array with a building index, so it needs an entry for every
    /// building whose fever timing is checked.
    /// </summary>
    public FeverTimingInfo[] feverTimingInfo = new FeverTimingInfo[BUILD_KIND_MAX];


    public gameManager gameManagerScript;   // ゲームマネージャー
    /// <summary>
    /// Set by AddLevel and CheckFeverTiming, read by GetIsChangeFeverIcon, and cleared by
    /// ResetIsChangeFeverIcon or TenseiReset.
    /// </summary>
    private bool isChangeFeverIcon;         // 解放予定のアップグレードボタンが切り替わったかどうか
    private skillManager skillManagerScript;    // スキルマネージャー
	public AdsManager adsManagerScript;

	public Sprite[] menuIconSprite = new Sprite[BUILD_INFO_MAX];		// メニューに表示するアイコン
    public GameObject informationPrehab;                                // 説明書きプレハブ格納変数
    private GameObject informationData;                                 // 説明書きデータ格納変数

	// パーティクルエフェクト
	public GameObject smokeEffectGrpPrefab;
	public Vector3[] smokeEffectPos;

	// ビルドを建てるごとに表示するウィンドウ
	[System.Serializable]
	public class BuildCreateSnsInfo
    {
		[TextAreaAttribute(1, 2)]
		public string snsText;
		public bool isCreateSnsWindow;	// そのビルドのつくった時に広告を出すかどうか
	}
	public BuildCreateSnsInfo[] buildCreateSnsWindow = new BuildCreateSnsInfo[BUILD_INFO_MAX];

	/// <summary>
	/// When true, a newly built building with isCreateSnsWindow is waiting for CreateSnsWindow;
	/// snsTextIndex picks which snsText GetSnsText returns.
	/// </summary>
	private bool isSnsWindow;
	private int snsTextIndex;

    // レビューポップアップ関連
	[TextAreaAttribute(1, 2)]
	public string reviewWindowText;
    public GameObject snsPanelPrefab;                   // 天井の「Twitterで拡散してみくる」のプレハブ
    public GameObject reviewPanelPrefab;                // レビューをする画面のプレハブ
	public GameObject adsTextPrefab;					// 広告に関係するテキストプレハブ
	public GameObject goldHornPrefab;					// ゴールドホーンプレハブ

    public TrophyManager trophyManagerScript;           // トロフィーマネージャースクリプト
	/// <summary>
	/// True shows the review panel in CreateSnsWindow, false shows the SNS panel; Save and Load
	/// keep it as 1 or 0.
	/// </summary>
	private bool isReviewCreate = true; // レビューを作っていいかどうか判定するフラグ

    void Start()
    {
        // 1秒後にビルドを建てる予約を入れる
        Invoke("CreateBuild", 1f);
		skillManagerScript = GameObject.Find("skillManager").GetComponent<skillManager>();
    }

    // 1秒後に呼ばれる関数
    void CreateBuild()
    {
        // Runs one second after Start, so any level set before then decides which buildings start
        // visible. The last index is not parented to Planet, while every other building is.
        for (int i = 0; i < BUILD_INFO_MAX; ++i)
        {
            // 無から生み出す
            buildObjInstance[i] = Instantiate(buildObjBase[i]);
            // 親子設定
			if(i != (BUILD_INFO_MAX - 1))
			{
            	buildObjInstance[i].transform.SetParent(GameObject.Find("Planet").transform); //Planetの子オブジェクトにする
			}

			// ビルドが設置したオブジェクトさんの処理ですよ～
			if (buildInfo[i].level > 0)
				SetActiveBuild(i);
        }

        // Called after all buildings are placed, as AddLevel does after it shows a new building.
        Camera.main.GetComponent<CameraMove>().OnisBuildMoveEnd();
    }

	// コスト決めのとこ
    void SetCostList()
    {
        // Each cost is derived from the one before it, so entries must be filled in index order.
        for (int i = 0; i < buildInfo.Length; i++)
        {
            for(int n = 0; n < BUILD_LEVEL_MAX; ++n)
            {
                decimal tempSetCost = 0;

                if(n == 0)
                {
                    tempSetCost = buildInfo[i].cost;
                }
                else
                {
                    // Cost grows from the previous entry: ceil(A^(n+1) × prev + prev × B). For
                    // example, with rate A = 1, B = 0.5 and prev = 10, this gives ceil(10 + 5) =
                    // 15.
                    tempSetCost = System.Math.Ceiling(PowerDecimal((decimal)gameManagerScript.GetSheepRateA(), n + 1) * buildInfo[i].costList[n-1] + buildInfo[i].costList[n-1] * (decimal)gameManagerScript.GetSheepRateB());
                }

                buildInfo[i].costList[n] = tempSetCost;
                PlayerPrefs.SetString(i.ToString() + "buildInfoCostList" + n.ToString(), tempSetCost.ToString());
            }
        }
    }
    /// <summary>
    /// Multiplies baseNum by itself once per loop while pow is above 0, so a pow of 0 or below
    /// returns 1 and a pow of 3 returns baseNum³.
    /// </summary>
    decimal PowerDecimal(decimal baseNum, decimal pow)
    {
        decimal num = 1;
        for(; pow > 0; --pow)
        {
            num *= baseNum;
        }

        return num;
    }
    /// <summary>
    /// A level at or past BUILD_LEVEL_MAX reads the last entry, index 99, so costs stop rising
    /// after level 99.
    /// </summary>
    public decimal GetCost(int index,int lv)
    {
        if (lv >= BUILD_LEVEL_MAX)
        {
            return buildInfo[index].costList[99];
        }
        else
        {
            return buildInfo[index].costList[lv];
        }
    }

    void Update()
    {
    }

    // レベル取得
    public ulong GetLevel(int buildIndex)
    {
        return buildInfo[buildIndex].level;
    }

    // カメラ移動速度取得
    public float GetCameraMoveRate(int buildIndex)
    {
        return buildInfo[buildIndex].cameraMoveRate;
    }

    // 設置したオブジェクトをアクティブに
    public void SetActiveBuild(int buildIndex)
    {
		// 色を変えるスクリプトをアクティブに
		buildObjInstance[buildIndex].transform.FindChild("Build").GetComponent<BuildColorMove>().enabled = true;
		// The renderer is also off after TenseiReset, so turning it on again is what makes the
		// building visible.
		buildObjInstance[buildIndex].transform.FindChild("Build").GetComponent<MeshRenderer>().enabled = true;

		// エフェクトをオンに(しています)
		buildObjInstance[buildIndex].transform.FindChild("Build").transform.FindChild("SmokeEffectGrp").BroadcastMessage("SetActive");
    }
    // レベル増加
    public void AddLevel(int buildIndex)
    {
        // A level of 0 means this is the first purchase; the level is raised only at the end of
        // the method, so this test sees the old value.
        if(buildInfo[buildIndex].level == 0)
        {
            SetActiveBuild(buildIndex);

			if(buildCreateSnsWindow[buildIndex].isCreateSnsWindow)
			{
				if(!isSnsWindow)
				{
					isSnsWindow = true;
					snsTextIndex = buildIndex;
				}
				else if(snsTextIndex < buildIndex)
				{
					snsTextIndex = buildIndex;
				}
			}
			else
			{
            	isChangeFeverIcon = true;
			}

			// Shows the info pop-up when the tensei level is above 0. When it is 0, the pop-up
			// shows for every building except index 0.
			if(((buildIndex != 0) && (skillManagerScript.GetTenseiLevel() == 0)) || (skillManagerScript.GetTenseiLevel() > 0))
            {
				CreateInformation(buildIndex);
            }

            Camera.main.GetComponent<CameraMove>().OnisBuildMoveEnd();
        }

        // Reached on every call, including the first purchase, so after the first purchase the
        // level is 1.
        buildInfo[buildIndex].level++;
    }

    // 説明書き生成
    void CreateInformation(int id)
    {
        // Only one info pop-up exists at a time; a new purchase destroys the old one before
        // creating its own.
        if(informationData != null)
        {
            Destroy(informationData);
        }
        informationData = Instantiate(informationPrehab);
        informationData.transform.SetParent(GameObject.Find("Canvas").transform, false);
        informationData.GetComponent<InformationText>().SetText(id);
    }

    // 秒間加算量計算
    public decimal GetTotalAddPerSec(int id = -1)
    {
        // An id of -1 sums all BUILD_INFO_MAX buildings, and any other id gives that one
        // building's share.
        decimal value = 0;

        if (id == -1)
        {
            for (int i = 0; i < BUILD_INFO_MAX; ++i)
            {
                // A building at level 0 adds nothing. For example, add 3 at level 4 with a
                // multiplier of 2 and a rate of 1 gives 24 per second.
                decimal baseAdd = (decimal)buildInfo[i].add * buildInfo[i].level;
                decimal mul = (decimal)skillManagerScript.GetMultiValue(buildInfo[i].skillID);

				// Outside fever only the skill multiplier and the tensei rate apply. During fever,
				// the loading fever rate or the normal fever rate multiplies the result as well.
				if(!adsManagerScript.GetIsFever())
				{
                	value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate();
				}
				else
				{
					if(adsManagerScript.GetIsLoadingFever())
					{
						value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTimeLoadingFeverRate();
					}
					else
					{
						value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTimeFeverRate();
					}
				}
            }
        }
        else
        {
            decimal baseAdd = (decimal)buildInfo[id].add * buildInfo[id].level;
            decimal mul = (decimal)skillManagerScript.GetMultiValue(buildInfo[id].skillID);

			if(!adsManagerScript.GetIsFever())
			{
            	value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate();
			}
			else
			{
				if(adsManagerScript.GetIsLoadingFever())
				{
					value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTimeLoadingFeverRate();
				}
				else
				{
					value += baseAdd * mul * (decimal)skillManagerScript.GetTenseiLeveLRate() * (decimal)adsManagerScript.GetTimeFeverRate();
				}
			}
        }

        return value;
    }

	public bool GetIsFirstBuild(int index)
	{
		return buildInfo[index].isFirstBuild;
	}

	public void OnIsFirstBuild(int index)
	{
		buildInfo[index].isFirstBuild = true;
	}

    // メニューに表示するアイコンを渡す
    public Sprite GetMenuIconSprite(int buildIndex)
    {
        return menuIconSprite[buildIndex];
    }

    // 転生されたとき呼ばれるリセット
    public void TenseiReset()
    {
        for (int i = 0; i < buildObjInstance.Length; ++i)
        {
            if (buildObjInstance[i] != null)
            {
				// 見た目を最初の状態に戻す
				buildObjInstance[i].transform.FindChild("Build").GetComponent<MeshRenderer>().enabled = false;
				// Alpha 0 together with a disabled renderer and a disabled BuildColorMove brings
				// the building back to the look it had before purchase.
				buildObjInstance[i].transform.FindChild("Build").GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);

				// 色変スクリプトを戻してみる
				buildObjInstance[i].transform.FindChild("Build").GetComponent<BuildColorMove>().enabled = false;

				// エフェクトが消えていたら再度生み出す
				if(buildObjInstance[i].transform.FindChild("Build").transform.FindChild("SmokeEffectGrp") == null)
				{
					// A missing SmokeEffectGrp is rebuilt from the prefab under the same name and
					// at smokeEffectPos[i], so SetActiveBuild can find it again.
					GameObject SmokeEffectGrp = Instantiate(smokeEffectGrpPrefab);
					SmokeEffectGrp.name = "SmokeEffectGrp";
					SmokeEffectGrp.transform.SetParent(buildObjInstance[i].transform.FindChild("Build").transform);
					SmokeEffectGrp.transform.localPosition = smokeEffectPos[i];
				}
            }
        }
		// Only levels, checkIndex values and the flags are cleared; costList and timingList keep
		// their values after a tensei.
		for (int i = 0; i < buildInfo.Length; ++i)
        {
            buildInfo[i].level = 0;
        }

        for (int n = 0; n < BUILD_KIND_MAX; ++n)
        {
            feverTimingInfo[n].checkIndex = 0;
            isChangeFeverIcon = false;
        }

		isSnsWindow = false;
    }

    /// <summary>
    /// Gives every building a timing list that is a multiple of its start value: timingList[n] =
    /// startTiming × (n + 1). A startTiming of 5 gives 5, 10, 15 and so on. The values are also
    /// written to PlayerPrefs, so Load reads them back next time.
    /// </summary>
    void CreateFeverTimingList()
    {
        for(int i = 0; i < BUILD_KIND_MAX; ++i)
        {
            for(int n = 0; n < BUILD_LEVEL_MAX; ++n)
            {
                feverTimingInfo[i].timingList[n] = feverTimingInfo[i].startTiming + (feverTimingInfo[i].startTiming * n);
                PlayerPrefs.SetInt(i.ToString() + "buildFeverList" + n.ToString(), feverTimingInfo[i].timingList[n]);
            }
        }
    }
    // フィーバーが来るレベルか判定する関数
    public void CheckFeverTiming(int buildIndex)
    {
        // Below timingChangeLv, the flag is set only when the level reaches the current threshold,
        // and checkIndex then moves to the next one. For example, with startTiming 5, level 5
        // raises checkIndex to 1, and the next threshold is 10. At or above timingChangeLv, every
        // call sets the flag.
        if ((int)GetLevel(buildIndex) < feverTimingInfo[buildIndex].timingChangeLv)
        {
            if ((int)GetLevel(buildIndex) >= feverTimingInfo[buildIndex].timingList[feverTimingInfo[buildIndex].checkIndex])
            {
                feverTimingInfo[buildIndex].checkIndex++;
                isChangeFeverIcon = true;
            }
        }
        else
        {
            isChangeFeverIcon = true;
        }
    }

    // フィーバーのタイミングでメニューの表示をフィーバーのやつにしていいかどうか判定する関数
    public bool GetIsChangeFeverIcon()
    {
        return isChangeFeverIcon;
    }
    // フィーバーのタイミングでメニューの表示をフィーバーのやつに変更したよーってするための関数
    public void ResetIsChangeFeverIcon()
    {
        isChangeFeverIcon = false;
    }

	// レビューを定期的に作らないようにする
	public void OffIsReviewCreate()
    {
        isReviewCreate = false;
    }


	/// <summary>
	/// Uses up the pending SNS state. If the trophy manager reports an ad timing, an interstitial
	/// is shown instead of a panel, and both the ad timing and isSnsWindow are cleared.
	/// </summary>
	public void CreateSnsWindow()
	{
		GameObject panelData = null;

		if(isSnsWindow)
		{
			if(trophyManagerScript.GetIsChangeAdTiming())
			{
                GameObject.Find("Ad").GetComponent<AdManager>().ShowInterstitial(false);
                Debug.Log("1画面広告出す予定１");
                trophyManagerScript.ResetIsChangeAdTiming();
            }
            else
            {
                if (isReviewCreate == false)
                {
                    // SNSウィンドウの生み出し
                    panelData = Instantiate(snsPanelPrefab);
                    // Both panels get the name "ReviewPanel"; createSheep.TapCreateSheep ignores
                    // taps while an object with that name exists.
                    panelData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					// ユニティ側でその名前を取得してこないとやろうとしていることが出来ないのでそのままにしています
					panelData.name = "ReviewPanel";
                }
                else
                {
                    // レビューウィンドウの生み出し
                    panelData = Instantiate(reviewPanelPrefab);
                    panelData.transform.SetParent(GameObject.Find("Canvas").transform, false);
					// ユニティ側でその名前を取得してこないとやろうとしていることが出来ないのでそのままにしています
					panelData.name = "ReviewPanel";

					// レビューウィンドウにテキストも作って表示してしまう
					GameObject adsText = Instantiate(adsTextPrefab);
					adsText.transform.SetParent(panelData.transform, false);
					adsText.transform.localPosition -= new Vector3(0, 204, 0);
					adsText.GetComponent<AdsSheepText>().SetText(reviewWindowText);
                }

			}


			// Cleared in both branches, so a pending SNS window that was replaced by an
			// interstitial is not shown later.
			isSnsWindow = false;
		}
        else
        {
            if (trophyManagerScript.GetIsChangeAdTiming())
            {
                GameObject.Find("Ad").GetComponent<AdManager>().ShowInterstitial(false);
                Debug.Log("1画面広告出す予定２");
                trophyManagerScript.ResetIsChangeAdTiming();
            }
        }
		return;
	}
    public string GetSnsText()
    {
        // Returns the text of the highest-index building that was built while the SNS window was
        // pending, because AddLevel keeps only the larger index.
        return buildCreateSnsWindow[snsTextIndex].snsText;
    }

	// twitterを飛ぶ関数作っちゃう
	public void JumpTwitter()
	{
		// Counts the share, posts the building's SNS text followed by both store URLs, then
		// creates a number of gold horns picked by Random.Range between AdsSheep's lower and upper
		// values.
		gameManager gameManagerScriptTemp = GameObject.Find("gameManager").GetComponent<gameManager>();
		gameManagerScriptTemp.AddSnsNum(1);
        
		// Tweetするテキスト作成
		string message = GameObject.Find("buildManager").GetComponent<buildManager>().GetSnsText() + "\n" + gameManagerScriptTemp.GetIosStoreUrl() + "\n" + gameManagerScriptTemp.GetAndroidStoreUrl();

		GameObject.Find("Tweet").GetComponent<Twitter>().Tweet(message, string.Empty);

		AdsSheep adsSheepScript = GameObject.Find("AdsSheep").GetComponent<AdsSheep>();
		for(int i = Random.Range(adsSheepScript.GetSnsGoldHornRandomNum(false), adsSheepScript.GetSnsGoldHornRandomNum(true)); i > 0; --i)
		{
			GameObject goldHorn = GameObject.Instantiate(goldHornPrefab);
			goldHorn.transform.SetParent(GameObject.Find("Canvas").transform, false);
		}
	}




    //セーブロード
    public void Save()
    {
        for (int i = 0; i < buildInfo.Length; ++i)
        {
            // A level is a ulong, so it is stored as a string; Load reads it back with
            // ulong.Parse.
            PlayerPrefs.SetString("buildInfoLevel" + i.ToString(), buildInfo[i].level.ToString());

			if(buildInfo[i].isFirstBuild)
			{
				PlayerPrefs.SetInt("buildInfoIsFirstBuild" + i.ToString(), 1);
			}
			else
			{
				PlayerPrefs.SetInt("buildInfoIsFirstBuild" + i.ToString(), 0);
			}
        }

        for (int n = 0; n < BUILD_KIND_MAX; ++n)
        {
            // Only checkIndex is saved here; the timing lists themselves are saved once by
            // CreateFeverTimingList.
            PlayerPrefs.SetInt("buildFeverCheck" + n.ToString(), feverTimingInfo[n].checkIndex);
        }

        if (isReviewCreate == true)
        {
            PlayerPrefs.SetInt("isReviewCreate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isReviewCreate", 0);
        }


    }
    public void Load()
    {
        // Levels, isFirstBuild and isReviewCreate are restored only if the key for building 0
        // exists, and the keys for the other buildings are then read without checks.
        if (PlayerPrefs.HasKey("buildInfoLevel0"))
        {
            for (int i = 0; i < buildInfo.Length; ++i)
            {
                buildInfo[i].level = ulong.Parse(PlayerPrefs.GetString("buildInfoLevel" + i.ToString()));

				if(PlayerPrefs.GetInt("buildInfoIsFirstBuild" + i.ToString()) == 1)
				{
                	buildInfo[i].isFirstBuild = true;
				}
				else
				{
					buildInfo[i].isFirstBuild = false;
				}
            }

            if (PlayerPrefs.GetInt("isReviewCreate") == 1)
            {

                isReviewCreate = true;

            }
            else
            {
                isReviewCreate = false;
            }
        }

        // Saved costs take priority over buildInfo.cost; without them SetCostList computes and
        // saves the table.
        if (PlayerPrefs.HasKey("0buildInfoCostList0"))
        {
            for(int i = 0; i < buildInfo.Length; ++i)
            {
                for(int n = 0; n < BUILD_LEVEL_MAX; ++n)
                {
                    buildInfo[i].costList[n] = decimal.Parse(PlayerPrefs.GetString(i.ToString() + "buildInfoCostList" + n.ToString()));
                }
            }
        }
        else
        {
            SetCostList();
        }

        if (PlayerPrefs.HasKey("0buildFeverList0"))
        {
            for (int i = 0; i < BUILD_KIND_MAX; ++i)
            {
                for (int n = 0; n < BUILD_LEVEL_MAX; ++n)
                {
                    feverTimingInfo[i].timingList[n] = PlayerPrefs.GetInt(i.ToString() + "buildFeverList" + n.ToString());
                }
            }

            for (int i = 0; i < BUILD_KIND_MAX; ++i)
            {
                // checkIndex is restored only when a saved timing list exists; on a first run it
                // keeps its value from before Load.
                feverTimingInfo[i].checkIndex = PlayerPrefs.GetInt("buildFeverCheck" + i.ToString());
            }
        }
        else
        {
            CreateFeverTimingList();
        }
    }
}
