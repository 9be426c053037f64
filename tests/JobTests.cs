// One test per job of shared/JOBS.md, each played through the scene as example/ runs it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class JobTests
{
	/// <summary>
	/// The manager is looked up by name on every read, so after a restart the test reads it again
	/// rather than holding an old reference.
	/// </summary>
	static buildManager Builds { get { return Play.Get<buildManager>("buildManager"); } }

	/// <summary>
	/// Runs one tap command per count at screen point (x, y); the default (320, 300) lies on the
	/// centre line in the lower part of the 640 by 1136 screen.
	/// </summary>
	static void Tap(int n, int x = 320, int y = 300)
	{
		for (int i = 0; i < n; i++) Commands.Run("tap " + x + " " + y);
	}

	static void Press(string line)
	{
		Commands.Run("press " + line);
	}

	static void Close()
	{
		Press("Canvas/CloseButton TapCloseButton");
	}

	/// <summary>
	/// Counts only direct children of parent whose names match exactly, so deeper descendants are
	/// left out.
	/// </summary>
	static int Count(string parent, string name)
	{
		Transform t = GameObject.Find(parent).transform;
		return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).name == name);
	}

	static bool Shown(string name)
	{
		// Reads the Image's enabled flag, not whether its object is active.
		return Play.Get<Image>(name).enabled;
	}

	// Buys building id up to level, earning the sheep first by taps or by letting time pass.
	static void Build(int id, int level)
	{
		// Building bases appear only after a one-second frame (see Job01_Start), so one frame is
		// run while the slot is still empty.
		if (Builds.buildObjInstance[id] == null) Host.Frame(1f);
		// The loop runs at most 1000 rounds; if the level is still short after that, the assert
		// below fails instead of looping forever.
		for (int i = 0; i < 1000 && (int)Builds.GetLevel(id) < level; i++) {
			// Each round buys one level when the current level's cost is affordable; otherwise it
			// taps once if there is no income yet, or lets five seconds pass.
			if (Sheep.sheepCount >= Builds.GetCost(id, (int)Builds.GetLevel(id))) {
				Open("BuildButton");
				Press("MenuCreateObj/BuildMenu(Clone)/" + id + " Buy");
				Close();
			}
			else if (Builds.GetTotalAddPerSec() == 0) Tap(1);
			else Host.Frame(5f);
		}
		Assert.Equal((ulong)level, Builds.GetLevel(id));
	}

	[Theory, InlineData(true), InlineData(false)]
	public void Job01_Start(bool help)
	{
		using var p = new Play(help);
		Assert.Contains("♪ main_bgm (loop)", p.Log);
		// With help on, the HelpManager is present and the login-bonus AdsPanel is absent, and the
		// reverse with help off.
		Assert.Equal(help, GameObject.Find("HelpManager(Clone)") != null);
		Assert.Equal(!help, GameObject.Find("AdsPanel") != null);
		Assert.Null(GameObject.Find("BuildBase0(Clone)"));
		Host.Frame(1f);
		for (int i = 0; i < 10; i++) Assert.NotNull(GameObject.Find("BuildBase" + i + "(Clone)"));
	}

	[Fact]
	public void Job02_FirstRunHelp()
	{
		using var p = new Play(help: true);
		Open("BuildButton");
		Assert.Null(GameObject.Find("BuildMenu(Clone)"));
		// Under the help, the first three taps are not counted: the tap number stays 0 and the
		// count text keeps its starting 1.
		Tap(3);
		Host.Pause();
		Host.Resume();
		Assert.Equal(0, Sheep.GetTapNum());
		Assert.Equal("1", Play.Text("SheepCountText"));
		Assert.False(PlayerPrefs.HasKey("snsNum"));
		// The fourth tap ends the help: the Help key is set and the HelpManager is gone, so the
		// next tap counts.
		Tap(1);
		Assert.True(PlayerPrefs.HasKey("Help"));
		Assert.Null(GameObject.Find("HelpManager(Clone)"));
		Tap(1);
		Assert.Equal(1, Sheep.GetTapNum());
		// snsNum is expected in prefs only after a pause that follows the end of the help.
		Host.Pause();
		Assert.True(PlayerPrefs.HasKey("snsNum"));
	}

	[Fact]
	public void Job03_TapPlanet()
	{
		using var p = new Play();
		Close();
		Commands.Frames(40);
		Tap(1);
		Commands.Frames(1);
		// One tap from the starting count of 1 gives 2, and adds one sheep to the flock and one
		// child under SheepGrp.
		Assert.Equal(1, Sheep.GetTapNum());
		Assert.Equal("2", Play.Text("SheepCountText"));
		Assert.Equal(1, Play.Get<sheepManager>("sheepManager").sheepCount);
		Assert.Equal(1, GameObject.Find("SheepGrp").transform.childCount);
	}

	[Fact]
	public void Job04_IncomePerSecond()
	{
		using var p = new Play();
		Close();
		Build(0, 1);
		Host.Frame(10f);
		decimal before = Sheep.sheepCount;
		Host.Frame(1f);
		Assert.InRange(Sheep.sheepCount - before, 10m, 10.1m);
		// N0 rounds to a whole number with group separators, e.g. 1234.6 shows as 1,235 under an
		// English culture.
		Assert.Equal(Sheep.sheepCount.ToString("N0"), Play.Text("SheepCountText"));
		Assert.Equal("1", Play.Text("SheepPerSecText"));
		Assert.Equal("1", Play.Text("SheepPerTapText"));
	}

	[Theory]
	[InlineData("BuildButton", "BuildMenu", 10, true)]
	[InlineData("HandButton", "HandMenu", 10, true)]
	[InlineData("SkillButton", "SkillMenu", 23, true)]
	[InlineData("TrophyButton", "TrophyMenu", 12, true)]
	[InlineData("OptionButton", "OptionMenu", 0, false)]
	public void Job05_Menus(string button, string menu, int rows, bool band)
	{
		using var p = new Play();
		Close();
		Open(button);
		// Rows are the direct children named after the menu plus Row(Clone); the option menu
		// expects none.
		Assert.Equal(rows, Count(menu + "(Clone)", menu + "Row(Clone)"));
		// Opening the same button again closes its menu, and Close does the same.
		Open(button);
		Assert.Null(GameObject.Find(menu + "(Clone)"));
		Open(button);
		Close();
		Assert.Null(GameObject.Find(menu + "(Clone)"));
		Open(button);
		int flock = Play.Get<sheepManager>("sheepManager").sheepCount;
		// A tap at the screen centre (320, 568) while a menu is open must neither count as a
		// planet tap nor add to the flock; where band is true it also closes the menu.
		Tap(1, 320, 568);
		if (band) Assert.Null(GameObject.Find(menu + "(Clone)"));
		Assert.Equal(0, Sheep.GetTapNum());
		Assert.Equal(flock, Play.Get<sheepManager>("sheepManager").sheepCount);
	}

	[Fact]
	public void Job06_BuyBuilding()
	{
		using var p = new Play();
		Close();
		Host.Frame(1f);
		// The count starts at 1 and each tap adds 1, so 131 taps give 132, exactly building 1's
		// price, as the consume count of 132 below confirms.
		Tap(131);
		Open("BuildButton");
		Assert.False(Row("BuildMenu", 1).buttonGray.enabled);
		Assert.True(Row("BuildMenu", 1).markImageObj.enabled);
		Assert.True(Row("BuildMenu", 2).buttonGray.enabled);
		// Row 2 is gray because it is unaffordable, so its Buy is expected to leave level 0 and
		// show one NotText.
		Press("MenuCreateObj/BuildMenu(Clone)/2 Buy");
		Assert.Equal((0UL, 1), (Builds.GetLevel(2), Count("Canvas", "NotText(Clone)")));
		Press("MenuCreateObj/BuildMenu(Clone)/1 Buy");
		Assert.Equal(0, Sheep.sheepCount);
		Transform build = Commands.Resolve("Planet/BuildBase1(Clone)/Build").transform;
		// Right after the buy the smoke effect is visible; one second later it has been removed
		// and the building's renderer is lit and opaque.
		Assert.True(build.Find("SmokeEffectGrp").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(132, Sheep.GetConsumeSheepCount());
		Assert.Equal(1UL, Builds.GetLevel(1));
		Assert.Equal(0, Play.Get<sheepManager>("sheepManager").sheepCount);
		Assert.Equal("Barn: more sheep every second.", Commands.Resolve("Canvas/Information(Clone)/Text").GetComponent<Text>().text);
		Host.Frame(1f);
		Assert.Equal("5", Play.Text("SheepPerSecText"));
		Assert.True(Row("BuildMenu", 1).buttonGray.enabled);
		Assert.False(Row("BuildMenu", 1).markImageObj.enabled);
		Assert.Null(build.Find("SmokeEffectGrp"));
		// Fails if any log line reports a message that went without a receiver.
		Assert.DoesNotContain(p.Log, l => l.Contains("has no receiver"));
		MeshRenderer lit = build.GetComponent<MeshRenderer>();
		Assert.True(lit.enabled);
		Assert.Equal(1f, lit.material.color.a);
		// The buy is expected to widen the main camera from 568 to 624.8, compared to two decimal
		// places.
		Assert.Equal(568f * 1.1f, Camera.main.orthographicSize, 2);
	}

	[Fact]
	public void Job07_BuyHand()
	{
		using var p = new Play();
		Close();
		// 14 taps give 15 sheep, the price of the hand's next level; the buy leaves 0, raises the
		// level to 2, and the next cost shows 22.
		Tap(14);
		Open("HandButton");
		Press("MenuCreateObj/HandMenu(Clone)/0 Buy");
		Assert.Equal(0, Sheep.sheepCount);
		Assert.Equal(2UL, Play.Get<handManager>("handManager").GetLevel(0));
		Assert.Equal("22", Row("HandMenu", 0).costText.text);
		Close();
		// At level 2 each tap is expected to give 2 sheep, so one tap from 0 gives 2.
		Tap(1);
		Assert.Equal(2, Sheep.sheepCount);
		Assert.Equal("2", Play.Text("SheepPerTapText"));
	}

	[Fact]
	public void Job08_Skills()
	{
		using var p = new Play();
		Close();
		// At level 9 of building 0 the first skill row is still gray; level 10 is expected to make
		// it affordable and marked.
		Build(0, 9);
		Open("SkillButton");
		Assert.True(Row("SkillMenu", 1).buttonGray.enabled);
		Close();
		Build(0, 10);
		Open("SkillButton");
		BuildListNode row = Row("SkillMenu", 1);
		Assert.False(row.buttonGray.enabled);
		Assert.True(row.markImageObj.enabled);
		Press("MenuCreateObj/SkillMenu(Clone)/1 Buy");
		Assert.True(Play.Get<skillManager>("skillManager").GetIsUnLock(0));
		Assert.Equal(1UL, Play.Get<skillManager>("skillManager").GetLevel(0));
		Assert.Equal(98, Game.GetGoldHornNum());
		Assert.Equal("Grass x 2x", row.explanationText.text);
		Commands.Frames(1);
		Assert.Equal("20", Play.Text("SheepPerSecText"));
		// Setting the horn count directly and running one frame checks that the row's slider
		// follows it.
		Game.goldHornNum = 4;
		Commands.Frames(1);
		Assert.Equal(0.5f, row.sliderObj.value);
	}

	// Level 1 of the gold-horn skill (2x): the login bonus pays 6 instead of 3, a video 10 instead of 5.
	[Fact]
	public void Job08_GoldHornSkillDoublesRewards()
	{
		using var p = new Play();
		Play.Get<skillManager>("skillManager").skillInfo[21].level = 1;
		Close();
		// The counts add up: 6 horns from the doubled login bonus plus 10 from the video give 16
		// in flight.
		Assert.Equal(6, Count("Canvas", "GoldHorn(Clone)"));
		Press("Canvas/AdsSheep TapAdsSheep");
		Assert.Equal(16, Count("Canvas", "GoldHorn(Clone)"));
	}

	[Fact]
	public void Job09_Trophies()
	{
		using var p = new Play();
		Close();
		// Opening every menu in turn is expected to complete trophies 0 and 2, which then show
		// their mark.
		foreach (string b in new[] { "BuildButton", "HandButton", "SkillButton", "OptionButton", "TrophyButton" }) Open(b);
		Assert.True(Row("TrophyMenu", 0).markImageObj.enabled);
		Assert.True(Row("TrophyMenu", 2).markImageObj.enabled);
		// Each claim of trophy 0 moves it to its next target; after five claims it is complete at
		// level 5.
		Press("MenuCreateObj/TrophyMenu(Clone)/0 Buy");
		Assert.Equal("Open 2", Row("TrophyMenu", 0).nameText.text);
		for (int i = 0; i < 4; i++) Press("MenuCreateObj/TrophyMenu(Clone)/0 Buy");
		Assert.Equal(5UL, Play.Get<TrophyManager>("TrophyManager").GetLevel(0));
		Assert.True(Row("TrophyMenu", 0).completeImageObj.enabled);
		// The interstitial is expected only once the trophy menu is closed, not while claiming.
		Assert.DoesNotContain("Nend: Show interstitial", p.Log);
		Close();
		Assert.Contains("Nend: Show interstitial", p.Log);
		Host.Frame(1f);
		// 138 is 35 more than the 103 a plain start reaches (100 plus the 3 login horns), so the
		// trophies account for 35.
		Assert.Equal("138", Play.Text("GoldHornNumText"));
	}

	[Fact]
	public void Job10_Tensei()
	{
		using var p = new Play();
		Close();
		// Owning buildings 0 to 4 is expected to change the camera size; rebirth brings it back to
		// 568.
		for (int i = 0; i < 5; i++) Build(i, 1);
		Host.Frame(1f);
		Assert.NotEqual(568f, Camera.main.orthographicSize);
		Open("SkillButton");
		Press("MenuCreateObj/SkillMenu(Clone)/0 Buy");
		Assert.True(Shown("TenseiPanel"));
		// Confirming rebirth expects tensei level 1 with a 1.5 rate, no income, buildings hidden
		// with smoke again, the count back to 1 and the planet unrotated.
		Press("Canvas/TenseiPanel OnYes");
		Assert.False(Shown("TenseiPanel"));
		skillManager skill = Play.Get<skillManager>("skillManager");
		Assert.Equal(1UL, skill.GetTenseiLevel());
		Assert.Equal(1.5f, skill.GetTenseiLeveLRate());
		Assert.Equal("93", Play.Text("GoldHornNumText"));
		Assert.Equal("Own 7 kinds of building to be reborn", Row("SkillMenu", 0).explanationText.text);
		Assert.Equal(0m, Builds.GetTotalAddPerSec());
		Assert.False(Commands.Resolve("Planet/BuildBase0(Clone)/Build").GetComponent<MeshRenderer>().enabled);
		Assert.NotNull(Commands.Resolve("Planet/BuildBase0(Clone)/Build/SmokeEffectGrp").GetComponent<SmokeEffect>());
		Assert.Equal(1, Sheep.sheepCount);
		Assert.Equal(1, Sheep.GetTenseiNum());
		Assert.Equal(0f, GameObject.Find("Planet").transform.eulerAngles.z);
		Close();
		Tap(1);
		// The 1.5 rate shows on the next tap: 1 + 1 × 1.5 = 2.5.
		Assert.Equal(2.5m, Sheep.sheepCount);
		Host.Frame(1f);
		Assert.Equal(568f, Camera.main.orthographicSize, 2);
	}

	[Fact]
	public void Job11_SaveAndLoad()
	{
		using var p = new Play();
		Close();
		Build(0, 1);
		Tap(3);
		Host.Frame(1f);
		decimal count = Sheep.sheepCount, taps = Sheep.GetTapNum();
		Host.Quit();
		// Setting Path drops the in-memory prefs and rereads the file, so the game started below
		// sees the saved state plus the edit made in memory next.
		PlayerPrefs.Path = p.Prefs;
		// This stored cost is expected to replace the first build row's shown cost.
		PlayerPrefs.SetString("0buildInfoCostList1", "7");
		p.Start();
		Assert.Equal(1UL, Builds.GetLevel(0));
		Assert.Equal(taps, Sheep.GetTapNum());
		// Only a lower bound is checked, since time can pass while the game is down.
		Assert.True(Sheep.sheepCount >= count);
		Assert.Equal("103", Play.Text("GoldHornNumText"));
		// The login-bonus panel is not expected again within the same day.
		Assert.Null(GameObject.Find("AdsPanel"));
		Host.Frame(1f);
		Assert.True(Commands.Resolve("Planet/BuildBase0(Clone)/Build").GetComponent<MeshRenderer>().enabled);
		Open("BuildButton");
		Assert.Equal("7", Row("BuildMenu", 0).costText.text);
	}

	[Fact]
	public void Job12_OfflineGain()
	{
		using var p = new Play();
		Close();
		Build(0, 1);
		decimal count = Sheep.sheepCount;
		DateTime from = DateTime.Now;
		Host.Pause();
		// Sleep keeps the game away at least 200 ms, so the bounds are 0.5 sheep a second over
		// that shortest time and over the measured time.
		System.Threading.Thread.Sleep(200);
		Host.Resume();
		decimal away = (decimal)(DateTime.Now - from).TotalSeconds;
		Assert.InRange(Sheep.sheepCount - count, 0.2m * 0.5m, away * 0.5m);
		count = Sheep.sheepCount;
		Host.Pause();
		// A restart right after a pause is expected to add exactly 0.5.
		p.Start();
		Assert.Equal(count + 0.5m, Sheep.sheepCount);
	}

	[Fact]
	public void Job13_Flock()
	{
		using var p = new Play();
		Close();
		Commands.Frames(70);
		Build(0, 1);
		sheepManager flock = Play.Get<sheepManager>("sheepManager");
		Assert.Equal(0, flock.sheepCount);
		int log = p.Log.Count;
		Host.Frame(140f);
		Commands.Frames(70);
		// After 140 seconds and 70 more frames the flock is expected to hold 10 live sheep,
		// against a cap of 500.
		Assert.Equal(10, flock.sheepCount);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Sheep").Count(s => !s.GetComponent<sheep>().GetIsDelete()));
		// Runs these command lines through p.Run and expects a sheep sound among the lines logged
		// since log.
		p.Run("frames 1 60", "frames 1");
		Assert.Contains(p.Log.Skip(log), l => l.StartsWith("♪ sheep_"));
		Assert.Equal(500, flock.sheepMax);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Sheep").Count(s => !s.GetComponent<sheep>().GetIsDelete()));
	}

	[Fact]
	public void Job14_SheepMotion()
	{
		using var p = new Play();
		Close();
		Commands.Frames(40);
		Tap(1);
		Commands.Frames(1);
		// Follows the first sheep for up to 3600 frames, stopping once ten states have been seen.
		sheep s = GameObject.FindGameObjectsWithTag("Sheep")[0].GetComponent<sheep>();
		Vector3 at = s.transform.position;
		var seen = new System.Collections.Generic.List<sheep.STATE> { s.state };
		for (int i = 0; i < 60 * 60 && seen.Count < 10; i++) {
			Commands.Frames(1);
			if (s.state != seen[seen.Count - 1]) seen.Add(s.state);
		}
		// Each new state must be the next of the nine in order, wrapping from 8 to 0, so ten seen
		// states make a full cycle back to the first.
		for (int i = 1; i < seen.Count; i++) Assert.Equal((sheep.STATE)(((int)seen[i - 1] + 1) % 9), seen[i]);
		Assert.Equal(10, seen.Count);
		Assert.NotEqual(at, s.transform.position);
		at = s.transform.position;
		Tap(14);
		Open("BuildButton");
		// Buying a building is expected to mark the sheep for deletion; it keeps moving for a few
		// frames and is gone within 66.
		Press("MenuCreateObj/BuildMenu(Clone)/0 Buy");
		Assert.True(s.GetIsDelete());
		Commands.Frames(6);
		Assert.NotEqual(at, s.transform.position);
		Commands.Frames(60);
		Assert.True(s == null);
	}

	/// <summary>
	/// Holds one expected log line per video network, in the same order as ad.video in Job15.
	/// </summary>
	static readonly string[] videos = { "UnityAds: Show rewardedVideo", "Vungle: Show rewarded", "ChartBoost: Show Default", "AppLovin: ShowRewardedInterstitial" };

	[Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3)]
	public void Job15_AdSheep(int network)
	{
		using var p = new Play();
		AdManager ad = Play.Get<AdManager>("Ad");
		// Only the chosen network's Android flag is set, so exactly that network's video line must
		// appear.
		for (int i = 0; i < ad.video.Length; i++) ad.video[i].Android = i == network;
		Assert.False(Shown("AdsSheep"));
		Close();
		Assert.True(Shown("AdsSheep"));
		Press("Canvas/AdsSheep TapAdsSheep");
		Assert.Equal(new[] { videos[network] }, p.Log.Where(videos.Contains));
		Assert.False(Shown("AdsSheep"));
		Assert.Equal(1, Play.Get<sheepManager>("sheepManager").GetAdsSheepTapNum());
		Host.Frame(1f);
		// 108 = 100 + 3 login horns + 5 for the video.
		Assert.Equal("108", Play.Text("GoldHornNumText"));
		Host.Frame(300f);
		Assert.True(Shown("AdsSheep"));
	}

	[Fact]
	public void Job16_Fever()
	{
		using var p = new Play();
		Close();
		Build(0, 1);
		// The fever icon shows once there is income, and tapping the ad sheep starts fever.
		Assert.True(Shown("FeverIcon"));
		Press("Canvas/AdsSheep TapAdsSheep");
		AdsManager ads = Play.Get<AdsManager>("AdsManager");
		Assert.True(ads.GetIsFever());
		Assert.Equal(1, ads.GetFeverNum());
		Assert.False(Shown("FeverIcon"));
		Commands.Frames(1);
		// Fever triples both rates from 1 to 3; after 30 seconds they return to 1 and the fever
		// count stays at 1.
		Assert.Equal("3", Play.Text("SheepPerSecText"));
		Assert.Equal("3", Play.Text("SheepPerTapText"));
		Host.Frame(30f);
		Commands.Frames(1);
		Assert.False(ads.GetIsFever());
		Assert.Equal("1", Play.Text("SheepPerSecText"));
		Assert.Equal("1", Play.Text("SheepPerTapText"));
		Assert.Equal(1, ads.GetFeverNum());
	}

	[Fact]
	public void Job17_OtherAds()
	{
		using var p = new Play();
		Close();
		Assert.Contains("AdMob: Show banner banner-android", p.Log);
		int log = p.Log.Count;
		Press("Ad ShowInterstitial false");
		Press("Ad ShowWebAd");
		Press("Ad EnableWebAd");
		Press("Ad HideWebAd");
		Press("Ad DisableWebAd");
		Press("Ad ShowWebAd");
		Press("AdMob HideBanner");
		Press("AdMob ShowBanner");
		Open("OptionButton");
		// Only ad lines are compared, in order, so other output between presses does not matter.
		Assert.Equal(new[] { "Nend: Show interstitial", "nendWebView: Show", "nendWebView: Hide", "nendWebView: Hide", "AdMob: Hide banner banner-android", "AdMob: Show banner banner-android", "nendWebView: Show" },
			p.Log.Skip(log).Where(l => l.StartsWith("Nend: Show") || l.StartsWith("nendWebView") || l.StartsWith("AdMob")));
	}

	[Fact]
	public void Job18_LoginBonus()
	{
		using var p = new Play();
		Assert.NotNull(GameObject.Find("AdsPanel"));
		Assert.False(PlayerPrefs.HasKey("Day"));
		Close();
		Assert.Null(GameObject.Find("AdsPanel"));
		// Day is stored as whole days since DateTime.MinValue: the date's ticks divided by ticks
		// per day.
		Assert.Equal((int)(DateTime.Now.Date.Ticks / TimeSpan.TicksPerDay), PlayerPrefs.GetInt("Day"));
		Assert.Equal(3, Count("Canvas", "GoldHorn(Clone)"));
		Host.Frame(1f);
		Assert.Equal("103", Play.Text("GoldHornNumText"));
	}

	[Fact]
	public void Job19_GoldHorns()
	{
		using var p = new Play();
		Close();
		Commands.Frames(1);
		// The login horns are still in flight: the text shows 100 while the saved value is already
		// 103, and they land after one second.
		Assert.Equal("100", Play.Text("GoldHornNumText"));
		Host.Pause();
		Assert.Equal(103, PlayerPrefs.GetInt("goldHornNum"));
		Host.Resume();
		Host.Frame(1f);
		Assert.Equal("103", Play.Text("GoldHornNumText"));
		Assert.Equal(0, Count("Canvas", "GoldHorn(Clone)"));
		Host.Pause();
		Assert.Equal(103, PlayerPrefs.GetInt("goldHornNum"));
	}

	[Theory]
	[InlineData(true, "Enjoying the game?")]
	[InlineData(false, "Share your planet!")]
	public void Job20_ShareAndReview(bool review, string panel)
	{
		using var p = new Play();
		Close();
		// With review creation off, the panel asks for a share instead, and only the review
		// version carries AdsText.
		if (!review) Press("buildManager OffIsReviewCreate");
		Build(1, 1);
		Assert.Equal(panel, Commands.Resolve("Canvas/ReviewPanel/Text").GetComponent<Text>().text);
		Assert.Equal(review, Commands.Resolve("Canvas/ReviewPanel").transform.Find("AdsText(Clone)") != null);
		Press("buildManager JumpTwitter");
		// The tweet text is escaped with Uri.EscapeDataString, so each newline becomes %0A and
		// each space %20.
		Assert.Contains("OpenURL https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString("I built a Barn on my sheep planet!\nhttps://apps.example/ios\nhttps://apps.example/android"), p.Log);
		Assert.Equal(1, Game.GetSnsNum());
		// Sharing is expected to pay between 1 and 3 horns.
		Assert.InRange(Count("Canvas", "GoldHorn(Clone)"), 1, 3);
	}

	[Fact]
	public void Job21_Notifications()
	{
		using var p = new Play();
		Close();
		Host.Pause();
		// Pausing schedules a notification 15 s ahead and resuming cancels it; with push off, a
		// pause after the restart schedules none.
		Assert.Contains(p.Log, l => l.StartsWith("localNotification: \"") && l.EndsWith("\" in 15 s"));
		int log = p.Log.Count;
		Host.Resume();
		Assert.Contains("localNotification: cancel", p.Log.Skip(log));
		Press("gameManager SetIsPush false");
		Host.Pause();
		p.Start();
		log = p.Log.Count;
		Host.Pause();
		Assert.DoesNotContain(p.Log.Skip(log), l => l.StartsWith("localNotification: \""));
	}

	[Fact]
	public void Job22_Sound()
	{
		using var p = new Play();
		Assert.Contains("♪ main_bgm (loop)", p.Log);
		Close();
		// Close plays the button sound as its last log line.
		Assert.Equal("♪ button_select", p.Log.Last());
		Press("gameManager SetIsSound false");
		Host.Pause();
		int log = p.Log.Count;
		p.Start();
		Open("BuildButton");
		Close();
		Tap(3);
		Assert.Equal(3, Sheep.GetTapNum());
		// Sound off is expected to persist through the restart: no ♪ line appears after log, yet
		// the taps still count.
		Assert.DoesNotContain(p.Log.Skip(log), l => l.StartsWith("♪"));
	}

	[Fact]
	public void Job23_Achievements()
	{
		using var p = new Play();
		Assert.Contains("Social: sign-in", p.Log);
		Close();
		// 98 taps bring the count from 1 to 99, short of 100, so no report is made; ten more cross
		// 100 and exactly one report follows.
		Tap(98);
		Assert.DoesNotContain(p.Log, l => l.StartsWith("Social: report"));
		Tap(10);
		Assert.Equal(new[] { "Social: report achievement_sheep_100 100" }, p.Log.Where(l => l.StartsWith("Social: report")));
	}
}
