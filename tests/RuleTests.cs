// The rules the jobs rest on: cost tables, fever steps, income in tenths, the horn clamp, weighted picks,
// the trophy cap, KillSheep's share, the gates that swallow taps and a start against a loaded save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RuleTests
{
	/// <summary>
	/// The flock lives on its own sheepManager object, apart from the createSheep counter on
	/// gameManager; several tests below check that both stay in step.
	/// </summary>
	static sheepManager Flock { get { return Play.Get<sheepManager>("sheepManager"); } }

	// A game past the login window, its buildings placed.
	static Play Started()
	{
		Play p = new Play();
		// Closing the login window and then running 61 frames gives the buildings time to be
		// placed before any buy or tap.
		p.Run("press Canvas/CloseButton TapCloseButton", "frames 61");
		return p;
	}

	static void Buy(string menu, int row, int times = 1)
	{
		// Each press is one Buy on the row's node, so "times" counts charges, or refused attempts
		// once the row has stopped.
		for (int i = 0; i < times; i++) Commands.Run("press MenuCreateObj/" + menu + "(Clone)/" + row + " Buy");
	}

	[Fact]
	public void CostTables_FirstEntriesFromCostAndRates()
	{
		using Play p = Started();
		// 1000 sheep covers every buy in this test, so no buy is refused for lack of funds.
		Sheep.sheepCount = 1000;
		Open("BuildButton");
		Assert.Equal(new[] { "15", "132" }, new[] { Row("BuildMenu", 0).costText.text, Row("BuildMenu", 1).costText.text });
		Buy("BuildMenu", 0);
		// 1000 minus the first entry of 15 leaves 985, and the row's next entry reads 22; one more
		// buy gives 985 − 22 = 963, and the entry after that is 33.
		Assert.Equal((985m, "22"), (Sheep.sheepCount, Row("BuildMenu", 0).costText.text));
		Buy("BuildMenu", 0);
		Assert.Equal((963m, "33"), (Sheep.sheepCount, Row("BuildMenu", 0).costText.text));
		Open("HandButton");
		Assert.Equal(new[] { "15", "90" }, new[] { Row("HandMenu", 0).costText.text, Row("HandMenu", 1).costText.text });
		decimal before = Sheep.sheepCount;
		Buy("HandMenu", 1);
		// The second hand row moves from its first entry of 90 to 131 on one buy.
		Assert.Equal((before - 90, "131"), (Sheep.sheepCount, Row("HandMenu", 1).costText.text));
	}

	[Theory]
	[InlineData("Build", 0)]
	[InlineData("Hand", 1)]
	public void CostTables_Level100ChargesTheLastEntryThenStops(string shop, int level)
	{
		using Play p = Started();
		// The huge balance keeps all 99 levels affordable, so only the level cap can stop a buy.
		Sheep.sheepCount = 99999999999999999999999m;
		Open(shop + "Button");
		// The row starts at level 0 for Build and at level 1 for Hand, so 99 − level buys bring
		// either one to level 99.
		Buy(shop + "Menu", 0, 99 - level);
		BuildListNode row = Row(shop + "Menu", 0);
		decimal last = decimal.Parse(row.costText.text, NumberStyles.Number);
		decimal before = Sheep.sheepCount;
		// Only the first of these two buys is charged, at the last entry; the second finds level
		// 100 and takes nothing.
		Buy(shop + "Menu", 0, 2);
		Assert.Equal((before - last, "ー", "Lv.100"), (Sheep.sheepCount, row.costText.text, row.levelText.text));
		// Dropping the balance to a quarter of that last entry must move the slider to 0.25 within
		// one frame, while the finished row stays greyed.
		Sheep.sheepCount = last / 4;
		Commands.Frames(1);
		Assert.Equal(0.25f, row.sliderObj.value, 3);
		Assert.True(row.buttonGray.enabled);
	}

	[Theory]
	[InlineData("Build", 0, new[] { 1, 10, 20 })]
	[InlineData("Hand", 1, new[] { 10, 20 })]
	public void FeverTiming_EveryTenLevelsFlagsTheFeverIcon(string shop, int level, int[] flagged)
	{
		using Play p = Started();
		Sheep.sheepCount = 99999999999999999999999m;
		Image icon = Commands.Resolve("Canvas/AdsSheep/FeverIcon").GetComponent<Image>();
		List<int> seen = new List<int>();
		Open(shop + "Button");
		// level is raised before the first buy, so inside the loop it is the level the row has
		// just reached.
		for (level++; level <= 25; level++) {
			Buy(shop + "Menu", 0);
			bool flag = shop == "Build" ? Play.Get<buildManager>("buildManager").GetIsChangeFeverIcon() : Play.Get<handManager>("handManager").GetIsChangeFeverIcon();
			if (!flag) continue;
			seen.Add(level);
			Assert.False(icon.enabled);
			// The fever icon stays hidden until the menu is closed. Taking the ad sheep then
			// clears the fever, and the menu is reopened for the next buy.
			p.Run("press Canvas/CloseButton TapCloseButton");
			Assert.True(icon.enabled);
			p.Run("press Canvas/AdsSheep TapAdsSheep", "press Canvas/AdsSheep Exec");
			Open(shop + "Button");
		}
		Assert.Equal(flagged, seen);
	}

	[Fact]
	public void Income_PaidInWholeTenthsOfASecondWithTheRestCarried()
	{
		using Play p = Started();
		// Exactly the 15 the first building costs, so the count starts from zero after the buy.
		Sheep.sheepCount = 15;
		Open("BuildButton");
		Buy("BuildMenu", 0);
		Host.Frame(0.15f);
		decimal start = Sheep.sheepCount, last = start;
		for (int i = 0; i < 20; i++) {
			Host.Frame(0.15f);
			// Each 0.15 s frame pays one or two whole tenths and carries the remainder, for
			// example 0.1 with 0.05 carried, then 0.2.
			Assert.Contains(Sheep.sheepCount - last, new[] { 0.1m, 0.2m });
			last = Sheep.sheepCount;
		}
		// Twenty frames make 3 s, and the carried parts add up so that 3.0 is paid in all.
		Assert.Equal(3.0m, last - start);
		Game.timeSpeed = 1;
		Host.Frame(1f);
		Host.Frame(0.05f);
		Game.timeSpeed = 0;
		last = Sheep.sheepCount;
		// 1.05 s leaves 0.05 carried, and this frame would complete a tenth, but at timeSpeed 0
		// nothing is paid.
		Host.Frame(0.05f);
		Assert.Equal(last, Sheep.sheepCount);
	}

	[Fact]
	public void GoldHorns_ClampedTo0And9999()
	{
		using Play p = Started();
		Game.goldHornNum = 9998;
		Open("BuildButton");
		Open("TrophyButton");
		// The first trophy pays 3 horns, so 9998 would reach 10001; the 60 frames let the reward
		// and the label settle at 9999.
		Buy("TrophyMenu", 0);
		Commands.Frames(60);
		Assert.Equal((9999, "9999"), (Game.goldHornNum, Play.Text("GoldHornNumText")));
		Game.AddGoldHornNum(-10000);
		Assert.Equal((0, "0"), (Game.goldHornNum, Play.Text("GoldHornNumText")));
	}

	[Fact]
	public void AdManager_PicksTheVideoNetworkByWeight()
	{
		using Play p = Started();
		// A fixed seed makes the 400 picks repeatable.
		UnityEngine.Random.InitState(7);
		for (int i = 0; i < 400; i++) p.Run("press Canvas/AdsSheep TapAdsSheep", "press Canvas/AdsSheep Exec");
		int[] shows = new[] { "UnityAds: Show", "Vungle: Show", "ChartBoost: Show", "AppLovin: ShowRewarded" }.Select(s => p.Log.Count(l => l.StartsWith(s))).ToArray();
		Assert.Equal(400, shows.Sum());
		// The ranges allow about 160 shows for UnityAds against about 80 for each of the other
		// three networks.
		Assert.InRange(shows[0], 130, 200);
		for (int i = 1; i < 4; i++) Assert.InRange(shows[i], 50, 110);
	}

	[Fact]
	public void RandomEntry_PicksSheepKindsByWeightAmongUnlockedOnes()
	{
		using Play p = Started();
		UnityEngine.Random.InitState(7);
		Sheep.sheepCount = 15000;
		for (int i = 0; i < 10; i++) p.Run("press sheepManager Exec");
		Transform grp = GameObject.Find("SheepGrp").transform;
		int[] kinds = new int[4];
		// The character at index 5 of each child's name is read as the kind digit.
		for (int i = 0; i < grp.childCount; i++) kinds[grp.GetChild(i).name[5] - '0']++;
		Assert.Equal(1000, kinds.Sum());
		Assert.InRange(kinds[1], 60, 125);
		Assert.Equal(0, kinds[2] + kinds[3]);
	}

	[Fact]
	public void Trophy_StopsAtItsLastLevelWithClampedTexts()
	{
		using Play p = Started();
		foreach (string menu in new[] { "Build", "Hand", "Skill", "Option", "Trophy" }) Open(menu + "Button");
		int horns = Game.goldHornNum;
		// Five levels pay 3 + 5 + 7 + 9 + 11 horns; the sixth buy is refused at the last level.
		Buy("TrophyMenu", 0, 6);
		Commands.Frames(60);
		Assert.Equal(horns + 3 + 5 + 7 + 9 + 11, Game.goldHornNum);
		Assert.Contains("Lv.5", p.Log);
		for (int i = 0; i < 2; i++) {
			BuildListNode row = Row("TrophyMenu", 0);
			Assert.Equal(("Open 5", "11", true, true), (row.nameText.text, row.costText.text, row.completeImageObj.enabled, row.buttonGray.enabled));
			Open("TrophyButton");
			// Closing and reopening the menu must rebuild the row with the same clamped texts.
			Open("TrophyButton");
			Commands.Frames(1);
		}
	}

	[Fact]
	public void KillSheep_RemovesItsShareOfTheFlockAndFloorsAtZero()
	{
		using Play p = Started();
		Sheep.sheepCount = 300;
		p.Run("press sheepManager Exec");
		Assert.Equal(20, Flock.sheepCount);
		Open("HandButton");
		Buy("HandMenu", 1);
		// 300 − 90 = 210, and the flock drops from 20 to 14 along with the count.
		Assert.Equal((210m, 14), (Sheep.sheepCount, Flock.sheepCount));
		Open("BuildButton");
		Buy("BuildMenu", 1);
		Assert.Equal((78m, 6), (Sheep.sheepCount, Flock.sheepCount));
		// Two more 132 buys would go below zero, so both counts floor at 0.
		Buy("BuildMenu", 1, 2);
		Assert.Equal((0m, 0), (Sheep.sheepCount, Flock.sheepCount));
	}

	[Theory]
	[InlineData("", 64, 48, false)]
	[InlineData("", 123, 48, false)]
	[InlineData("", 125, 48, true)]
	[InlineData("", 570, 168, false)]
	[InlineData("", 100, 768, false)]
	[InlineData("AdsPanel", 320, 300, false)]
	[InlineData("ReviewPanel", 320, 300, false)]
	[InlineData("BuildButton", 320, 300, false)]
	[InlineData("HandButton", 320, 300, false)]
	[InlineData("SkillButton", 320, 300, false)]
	[InlineData("TrophyButton", 320, 300, false)]
	[InlineData("OptionButton", 320, 300, false)]
	public void Taps_SwallowedByOpenPanelsAndListedButtons(string open, int x, int y, bool breeds)
	{
		using Play p = open == "AdsPanel" ? new Play() : Started();
		if (open == "ReviewPanel") {
			Sheep.sheepCount = 132;
			Open("BuildButton");
			Buy("BuildMenu", 1);
			p.Run("press Canvas/CloseButton TapCloseButton");
		} else if (open.EndsWith("Button")) Open(open);
		int flock = Flock.sheepCount, n = breeds ? 1 : 0;
		p.Run("tap " + x + " " + y);
		// A swallowed tap neither adds to the tap count nor adds a sheep; only x = 125, y = 48
		// with nothing open breeds.
		Assert.Equal(((decimal)n, flock + n), (Sheep.GetTapNum(), Flock.sheepCount));
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void Start_OnASavedDaySkipsTheLoginWindow(int daysAgo, bool window)
	{
		using Play p = Started();
		p.Run("pause");
		// Day is stored as whole days since DateTime ticks began, so 0 means today.
		PlayerPrefs.SetInt("Day", (int)(DateTime.Now.Date.AddDays(-daysAgo).Ticks / TimeSpan.TicksPerDay));
		p.Start();
		Assert.Equal(window, GameObject.Find("AdsPanel") != null);
		Assert.Equal(!window, Commands.Resolve("Canvas/AdsSheep").GetComponent<Image>().enabled);
	}
}
