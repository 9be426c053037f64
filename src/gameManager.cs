/*
 * Loads and saves the game's persistent state across all manager components through PlayerPrefs,
 * turns screen taps into either closing open menu panels or spawning sheep on the planet, and
 * keeps the gold horn and share counters along with the sound and push flags. Start calls LoadAll
 * before any UI is built, so every manager holds its saved state first. SaveAll runs on quit and
 * on pause, but only after LoadAll has finished and once the "Help" key exists. The daily login
 * bonus runs across Load, Start and DeleteWindow: a missing or different stored day number sets
 * isCreateLoginWindow, Start opens a panel named "AdsPanel", and closing that panel grants horns
 * and stores today's day number.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

public class gameManager : MonoBehaviour {

	//一旦セーブとロードはこのクラスで行うことにしますかね
	//しかし、ちょっと使う変数が多くなるか？

	public const int intMax = 999999999;
	public bool isShopGray;

	//デルタタイム、倍増関係。
	public static float deltaTime;
	public long timeSpeed;

	//羊マネージャーのアタッチ
	GameObject sheepManager;
	/// <summary>
	/// Growth factors read by handManager when it builds its cost tables: rate A is raised to a
	/// power per level, and rate B adds a fixed fraction of the previous cost.
	/// </summary>
	public float sheepRateA = 1.002f;
	public float sheepRateB = 0.45f;

	/// <summary>
	/// These are only exposed through their getters here.
	/// </summary>
	public float goldHornRateA = 1.002f;
	public float goldHornRateB = 0.45f;

	private int snsNum;
	public int goldHornNum = 100;
	//貰う金の角だよ
	private int waitHorn;
	/// <summary>
	/// AddGoldHornNum rewrites this label each time it runs, including the zero add in Start.
	/// </summary>
	public Text GoldHornNumText;

	//サウンドのセット関係
	bool isSound = true;
	public SoundManager soundManagerScript;

	bool isHelp;
	public GameObject[] startHelpPrehab;

	//ログインボーナスの計算用。
	bool isLoad;
	bool isCreateLoginWindow;
	public GameObject loginWindowPrehab;
	public GameObject goldHornPrefab;

	//Pushの設定
	bool isPush = true;
	/// <summary>
	/// This is cast to int when the notification is scheduled on pause.
	/// </summary>
	public double pushTime = 15F;

	//ストアのURL
	public string iosStoreUrl;
	public string androidStorUrl;

	//シェアテキストの登録　twtterで使うテキストを少し増やしました。　normal　通常版、build　ハンド系
	//二人の変数の中身をストックして、ランダムで選ぶようにしますね
	[TextArea(1, 2)]
	[SerializeField]
	public string[] normalTwitterText;
	[TextArea(1, 2)]
	[SerializeField]
	public string[] buildTwitterText;
	//天星シェア用。
	[TextArea(1, 2)]
	[SerializeField]
	public string tenseiTwitterText;

	public const decimal decimalMax = 99999999999999999999999m;

	/// <summary>
	/// Set when the app goes to the background and cleared on resume, so BackGroundCreate runs once
	/// per pause.
	/// </summary>
	bool isBackGround = false;


	//かすを取る
	public AdsManager adsManagerScript;
	public ExecManager sheepExecManagerScript;
	public buildManager buildManagerScript;
	public handManager handManagerScript;
	public skillManager skillManagerScript;
	public TrophyManager trophyManagerScript;
	public createSheep createSheepManagerScript;
	public ExecManager adsExecManagerScript;
	public sheepManager sheepManagerScript;

	//獲得した経験値の倍率とかのインプットはここにしよう

	public bool GetIsShopGray() {
		return isShopGray;
	}

	public float GetSheepRateA() {
		return sheepRateA;
	}

	public float GetSheepRateB() {
		return sheepRateB;
	}
	
	public float GetGoldHornRateA () {
		return goldHornRateA;
	}
	
	public float GetGoldHornRateB () {
		return goldHornRateB;
	}

	void Awake() {
		Application.targetFrameRate = 60;
	}

	void Start() {
		//内部的なセーブとロードはこのクラスがする。ただ、セーブアンドロードはゲームマネージャー、buildManager、SheepmanagerのかSheepmanagerが生まれた瞬間に行われる羊のジェネレート作業もちょっと重要
		LoadAll();

		soundManagerScript.PlayBGM(SoundManager.BGM.MAIN, true);

		// TapCreateSheep sends its GenerateOne message to this object.
		sheepManager = GameObject.Find("sheepManager");

		// Adding zero clamps the loaded count and shows it in the label.
		AddGoldHornNum(0);
		
		// With no "Help" key this is the first run: the help prefabs are shown and isHelp makes
		// Update ignore taps. The login window is not created in this case, even though Load has
		// set its flag.
		if(PlayerPrefs.HasKey("Help") == false){
		//はじめてならヘルプマネージャーを開く。ほんとにアレやな……この作り固まってるな。
			for(int i = 0; i < startHelpPrehab.Length; i++){
				GameObject sObject = Instantiate(startHelpPrehab[i]);
				sObject.transform.SetParent (GameObject.Find ("Canvas").transform, false);
			}
			SetIsHelp(true);
		}else if(isCreateLoginWindow){
			//並んだらこの下のメニュー
			GameObject loginWindow = Instantiate(loginWindowPrehab);
			loginWindow.transform.SetParent (GameObject.Find ("Canvas").transform, false);
			// Update and DeleteWindow find this panel by the name "AdsPanel", so the name is what
			// lets it block taps and later be closed.
			loginWindow.name = "AdsPanel";
		}
	}
	
	/// <summary>
	/// Spawns GetLoginHornNumMin() gold horn objects under Canvas, clears the login flag and stores
	/// today's day number, so Load will not offer the bonus again until the day number changes.
	/// </summary>
	public void CreateNormalLoginBonus () {
		//生成に消費する
		for(int i = 0; i < GameObject.Find("AdsSheep").GetComponent<AdsSheep>().GetLoginHornNumMin(); i++){
			GameObject sObject = Instantiate(goldHornPrefab);
			sObject.transform.SetParent (GameObject.Find ("Canvas").transform, false);
		}
		isCreateLoginWindow = false;
		GameObject.Find("AdsSheep").GetComponent<AdsSheep>().ShowMove();
		// The value is the count of whole days since DateTime's zero point, the same expression
		// Load compares against.
		PlayerPrefs.SetInt("Day", (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay));
	}
	


	void Update() {
		// Copied into a static each frame so other code can read it without a reference.
		deltaTime = Time.deltaTime;

		// Each tap goes through a fixed chain: help blocks it, an open menu may close, any open
		// panel stops it, a UI button stops it, and only then is a sheep spawned.
		if (Input.GetMouseButtonDown(0)) {
			if (GetIsHelp()) {
				return;
			}

			//もし、ビルドメニューを開いていたら、タップではメニュー閉じるよ。つったてる時だけ！

			if (GameObject.Find("BuildMenu(Clone)") != null || GameObject.Find("HandMenu(Clone)") != null || GameObject.Find("SkillMenu(Clone)") != null || GameObject.Find("TrophyMenu(Clone)")) {
				//もし、オートモードを開いていないかつ、スキルヘルプが開いてなかったら、

				if (GameObject.Find("SkillMenu(Clone)") != null && GameObject.Find("TenseiPanel").GetComponent<Image>().enabled) {
					return;
				}

				// While the skill help popup is open, the tap stays with that popup.
				if (GameObject.Find("SkillHelp(Clone)") != null) {
					return;
				}


				// Viewport y runs from 0 at the bottom to 1 at the top. A tap at y 0.5 with a menu
				// open closes it. A tap at y 0.3 falls through to the next check, which returns
				// because the menu is still open.
				Vector3 v = Camera.main.ScreenToViewportPoint(Input.mousePosition);

				if (v.y > 0.42f && v.y < 0.8f) {
					DeleteWindow();
					return;
				}
			}


			// While any of these panels exists, a tap never spawns a sheep.
			if (GameObject.Find("BuildMenu(Clone)") != null || GameObject.Find("HandMenu(Clone)") != null || GameObject.Find("SkillMenu(Clone)") != null || GameObject.Find("TrophyMenu(Clone)") != null || GameObject.Find("OptionMenu(Clone)") != null || GameObject.Find("AdsPanel") != null || GameObject.Find("ReviewPanel") || GameObject.Find("SnsPanel") != null || GameObject.Find("BackKeyPanel") != null) {
				//奇妙だよ	でも強制的に抜けてしまえ
				return;
			}

			// Taps that createSheep reports as landing on a UI button do not spawn a sheep.
			if (GetComponent<createSheep>().GetIsCheckTouchUguiButton()) {
				return;
			}

			TapCreateSheep();
		}
	}

	public void TapCreateSheep() {
		// The tap is converted to a world point at the depth of this object's screen position. A
		// sheep is generated only when the ray's first hit collider is named "PlanetCollision".
		Vector3 worldPoint = Camera.main.WorldToScreenPoint (transform.position);
		Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, worldPoint.z));
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		

		if (Physics.Raycast(ray, out hit)) {
			GameObject targetObject = hit.collider.gameObject;
			if (targetObject.name == "PlanetCollision") {
				sheepManager.SendMessage("GenerateOne", point);
			}
		}



	}
	public int GetSnsNum() {
		return snsNum;
	}

	public void AddSnsNum(int addNum) {
		snsNum += addNum;
		// The count is kept between 0 and intMax.
		snsNum = Mathf.Clamp(snsNum, 0, intMax);
	}

	public int GetGoldHornNum() {
		return goldHornNum;
	}

	public void AddGoldHornNum(int addNum) {
		goldHornNum += addNum;
		// For example, 9990 + 20 becomes 9999 and 5 - 10 becomes 0.
		goldHornNum = Mathf.Clamp(goldHornNum, 0, 9999);
		GoldHornNumText.text = goldHornNum.ToString();
	}

	public void AddWaitGoldHornNum(int addNum) {
		// This value is not shown or clamped here. Save adds it into the stored horn count.
		waitHorn += addNum;
	}
	//ヘルプのセット
	public void SetIsHelp(bool setHelp) {
		isHelp = setHelp;
	}

	public bool GetIsHelp() {
		//もしヘルプフラグが立っていたら。
		return isHelp;
	}

	public bool GetIsPush() {
		return isPush;
	}

	public bool GetIsSound() {
		return isSound;
	}

	public void SetIsPush(bool setState) {
		isPush = setState;
		// Also forwards the setting to the localNotification object.
		GameObject.Find("localNotification").GetComponent<localNotification>().SetNotifitationMode(isPush);
	}

	public void SetIsSound(bool setState) {
		isSound = setState;
	}

	void OnApplicationQuit() {
		SaveAll();
	}

	void OnApplicationPause(bool pauseStatus) {
		// On resume, pending notifications are cancelled, and if a pause was recorded, sheep for
		// the time spent away are created once.
		if (!pauseStatus) {
			GameObject.Find("localNotification").GetComponent<localNotification>().CancelLocalNotification();

			if (isBackGround) {
				sheepManagerScript.BackGroundCreate();
				isBackGround = false;
			}
		}


		//ゲームマネージャーのフレームワークからちょっと借ります。デルタタイムな。
		//ここは中止を扱いのメッセージになるんだけど、		ゲームを再開する時、セーブは呼んではいけない。
		if (pauseStatus) {
			// On pause, the game saves, records the current time for background creation, and
			// schedules one random message pushTime later.
			SaveAll();
			sheepManagerScript.SetBackGroundTime(GameObject.Find("TimeManager").GetComponent<TimeManager>().GetNowTime());
			isBackGround = true;
			localNotification notification = GameObject.Find("localNotification").GetComponent<localNotification>();
			// Random.Range with ints excludes the maximum, so the index runs from 0 to
			// GetMessageMax() - 1.
			int serihu = UnityEngine.Random.Range(0, notification.GetMessageMax());
			notification.addLocalNotification(serihu, (int)pushTime);
		}
	}

	/// <summary>
	/// Closes every known menu or panel that is present, found by name. DestroyImmediate removes
	/// each one at once, so later Find calls in the same frame no longer see it.
	/// </summary>
	public void DeleteWindow() {
		//ビルドメニューオブジェクトだったら
		if (GameObject.Find("BuildMenu(Clone)")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("BuildMenu(Clone)"));
		}
		if (GameObject.Find("HandMenu(Clone)")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("HandMenu(Clone)"));
		}
		if (GameObject.Find("SkillMenu(Clone)")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("SkillMenu(Clone)"));
		}
		
		if (GameObject.Find("TrophyMenu(Clone)")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("TrophyMenu(Clone)"));
		}
		if (GameObject.Find("OptionMenu(Clone)")) {
			//nendを削除して
			GameObject.Find("NendWebView").GetComponent<nendWebView>().Hide();
				
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("OptionMenu(Clone)"));

			//ヘルプマネージャーだったらヘルプフラグをオフにする。
			if (GameObject.Find("HelpManager(Clone)") != null) {
				// The help flag is cleared so Update accepts taps again.
				GameObject.Find("gameManager").GetComponent<gameManager>().SetIsHelp(false);
				DestroyImmediate(GameObject.Find("HelpManager(Clone)"));
			}
		}
		// Closing the login panel while the bonus flag is still set pays out the bonus.
		if (GameObject.Find("AdsPanel")) {
			DestroyImmediate(GameObject.Find("AdsPanel"));
			//もし、ログインボーナスフラグがオンだったら、
			if (GetIsCreateLoginWindow()) {
				CreateNormalLoginBonus();
			}
		}

		if (GameObject.Find("SnsPanel")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("SnsPanel"));
		}

		if (GameObject.Find("ReviewPanel")) {
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("ReviewPanel"));
		}

		if (GameObject.Find("BackKeyPanel")) {
			//nendを削除して
			GameObject.Find("NendWebView").GetComponent<nendWebView>().Hide();
			
			//Destroyすると他の処理に割り込んでしまうので、destroyimmedeiatriにする
			DestroyImmediate(GameObject.Find("BackKeyPanel"));

		}

	}

	public bool GetIsCreateLoginWindow() {
		return isCreateLoginWindow;
	}

	public void OffIsCreateLoginWindow() {
		isCreateLoginWindow = false;
	}

	public void Save() {
		//仕方ないからヘルプフラグは封じて置きます。
		PlayerPrefs.SetInt("snsNum", snsNum);
		// Pending waitHorn is folded into the stored count, so after a reload it is part of
		// goldHornNum.
		PlayerPrefs.SetInt("goldHornNum", goldHornNum + waitHorn);
		
		if (isSound) {
			PlayerPrefs.SetInt("isSound", 1);
		}else {
			PlayerPrefs.SetInt("isSound", 0);
		}
		if (isPush) {
			PlayerPrefs.SetInt("isPush", 1);
		}else {
			PlayerPrefs.SetInt("isPush", 0);
		}
	}

	/// <summary>
	/// The "snsNum" key gates reading of every value below it. Sound off mutes both the effects and
	/// the music, and push off goes through SetIsPush so notifications are turned off as well.
	/// </summary>
	public void Load() {
		if (PlayerPrefs.HasKey("snsNum")) {
			snsNum = PlayerPrefs.GetInt("snsNum");
			goldHornNum = PlayerPrefs.GetInt ("goldHornNum");

			//saoundフラグの設定
			if (PlayerPrefs.GetInt("isSound") == 1) {
				isSound = true;
			}else {
				isSound = false;
				soundManagerScript.OffSE();
				soundManagerScript.OffBGM();
			}


			if (PlayerPrefs.GetInt("isPush") == 1) {
				isPush = true;
			}else {
				SetIsPush(false);
			}

		}


		//もし、日時のセーブデータが存在しなかったら
		if (PlayerPrefs.HasKey("Day") == false) {
			//作ってフラグをオン
			isCreateLoginWindow = true;
			//		ロードは記録されるタイミングで行われているんだよ
		}else if (PlayerPrefs.GetInt("Day") != (int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay)) {
			// The day number differs from the saved one, so a new day has started and the bonus
			// window is offered again.
			isCreateLoginWindow = true;
		}else {
			// On the same day there is no window, and AdsSheep starts moving right away.
			GameObject.Find("AdsSheep").GetComponent<AdsSheep>().ShowMove();
		}
		
	}
	
	//	そもそもここで全セーブしてるから終わり。
	public void SaveAll() {
		//isLoadがオフ（つまり、ロードが終わってない時）にセーブが呼ばれたら、一切セーブはしないように。ここら辺の処理をセーブ方式に変更したらここの処理がかなりソーセーにできるかな
		//ここでかるくフラグトラックもしておこうか。
		if (isLoad == false) {
			// Saving before LoadAll finishes would overwrite the saved data with defaults.
			return;
		}

		// Until the "Help" key exists, nothing is saved, so quitting during the first-run help
		// leaves no save data.
		if (PlayerPrefs.HasKey("Help") == false) {
			return;
		}

		Save();
		buildManagerScript.Save();
		adsManagerScript.Save();
		createSheepManagerScript.Save();
		sheepExecManagerScript.Save();
		adsExecManagerScript.Save();
		handManagerScript.Save();
		skillManagerScript.Save();
		trophyManagerScript.Save();
		sheepManagerScript.Save();
	}

	public void LoadAll() {
		Load();
		skillManagerScript.Load();
		buildManagerScript.Load();
		adsManagerScript.Load();
		createSheepManagerScript.Load();
		sheepExecManagerScript.Load();
		adsExecManagerScript.Load();
		handManagerScript.Load();
		trophyManagerScript.Load();
		sheepManagerScript.Load();
		// Restoring sheep from the load only happens when a sheep count was saved before.
		if (PlayerPrefs.HasKey("sheepCount")) sheepManagerScript.ExecFromLoad();
		// Set last, so SaveAll cannot run on partly loaded state.
		isLoad = true;
	}

	public string GetIosStoreUrl() {
		return iosStoreUrl;
	}

	public string GetAndroidStoreUrl() {
		return androidStorUrl;
	}

	//通常版のツイート
	public string GetNormalTwitterText() {
		// A random entry is picked each call. Random.Range excludes the array length.
		return normalTwitterText[UnityEngine.Random.Range(0, normalTwitterText.Length)];
	}
	
	public string GetBuildTwitterText(int index) {
		return buildTwitterText[index];
	}

	public string GetTenseiTwitterText() {
		return tenseiTwitterText;
	}
}
