// The game's scene, built in code as Unity's scene file would hold it: every object the scripts Find or reach
// through a field, the prefabs they Instantiate and the inspector values. Missing art is blank.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates every object with Obj and Ui, turns templates into prefabs with Host.Prefab, and
/// then wires fields directly, or through Set where a script keeps them private. The four name
/// arrays below feed rows, texts and skill names by index.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Index i names building i everywhere: its menu row, its information text, its share text and
	/// skill i. Loops up to buildManager.BUILD_INFO_MAX index this array, so it needs at least that
	/// many entries.
	/// </summary>
	static readonly string[] buildNames = { "Grass", "Barn", "Farm", "Mill", "Ranch", "Town", "Port", "City", "Tower", "Moon base" };
	/// <summary>
	/// Names hand i in the hand menu and skill 10 + i through SkillName.
	/// </summary>
	static readonly string[] handNames = { "Finger", "Glove", "Brush", "Bell", "Whistle", "Dog", "Horn", "Drum", "Choir", "Rocket" };
	/// <summary>
	/// Trophy i's name and the start of each of its level texts; the trophy loop indexes it up to
	/// TrophyManager.TROPHY_INFO_MAX.
	/// </summary>
	static readonly string[] trophyNames = { "Open", "Build", "Hand", "Skill", "Sheep/s", "Sheep/tap", "Taps", "Ad sheep", "Fever", "Share", "Tensei", "Trophy" };
	/// <summary>
	/// Menu m becomes the prefab opened by button m, whose name is the menu name with Menu replaced
	/// by Button, for example BuildButton.
	/// </summary>
	static readonly string[] menuNames = { "BuildMenu", "HandMenu", "SkillMenu", "TrophyMenu", "OptionMenu" };

	// Builds the scene and loads it (Awake, then Start before the first frame).
	public static void Start()
	{
		// Every field is wired in Build before Load runs the scripts, so an Awake that reads one
		// finds it set: AdsSheep's Awake reads feverIcon and the gameManager's manager fields,
		// which are set at the end of Build.
		Host.NewScene();
		Build();
		Host.Load();
	}

	static void Build()
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -1000);
		CameraMove cameraMove = cam.AddComponent<CameraMove>();

		// The planet: centre and radius as sheep.cs has them.
		Vector3 centre = new Vector3(0, -1432, 0);
		GameObject planet = Obj("Planet");
		planet.transform.position = centre;
		planet.AddComponent<PlanetMove>();
		// A 3800 by 3800 box at the planet's centre, twice the 1900 radius used for the spawn and
		// building points.
		BoxCollider planetCollision = Obj("PlanetCollision").AddComponent<BoxCollider>();
		planetCollision.transform.position = centre;
		planetCollision.size = new Vector3(3800, 3800, 10);
		Obj("SheepGrp");
		GameObject bornStart = Obj("bornStart");
		bornStart.transform.position = new Vector3(0, 470, 0);
		bornStart.transform.localScale = new Vector3(200, 200, 1);
		// One spawn point per sheepManager.bornMax, each 1900 from the centre, rotated about z by
		// 40 - i * 80 / 7 degrees: i = 0 sits at 40 degrees, about (-1221, 23), and each next
		// point turns about 11.4 degrees the other way, reaching -40 at i = 7.
		GameObject[] born = new GameObject[sheepManager.bornMax];
		for (int i = 0; i < born.Length; i++) {
			born[i] = Obj("born" + i);
			born[i].transform.position = centre + Quaternion.Euler(0, 0, 40 - i * 80 / 7f) * new Vector3(0, 1900, 0);
			born[i].transform.localScale = new Vector3(300, 300, 1);
		}

		// The screen: counters, menu buttons, close button, ad sheep, tensei panel.
		Transform canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
		Text sheepCountText = Label("SheepCountText", canvas, 0, 480);
		Text sheepPerSecText = Label("SheepPerSecText", canvas, 0, 440);
		Text sheepPerTapText = Label("SheepPerTapText", canvas, 0, 400);
		Text goldHornText = Label("GoldHornNumText", canvas, 250, 520);
		buildButton[] buttons = new buildButton[6];
		for (int i = 0; i < buttons.Length; i++) {
			// Buttons 0 to 4 take the menu names with Button for Menu and sit in a row at x =
			// -256, -128, 0, 128, 256 on y = -520; button 5 is CloseButton at (250, -400).
			GameObject b = Ui(i < 5 ? menuNames[i].Replace("Menu", "Button") : "CloseButton", canvas, i < 5 ? -256 + 128 * i : 250, i < 5 ? -520 : -400);
			b.AddComponent<Image>();
			buttons[i] = b.AddComponent<buildButton>();
			// Math.Min gives CloseButton the same icon type value, 4, as OptionButton.
			buttons[i].openIconType = (buildButton.OPEN_ICON_TYPE)Math.Min(i, 4);
			// Set to the name Unity gives an instance of menu m's prefab, for example
			// BuildMenu(Clone); CloseButton gets an empty name.
			buttons[i].menuName = i < 5 ? menuNames[i] + "(Clone)" : "";
		}
		GameObject adsSheepObj = Ui("AdsSheep", canvas, -220, 200);
		adsSheepObj.AddComponent<Image>();
		// The fever icon is a child of the ad sheep, so it slides with it; AdsSheep turns its
		// Image on only while the sheep is shown and a fever is pending.
		GameObject feverIcon = Ui("FeverIcon", adsSheepObj.transform, 0, 60);
		feverIcon.AddComponent<Image>();
		AdsSheep adsSheep = adsSheepObj.AddComponent<AdsSheep>();
		adsSheep.feverIcon = feverIcon;
		GameObject tenseiPanel = Ui("TenseiPanel", canvas, 0, 0);
		tenseiPanel.AddComponent<Image>();
		tenseiPanel.AddComponent<TenseiPanel>();
		// An empty container; Commands.Show lists its active children next to the Canvas's.
		Obj("MenuCreateObj", null, typeof(RectTransform));

		// The managers come before "gameManager", whose Start loads the save through them.
		skillManager skill = Obj("skillManager").AddComponent<skillManager>();
		buildManager build = Obj("buildManager").AddComponent<buildManager>();
		handManager hand = Obj("handManager").AddComponent<handManager>();
		TrophyManager trophy = Obj("TrophyManager").AddComponent<TrophyManager>();
		sheepManager sheepMgr = Obj("sheepManager").AddComponent<sheepManager>();
		SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
		Obj("TimeManager").AddComponent<TimeManager>();
		// Two separate ExecManager instances: one for the sheep timer, and one that AdsSheep
		// registers with in Start and restarts after each reward.
		ExecManager sheepExec = Obj("SheepExecManager").AddComponent<ExecManager>();
		ExecManager adsExec = Obj("AdsExecManager").AddComponent<ExecManager>();
		AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
		RandomEntry randomEntry = Obj("RandomEntry").AddComponent<RandomEntry>();
		Obj("FPS").AddComponent<FPS>();
		AchievementManager achievement = Obj("AchievementManager").AddComponent<AchievementManager>();
		GameCenterManager gameCenter = Obj("GameCenterManager").AddComponent<GameCenterManager>();
		Obj("AdMob").AddComponent<AdMobManager>().Android_Banner = "banner-android";
		AdManager ad = Obj("Ad").AddComponent<AdManager>();
		UnityAds unityAds = Obj("UnityAds").AddComponent<UnityAds>();
		unityAds.gameId = "unity-game";
		unityAds.placementId = "rewardedVideo";
		VungleAds vungle = Obj("Vungle").AddComponent<VungleAds>();
		vungle.appId = "vungle-app";
		vungle.placementId = "rewarded";
		ChartboostAds chartboost = Obj("ChartBoostAds").AddComponent<ChartboostAds>();
		chartboost.appId = "chartboost-app";
		chartboost.placementId = "Default";
		AdApplovin applovin = Obj("AdApplovin").AddComponent<AdApplovin>();
		applovin.SDKKey = "applovin-sdk-key";
		AdNend nend = Obj("AdNend").AddComponent<AdNend>();
		nend.Android_apiKey = "nend-api-key";
		nend.Android_spotId = "nend-spot";
		Obj("localNotification").AddComponent<localNotification>().message = new[] { "The sheep miss you.", "Your flock has grown!", "Come back and tap the planet." };
		Obj("NendWebView").AddComponent<nendWebView>();
		Obj("Tweet").AddComponent<Twitter>();
		// createSheep and gameManager share the object named gameManager, which AdsSheep.Awake
		// finds by name to reach the managers.
		GameObject gm = Obj("gameManager");
		createSheep create = gm.AddComponent<createSheep>();
		gameManager game = gm.AddComponent<gameManager>();

		// Prefabs.
		GameObject goldHorn = Prefab(Ui("GoldHorn", null, 0, 0));
		goldHorn.AddComponent<Image>();
		goldHorn.AddComponent<GoldHorn>();
		GameObject help = Prefab(Ui("HelpManager", null, 0, 0));
		help.AddComponent<HelpManager>().pageText = new[] { "Tap the planet to breed sheep.", "Spend sheep on buildings and hands.", "Gold horns buy skills. Have fun!" };
		help.GetComponent<HelpManager>().helpText = Label("HelpText", help.transform, 0, 0);
		GameObject info = Prefab(Ui("Information", null, 0, 300));
		InformationText infoText = info.AddComponent<InformationText>();
		infoText.text = Label("Text", info.transform, 0, 0);
		// One information text per building, for example "Mill: more sheep every second." for i =
		// 3.
		infoText.informationText = new string[buildManager.BUILD_INFO_MAX];
		for (int i = 0; i < buildManager.BUILD_INFO_MAX; i++) infoText.informationText[i] = buildNames[i] + ": more sheep every second.";
		GameObject adsText = Prefab(Ui("AdsText", null, 0, 0));
		// The prefab's AdsSheepText writes into a Text on the same object.
		adsText.AddComponent<AdsSheepText>().text = adsText.AddComponent<Text>();

		// Menus, each with buildContent and its rows.
		RectTransform tenseiRow = Row(BuildListNode.ShopType.TENSEI, "Tensei");
		GameObject skillHelp = Panel("SkillHelp", "Skills: spend gold horns to multiply your income.");
		for (int m = 0; m < menuNames.Length; m++) {
			GameObject menu = Prefab(Ui(menuNames[m], null, 0, -100));
			buildContent content = menu.AddComponent<buildContent>();
			// Menu 0 lists buildings, 1 hands, 3 trophies and 4 nothing; menu 2 gets
			// SKILL_INFO_MAX null names, which the ?? below replaces with SkillName(i), so skill
			// row 20 reads Ad sheep every.
			string[] names = m == 0 ? buildNames : m == 1 ? handNames : m == 3 ? trophyNames : m == 2 ? new string[skillManager.SKILL_INFO_MAX] : new string[0];
			content.buildInfo = new buildContent.BuildInfo[names.Length];
			for (int i = 0; i < names.Length; i++) content.buildInfo[i] = new buildContent.BuildInfo { name = names[i] ?? SkillName(i), info = "" };
			// OptionMenu, m = 4, gets no row prefab; the others get a row whose shop type is the
			// cast of m.
			if (m < 4) Set(content, "prefab", Row((BuildListNode.ShopType)m, menuNames[m]));
			Set(content, "tenseiPrefab", tenseiRow);
			content.skillHelpPrefab = skillHelp;
			// Only buttons 0 to 4 get a menu prefab; CloseButton's field is left unset.
			Set(buttons[m], "prefab", menu.GetComponent<RectTransform>());
		}

		// Buildings: a base with a "Build" child that lights up, and its smoke effect.
		GameObject smoke = Prefab(Smoke(null));
		build.gameManagerScript = game;
		build.adsManagerScript = ads;
		build.trophyManagerScript = trophy;
		build.informationPrehab = info;
		build.smokeEffectGrpPrefab = smoke;
		build.smokeEffectPos = new Vector3[buildManager.BUILD_INFO_MAX];
		build.snsPanelPrefab = Panel("SnsPanel", "Share your planet!");
		build.reviewPanelPrefab = Panel("ReviewPanel", "Enjoying the game?");
		build.reviewWindowText = "Please leave a review.";
		build.adsTextPrefab = adsText;
		build.goldHornPrefab = goldHorn;
		for (int i = 0; i < buildManager.BUILD_INFO_MAX; i++) {
			// Income is 5.4^i rounded and cost is 15 * 8.8^i truncated: i = 0 gives 1 and 15, i =
			// 1 gives 5 and 132, i = 2 gives 29 (from 29.16) and 1161 (from 1161.6). skillID i
			// ties the building to skill i.
			build.buildInfo[i] = new buildManager.BuildInfo { add = (ulong)Math.Round(Math.Pow(5.4, i)), skillID = i, cameraMoveRate = 1 + 0.1f * i, cost = (ulong)(15 * Math.Pow(8.8, i)) };
			build.feverTimingInfo[i] = new buildManager.FeverTimingInfo { startTiming = 10, timingChangeLv = buildManager.BUILD_LEVEL_MAX };
			// The share window is flagged where i % 3 == 1, that is, for buildings 1, 4 and 7.
			build.buildCreateSnsWindow[i] = new buildManager.BuildCreateSnsInfo { snsText = "I built a " + buildNames[i] + " on my sheep planet!", isCreateSnsWindow = i % 3 == 1 };
			build.menuIconSprite[i] = new Sprite();
			GameObject b = Obj("BuildBase" + i);
			// Bases sit on the same 1900 circle at 60 - 12i degrees, from 60 for i = 0 down to -48
			// for i = 9.
			b.transform.position = centre + Quaternion.Euler(0, 0, 60 - i * 12) * new Vector3(0, 1900, 0);
			GameObject lit = Obj("Build", b.transform);
			// The Build child starts invisible, with its renderer off, alpha 0 and its
			// BuildColorMove disabled; once enabled, that script raises alpha to 1 over its
			// fadeTime.
			MeshRenderer mesh = lit.AddComponent<MeshRenderer>();
			mesh.enabled = false;
			mesh.material.color = new Color(1, 1, 1, 0);
			lit.AddComponent<BuildColorMove>().enabled = false;
			// Each base carries its own smoke under the Build child, with its renderer off;
			// Commands.Walk reports it as shown once its Renderer is enabled.
			Smoke(lit.transform);
			build.buildObjBase[i] = Prefab(b);
		}

		// Hands: the first one is owned (and so first bought) from the start, as TenseiReset leaves it.
		hand.gameManagerScript = game;
		hand.adsManagerScript = ads;
		for (int i = 0; i < handManager.HAND_INFO_MAX; i++) {
			// Hand income is 5^i rounded and cost is 10 * 9^i truncated: 1 and 10, 5 and 90, 25
			// and 810 for i = 0 to 2. Only hand 0 starts at level 1 and as first built; skillID 10
			// + i ties hand i to skill 10 + i.
			hand.handInfo[i] = new handManager.HandInfo { add = (ulong)Math.Round(Math.Pow(5, i)), level = i == 0 ? 1UL : 0, isFirstBuild = i == 0, skillID = 10 + i, cost = (ulong)(10 * Math.Pow(9, i)) };
			hand.feverTimingInfo[i] = new handManager.FeverTimingInfo { startTiming = 10, timingChangeLv = handManager.HAND_LEVEL_MAX };
			hand.menuIconSprite[i] = new Sprite();
		}

		// Skills: 0-9 multiply buildings, 10-19 hands, 20 the ad sheep's interval (TV), 21 gold horns, 22 offline gain.
		skill.gameManagerScript = game;
		skill.limitBuildNum = new[] { 5, 7, 10 };
		skill.tenseLimitText = new[] { "Own ", " kinds of building to be reborn" };
		skill.skillUnitText = new[] { "x", " min" };
		for (int i = 0; i < skillManager.SKILL_INFO_MAX; i++) {
			// Defaults for every skill; targetId is i % 10, so skill 13 targets index 3.
			skillManager.SkillInfo s = new skillManager.SkillInfo { targetId = i % 10, limitNum = 10, levelMax = 10, cost = 5, multiValue = 1, limitNameText = SkillName(i) + " ", menuIconSprite = new Sprite() };
			// Skills 20, 21 and 22 take SkillType values 3, 4 and 5; AdsSheep.FindSkill looks up
			// TV and GOLD_HORN by type and uses the first index that matches.
			s.type = s.limitType = i < 10 ? skillManager.SkillType.SHEEP_CREATE : i < 20 ? skillManager.SkillType.HAND : (skillManager.SkillType)(i - 17);
			// The TV skill: levelMax 5 gives levels 0 to 5, and AdsSheep passes that level to the
			// ad timer's StartExec.
			if (i == 20) { s.adNum = 1; s.levelMax = 5; s.multiValue = 0; }
			// The gold horn skill unlocks through the TENSEI limit with a count of 1.
			if (i == 21) { s.limitType = skillManager.SkillType.TENSEI; s.limitNum = 1; }
			// The offline gain skill is limited by building 1 rather than by its own i % 10
			// target, which would be 2.
			if (i == 22) { s.limitType = skillManager.SkillType.SHEEP_CREATE; s.targetId = 1; s.levelMax = 5; s.multiValue = 0; }
			skill.skillInfo[i] = s;
		}

		// Trophies, one per condition in the condition's order.
		trophy.buildManagerScript = build;
		trophy.handManagerScript = hand;
		trophy.sheepManagerScript = sheepMgr;
		trophy.createSheepScript = create;
		trophy.skillManagerScript = skill;
		trophy.adsManagerScript = ads;
		trophy.goldHornPrefab = goldHorn;
		for (int i = 0; i < TrophyManager.TROPHY_INFO_MAX; i++) {
			// Trophy 0 has 5 levels; every other trophy has TROPHY_LEVEL_MAX.
			int levels = i == 0 ? 5 : TrophyManager.TROPHY_LEVEL_MAX;
			TrophyManager.TrophyNeedData d = new TrophyManager.TrophyNeedData { needNum = new string[levels], needNumText = new string[levels], GetGoldHorn = new int[levels] };
			for (int k = 0; k < levels; k++) {
				// The need for level k is 1 for trophies 0 to 2; 10^(k+1) for 4 and 5 (10, 100,
				// 1000); 50(k+1)^2 for 6 (50, 200, 450); 5(k+1) for 11 (5, 10, 15); and k + 1 for
				// the rest.
				decimal need = i < 3 ? 1 : i == 4 || i == 5 ? (decimal)Math.Pow(10, k + 1) : i == 6 ? 50 * (k + 1) * (k + 1) : i == 11 ? 5 * (k + 1) : k + 1;
				d.needNum[k] = need.ToString();
				// Trophies 0 to 2 show the level number instead of their constant need of 1; the
				// rest show the need with N0's group separators from the current culture, for
				// example Sheep/s 1,000 at k = 2 in an English culture.
				d.needNumText[k] = trophyNames[i] + " " + (i < 3 ? (k + 1).ToString() : need.ToString("N0"));
				d.GetGoldHorn[k] = 3 + 2 * k;
			}
			trophy.trophyNeedData[i] = d;
			// The condition is the cast of i, so trophyNames must follow the enum's order.
			trophy.trophyInfo[i] = new TrophyManager.TrophyInfo { achievementCondition = (TrophyManager.ACHIEVEMENT_CONDITION)i };
		}

		// The flock: weighted sheep kinds, two of them only with their skill unlocked.
		sheepMgr.bornList = born;
		sheepMgr.bornStart = bornStart;
		sheepMgr.randomEntryScript = randomEntry;
		sheepMgr.skillManagerScript = skill;
		sheepMgr.restCreateSheepRate = new[] { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1.0f };
		int[] weights = { 100, 10, 5, 5 };
		// -1 means no skill is needed; kinds 2 and 3 need skills 21 and 20.
		int[] limitSkills = { -1, -1, 21, 20 };
		sheepMgr.sheepPrefab = new GameObject[weights.Length];
		sheepMgr.sheepInfoList = new sheepManager.SheepInfo[weights.Length];
		for (int i = 0; i < weights.Length; i++) {
			GameObject s = Prefab(Obj("Sheep" + i));
			s.tag = "Sheep";
			s.transform.localScale = new Vector3(30, 30, 1);
			s.AddComponent<MeshRenderer>();
			sheep motion = s.AddComponent<sheep>();
			motion.animTexture = new[] { new Texture(), new Texture(), new Texture() };
			motion.color = new[] { Color.white };
			sheepMgr.sheepPrefab[i] = s;
			sheepMgr.sheepInfoList[i] = new sheepManager.SheepInfo { id = i, weight = weights[i], limitSkillId = limitSkills[i] };
		}

		// The clips follow the order Enum.GetNames returns, which is by underlying value, and each
		// is named after its enum name in lower case.
		string[] se = Enum.GetNames(typeof(SoundManager.SE));
		sound.bgmClip = new[] { new AudioClip { name = "main_bgm" } };
		sound.seClip = new AudioClip[se.Length];
		for (int i = 0; i < se.Length; i++) sound.seClip[i] = new AudioClip { name = se[i].ToLower() };
		sheepExec.timeList = new[] { 1f };
		// Six entries, as many as the TV skill's levels 0 to 5.
		adsExec.timeList = new[] { 300f, 240f, 180f, 120f, 60f, 30f };
		// The five achievement IDs line up by index with the five sheep counts set for
		// GameCenterManager below.
		achievement.androidAchievementID = new[] { "achievement_sheep_100", "achievement_sheep_10k", "achievement_sheep_1m", "achievement_sheep_100m", "achievement_sheep_10b" };
		gameCenter.achievementSheepNum = new[] { "100", "10000", "1000000", "100000000", "10000000000" };
		gameCenter.achievementManagerScript = achievement;
		gameCenter.createSheepScript = create;

		// Ad networks in AdManager's order, and the interstitial.
		GameObject[] videos = { unityAds.gameObject, vungle.gameObject, chartboost.gameObject, applovin.gameObject };
		// Weights for the four video networks above, matched by index; together they make 100.
		int[] videoWeights = { 40, 20, 20, 20 };
		ad.video = new AdManager.AdInfo[videos.Length];
		for (int i = 0; i < videos.Length; i++) ad.video[i] = new AdManager.AdInfo { AdObj = videos[i], weight = videoWeights[i], iOS = true, Android = true };
		ad.interstitial = new[] { new AdManager.AdInfo { AdObj = nend.gameObject, weight = 1, iOS = true, Android = true } };

		adsSheep.goldHornPrefab = goldHorn;

		create.sheepCountText = sheepCountText;
		create.sheepPerSecText = sheepPerSecText;
		create.sheepPerTapText = sheepPerTapText;
		create.sheepManagerScript = sheepMgr;
		create.soundManagerScript = sound;
		create.gamecenterManagerScript = gameCenter;
		create.tapAddTextPrefab = Fading("TapText", "+");
		// Seven entries: the six buttons, then the ad sheep at the last index, each with a 60 by
		// 60 hit range.
		create.uguiDataInfo = new createSheep.uguiData[buttons.Length + 1];
		for (int i = 0; i < create.uguiDataInfo.Length; i++) create.uguiDataInfo[i] = new createSheep.uguiData { uguiButton = i < buttons.Length ? buttons[i].gameObject : adsSheepObj, hitRange = new Vector3(60, 60, 0) };

		game.isShopGray = true;
		game.GoldHornNumText = goldHornText;
		game.soundManagerScript = sound;
		game.startHelpPrehab = new[] { help };
		game.loginWindowPrehab = Panel("LoginWindow", "Daily login bonus! Close to collect your gold horns.");
		game.goldHornPrefab = goldHorn;
		game.iosStoreUrl = "https://apps.example/ios";
		game.androidStorUrl = "https://apps.example/android";
		game.normalTwitterText = new[] { "Breeding sheep on my planet!" };
		// A copy, so the game's text array and buildNames are separate arrays.
		game.buildTwitterText = (string[])buildNames.Clone();
		game.tenseiTwitterText = "My sheep planet was reborn!";
		game.adsManagerScript = ads;
		game.sheepExecManagerScript = sheepExec;
		game.buildManagerScript = build;
		game.handManagerScript = hand;
		game.skillManagerScript = skill;
		game.trophyManagerScript = trophy;
		game.createSheepManagerScript = create;
		game.adsExecManagerScript = adsExec;
		game.sheepManagerScript = sheepMgr;
	}

	static string SkillName(int i)
	{
		// For example, 3 gives Mill x, 12 Brush x and 20 Ad sheep every; any index above 21 gives
		// Offline gain x.
		return i < 10 ? buildNames[i] + " x" : i < 20 ? handNames[i - 10] + " x" : i == 20 ? "Ad sheep every" : i == 21 ? "Gold horns x" : "Offline gain x";
	}

	// A shop row: BuildListNode with the children it reaches ("Button" with ButtonMove, "Lock", the grey image and
	// "BuildListNodeBtnText" under the button).
	static RectTransform Row(BuildListNode.ShopType type, string name)
	{
		GameObject row = Prefab(Ui(name + "Row", null, 0, 0));
		BuildListNode n = row.AddComponent<BuildListNode>();
		n.type = type;
		n.lvText = "Lv.";
		n.nameText = Label("Name", row.transform, -100, 20);
		n.explanationText = Label("Explanation", row.transform, -100, -10);
		n.levelText = Label("Level", row.transform, 100, 20);
		n.sliderObj = Ui("Slider", row.transform, 0, -30).AddComponent<Slider>();
		n.IconImageObj = Img("Icon", row.transform, true);
		n.consumeImageObj = Img("Consume", row.transform, false);
		n.completeImageObj = Img("Complete", row.transform, false);
		n.markImageObj = Img("Mark", row.transform, false);
		GameObject button = Ui("Button", row.transform, 200, 0);
		n.buttonImage = button.AddComponent<Image>();
		button.AddComponent<ButtonMove>();
		// ButtonGray lies under the button and starts off; Commands.Press treats a Buy on a row
		// whose ButtonGray is enabled as CreateTarineText.
		n.buttonGray = Img("ButtonGray", button.transform, false);
		n.buttonText = Label("BuildListNodeBtnText", button.transform, 0, 10);
		n.costText = Label("Cost", n.buttonText.transform, 0, -20);
		n.grayText = Label("GrayText", row.transform, 0, 0);
		n.grayText.text = "Locked";
		n.grayText.enabled = false;
		n.buttonSetText = new[] { "Unlock", "Level up" };
		n.buttonImageSprite = new[] { new Sprite(), new Sprite() };
		n.consumeImageSprite = new[] { new Sprite() };
		n.skill_BuyButtonSprite = new Sprite();
		n.notTextPrefab = Fading("NotText", "Not enough!");
		// Only skill rows get a Lock image, and it is shown from the start.
		if (type == BuildListNode.ShopType.SHOP_SKILL) Img("Lock", row.transform, true);
		// Set stores this into the content's prefab fields, so those fields must accept a
		// RectTransform.
		return row.GetComponent<RectTransform>();
	}

	// The smoke effect, hidden until its building is bought.
	static GameObject Smoke(Transform parent)
	{
		GameObject s = Obj("SmokeEffectGrp", parent);
		s.AddComponent<MeshRenderer>().enabled = false;
		s.AddComponent<SmokeEffect>();
		return s;
	}

	// A panel prefab with one line of text.
	static GameObject Panel(string name, string text)
	{
		GameObject p = Prefab(Ui(name, null, 0, 0));
		p.AddComponent<Image>();
		Label("Text", p.transform, 0, 0).text = text;
		return p;
	}

	// A text that goes away by itself after a moment.
	static GameObject Fading(string name, string text)
	{
		GameObject p = Prefab(Ui(name, null, 0, 0));
		p.AddComponent<Text>().text = text;
		p.AddComponent<InformationText>().lifeTime = 1f;
		return p;
	}

	static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// SetParent with false keeps the local position, rotation and scale, so positions set
		// afterwards are relative to the parent.
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject Ui(string name, Transform parent, float x, float y)
	{
		// Every UI object gets a RectTransform at creation; x and y are local to the parent.
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static Text Label(string name, Transform parent, float x, float y)
	{
		return Ui(name, parent, x, y).AddComponent<Text>();
	}

	static Image Img(string name, Transform parent, bool enabled)
	{
		Image image = Ui(name, parent, 0, 0).AddComponent<Image>();
		image.enabled = enabled;
		return image;
	}

	static GameObject Prefab(GameObject go)
	{
		return Host.Prefab(go);
	}

	// Sets an inspector field that the script keeps private ([SerializeField]).
	static void Set(object target, string field, object value)
	{
		// A name that is not a field makes GetField return null and the call throw
		// NullReferenceException; a value of the wrong type makes SetValue throw
		// ArgumentException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
