// The kingdom and the Rebirth scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class KingdomTests
{
	/// <summary>
	/// P is the base of the two-part purse: Gold counts _myGoldB in whole units of P and adds
	/// _myGold, so a purse of (0, P - 10) that earns 20 becomes (1, 10).
	/// </summary>
	const long P = 1_000_000_000_000_000L;
	/// <summary>
	/// Kinds and Ups line up by index. Ups[i] names the Bn_ button that raises Kinds[i], and
	/// Kinds[i] is both the PlayerPrefs key and the stem of its Label_…Lv and Label_…Gold labels.
	/// </summary>
	static readonly string[] Kinds = { "UnitCount", "UnitSpeed", "UnitDigGold", "UnitDigTime", "UnitCriRate", "SkillCooltime", "HomeLevel", "FeverCharge" };
	static readonly string[] Ups = { "UnitCountAdd", "UnitSpeedUp", "UnitDigGoldUp", "UnitDigTimeUp", "UnitCriRateUp", "SkillCooltimeDown", "HomeLevelUp", "FeverChargeUp" };
	/// <summary>
	/// A property rather than a cached field, so each use reads whatever instance
	/// SystemMgr._systemMgr holds at that moment.
	/// </summary>
	static SystemMgr Sys => SystemMgr._systemMgr;
	/// <summary>
	/// The sum fits a long only while _myGoldB stays below about 9,223; the tests stay far below
	/// that.
	/// </summary>
	static long Gold => Sys._myGoldB * P + Sys._myGold;
	static string T(string p) => Play.Text(p);
	/// <summary>
	/// Message groups slide in by local y, so Y tells which one is showing, for example 10 for
	/// GoldLessMessageGroup or 245 for LevelupMessageGroup.
	/// </summary>
	static float Y(string p) => Play.Find(p).transform.localPosition.y;
	/// <summary>
	/// An enabled BoxCollider is how these tests tell that a building, conquest slot or button is
	/// open.
	/// </summary>
	static bool On(string p) => Play.Find(p).GetComponent<BoxCollider>().enabled;
	/// <summary>
	/// Counts the unit objects in the scene; the Past100 test expects this to stop at 100 however
	/// many units are saved.
	/// </summary>
	static int Units() => Engine.Objects().Count(g => g.GetComponent<UnitMove>() != null);
	static int I(string k) => PlayerPrefs.GetInt(k);
	/// <summary>
	/// MyLevelLong, MyRuby and the conquest country counts are saved as strings, so they are read
	/// through S rather than I.
	/// </summary>
	static string S(string k) => PlayerPrefs.GetString(k);
	/// <summary>
	/// Play.Click steps one frame after each tap, so in a chain each screen has opened before the
	/// next button is looked up.
	/// </summary>
	static void Click(params string[] paths) { foreach (string p in paths) Play.Click(p); }

	// An install played to Main, its save changed, then Main again; the dungeon's slot 1 is shut,
	// as both parts pay into one purse and the kingdom's sums are read here.
	static void MainWith(Action save)
	{
		Play.ToMain();
		// This is written after ToMain has saved and before save(), so a callback can still
		// override it; the reload below makes the managers read the changed save.
		PlayerPrefs.SetInt("Map_0_SlotLv_1", 0);
		save();
		Engine.LoadScene("Main");
		Play.Wait(3);
	}

	// Steps until done(the purse's gain in the last frame); returns it.
	static long StepUntil(Func<long, bool> done, float seconds)
	{
		// _last starts at the purse as it is now, so the first frame's gain is measured from this
		// call.
		long _last = Gold, _gain = 0;
		// Each frame takes the gain since the previous frame and then moves _last on, so done sees
		// one frame's gain and not a running total.
		Play.Until(() => { _gain = Gold - _last; _last = Gold; return done(_gain); }, seconds);
		// This is the gain of the frame on which done first held; if time runs out, Play.Until
		// fails the test instead.
		return _gain;
	}

	[Fact]
	public void Units_SpawnDigComeHomeWithGoldAndFever()
	{
		MainWith(() => { PlayerPrefs.SetInt("FeverCharge", 100); PlayerPrefs.SetInt("HomeLevel", 10); }); // fever 50 a trip; tap gold 20
		GameObject _unit = Play.Find("Unit_0");
		Assert.Equal(("Hero", 1), (_unit.tag, Units()));
		long _gold = Gold;
		Play.Wait(5);
		// With HomeLevel 10, five seconds pay exactly 50, so no dig or fever payment may land in
		// this window.
		Assert.Equal(_gold + 5 * 10, Gold); // hero-count gold 1 * 20 / 2 a second
		Assert.NotEqual(Play.Find("Home").transform.position, _unit.transform.position);
		// FeverCharge 100 gives 50 charge a trip, so the label reads 50 after the first trip home.
		// That frame gains 2 from the dig, or 12 when the 10-a-second tick falls in the same
		// frame.
		Assert.Contains(StepUntil(_ => T("Label_FeverCount") == "50", 30), new long[] { 2, 12 }); // dig gold 2 (+ a tick)
		// The fever message group reaching y 435 marks the fever payout.
		Assert.Contains(StepUntil(_ => Y("FeverMessageGroup") == 435, 30), new long[] { 4, 14 }); // + fever gold 1 * 2
		// The count resets to 0 once the fever has paid.
		Assert.Equal(("0", "2 gold earned by fever"), (T("Label_FeverCount"), T("Label_FeverMessage")));
		Play.NoErrors();
	}

	[Fact]
	public void Units_Past100_EarnWithoutObjects()
	{
		MainWith(() => PlayerPrefs.SetInt("UnitCount", 600));
		// Unit_0 through Unit_99 are the hundred unit objects.
		Play.Until(() => GameObject.Find("Unit_99") != null, 60);
		Play.Wait(1);
		Assert.Equal(100, Units());
		// InRange's upper bound leaves room for ticks and digs in the same frame as the lump sum
		// for the units without objects.
		Assert.InRange(StepUntil(g => g >= 1000, 30), 1000, 1400); // 500 more: 500 * 2 at once
		Play.NoErrors();
	}

	[Fact]
	public void Upgrades_EachForGold_WithLevelCostAndMessage()
	{
		Play.ToMain();
		Play.Click("Bn_OpenKingdom");
		// Spending all of _myGold leaves too little for the first HomeLevelUp, which must show the
		// gold-less message and keep level 1.
		Sys.SpendGold(Sys._myGold);
		Play.Click("Bn_HomeLevelUp");
		Assert.Equal(10, Y("GoldLessMessageGroup"));
		Assert.Equal(("Level 1", 1), (T("Label_HomeLevelLv"), I("HomeLevel")));
		Play.Click("Bn_CheatAddGold");
		for (int i = 0; i < 8; i++)
		{
			long _gold = Gold;
			Play.Click("Bn_" + Ups[i]);
			// Each kind costs 3 at level 1, matching the first cost band in LevelupCost_Bands.
			Assert.InRange(_gold - Gold, 2, 3); // costs 3 (a tick may pay 1)
			// After one buy, every kind shows level 2 and a next cost of 20.
			Assert.Equal(("Level 2", "20", 2), (T("Label_" + Kinds[i] + "Lv"), T("Label_" + Kinds[i] + "Gold"), I(Kinds[i])));
			Assert.Equal(245, Y("LevelupMessageGroup"));
			Assert.Contains("level up Lv.2\n", T("Label_LevelupMessage"));
		}
		// After the loop the label holds only the eighth upgrade's message, FeverChargeUp's, so
		// each level-up replaces the text rather than adding to it.
		Assert.Equal("Fever charge level up Lv.2\nFever charge : 1", T("Label_LevelupMessage"));
		// Units() reads 2 because UnitCountAdd at level 2 has spawned a second unit object.
		Assert.Equal(("9", 2), (S("MyLevelLong"), Units()));
		Assert.Equal(("4", "2"), (T("Label_UnitDigGoldInGame"), T("Label_TapGoldInGame")));
		// A CooltimeButton speed of 0.02 at SkillCooltime level 2, compared to 4 decimal places.
		Assert.Equal(0.02f, Play.Find("Bn_Skill").GetComponent<CooltimeButton>()._speed, 4);
		Play.NoErrors();
	}

	[Fact]
	public void KingdomShop_RubyPacksGoldAndBuffsUpToMax()
	{
		Play.ToMain();
		Click("Bn_OpenShop", "Bn_KingdomBuffEarnGoldUp"); // 1 ruby of 50
		Assert.Equal(10, Y("GoldLessMessageGroup"));
		Play.Click("Bn_KingdomBuyRubyA");
		// Without PayNextPurchase the store refuses, the failure is logged, and the single
		// starting ruby stays.
		Assert.True(Play.Logged("purchase of ruby_100 not paid") && Sys._myRuby == 1);
		// PayNextPurchase pays only the next purchase, so it is called again before each pack.
		foreach (string _pack in new[] { "B", "B", "A" }) { Store.PayNextPurchase(); Play.Click("Bn_KingdomBuyRuby" + _pack); }
		// The last pack bought is A, so the message shows its 100 rubies.
		Assert.Equal("100 Ruby", T("Label_AssetAddMessage"));
		Play.Click("Bn_KingdomFreeRuby");
		Assert.Equal(3102, Sys._myRuby);
		long _gold = Gold;
		Click("Bn_KingdomBuyGoldA", "Bn_KingdomBuyGoldB");
		// Gold packs A and B together add 10,500,000; the extra 1 allows for a tick.
		Assert.InRange(Gold - _gold, 10_500_000, 10_500_001);
		for (int i = 0; i < 6; i++) Click("Bn_KingdomBuffEarnGoldUp", "Bn_KingdomBuffLvupGoldDown"); // 5 each, then MAX
		Assert.Equal((6, 6), (I("BuffEarnGoldUp"), I("BuffLvupGoldDown")));
		Assert.Equal(("MAX", "MAX"), (T("Label_BuyBuffEarnGoldUpGold"), T("Label_BuyBuffLvupGoldDownGold")));
		Assert.Equal(("6", "12", "1"), (T("Label_TapGoldInGame"), T("Label_UnitDigGoldInGame"), T("Label_UnitCountGold"))); // 3 * 0.4
		Assert.Equal("357", S("MyRuby")); // 3102 - 25 - 1850 - 870
		Play.NoErrors();
	}

	[Fact]
	public void OnePurse_DungeonShopGoldPaysAKingdomUpgrade_TheRestStaysAfterMainLoads()
	{
		MainWith(() => { PlayerPrefs.SetString("MyRuby", "20"); PlayerPrefs.SetInt("SkillCooltime", 20); }); // costs 344,000
		long _gold = Gold;
		// The dungeon shop's gold pack B is bought with rubies, then that gold pays a kingdom
		// upgrade, proving both screens draw on the same purse.
		Click("Bn_OpenShop", "Bn_BuyGoldB", "Bn_OpenKingdom", "Bn_SkillCooltimeDown");
		// The pack takes all 20 rubies, and SkillCooltime goes from 20 to 21.
		Assert.Equal((21, "0"), (I("SkillCooltime"), T("Label_MyRuby")));
		long _left = Gold;
		Assert.InRange(_left - _gold, 10_000_000 - 344_000, 10_000_000 - 344_000 + 3); // a tick may pay 1
		// The expected text uses the same "###,###" grouping as the gold label.
		Assert.Equal(_left.ToString("###,###"), T("Label_MyGold"));
		Play.Wait(1.1f); // the kingdom's second tick saves the purse
		Engine.LoadScene("Main");
		// One frame after the reload, the purse must hold what was saved, with at most a tick's
		// worth more.
		Engine.Step();
		Assert.InRange(Gold, _left, _left + 3);
		Play.NoErrors();
	}

	[Fact]
	public void Skill_ChargesAbout67s_ThenRuns100TapGoldTicksOver20s()
	{
		MainWith(() => PlayerPrefs.SetInt("HomeLevel", 50)); // tap gold 100, hero-count 50 a second
		Play.Click("Bn_OpenKingdom");
		// The label shows whole seconds left before the skill can run; after MainWith's start-up
		// it is between 62 and 65.
		int _left = int.Parse(T("Label_SkillTime"));
		Assert.InRange(_left, 62, 65);
		Play.Wait(_left - 1.5f);
		// With 1.5 s still to charge, a tap on the skill button must not be accepted.
		Assert.False(UICamera.Tap(Play.Find("Bn_Skill")));
		// The skill is ready when its collider is on and the label is blank.
		Play.Until(() => On("Bn_Skill") && T("Label_SkillTime") == "", 2);
		long _gold = Gold;
		Play.Click("Bn_Skill");
		// Once running, the label counts down from 20.0.
		Assert.Equal("20.0", T("Label_SkillTime"));
		Play.Wait(20.4f);
		// HomeLevel 50 gives 100 ticks of tap gold 100, plus 20 or 21 seconds of hero-count gold
		// at 50; the extra 10 is slack for smaller payments.
		Assert.InRange(Gold - _gold, 100 * 100 + 20 * 50, 100 * 100 + 21 * 50 + 10);
		// After running, the skill goes back to charging: the label shows 67 and the button is
		// off.
		Assert.Equal(("67", false), (T("Label_SkillTime"), On("Bn_Skill")));
		Play.NoErrors();
	}

	[Fact]
	public void Buildings_LevelUpForGold_PayEachSecond_Level10UnlocksNext()
	{
		Play.ToMain();
		// At start only Building0 is open.
		for (int i = 0; i < 7; i++) Assert.Equal(i == 0, On("Building" + i));
		Click("Bn_CheatAddGold", "Bn_OpenKingdom");
		long _gold = Gold;
		Play.Click("Building0");
		// Building0's first level costs 50,000; up to 200 of income may land in the same frame.
		Assert.InRange(_gold - Gold, 50_000 - 200, 50_000);
		Assert.Equal(1, I("BuildingLv0"));
		Assert.Equal(("Lv.1 Farm", "100 gold / sec", "100,000"), (T("Building0/Label_BuildingName"), T("Building0/Label_BuildingInfo"), T("Building0/Label_LvupGold")));
		// Eight more clicks take Building0 to level 9, which must not yet open Building1.
		for (int i = 0; i < 8; i++) Play.Click("Building0");
		Assert.False(On("Building1"));
		// The tenth level of Building0 unlocks Building1 only, not Building2.
		Play.Click("Building0");
		Assert.True(On("Building1") && !On("Building2"));
		Play.Click("Building1");
		_gold = Gold;
		Play.Wait(2);
		Assert.InRange(Gold - _gold, 2 * 1200, 2 * 1200 + 10); // (10+0 + 1+1) * 100 a second
		Play.NoErrors();
	}

	[Fact]
	public void Conquest_BuyLockedForRubies_LevelUpForGold_CountriesGrow()
	{
		Play.ToMain();
		// -1 marks a conquest slot that has not been bought.
		Assert.Equal((-1, "Locked (30 rubies)"), (I("ConquestLv2"), T("Conquest2/Label_ConquestInfo")));
		Click("Bn_CheatAddRuby", "Bn_CheatAddGold", "Bn_OpenKingdom", "Conquest2");
		Assert.True(Play.Logged("Conquest SLot Bought!!"));
		// The cheat leaves 31 rubies, as Cheats_GoldRubyLevels shows, so the 30-ruby slot leaves
		// 1.
		Assert.Equal((0, 1L), (I("ConquestLv2"), Sys._myRuby));
		// The bought slot starts at level 0, and its ruby icon is gone.
		Assert.Equal((false, "Level up to start conquering"), (GameObject.Find("Conquest2/RubyIcon") != null, T("Conquest2/Label_ConquestInfo")));
		Play.Click("Conquest0");
		// Levelling Conquest0 takes the cheat's upper purse part back to 0, and the slot then
		// conquers 1 country a minute.
		Assert.Equal((1, 0L, "6", "1 countries/min"), (I("ConquestLv0"), Sys._myGoldB, S("MyLevelLong"), T("Conquest0/Label_ConquestInfo")));
		Play.Wait(60.1f);
		// After one minute the saved count, the slot label and the map icon all read 1.
		Assert.Equal(("1", "1", "1"), (S("ConquestContryCount0"), T("Conquest0/Label_ContryCount"), T("ConquestIcon_0/Label_ConquestCount")));
		// Saving a last play time 10 minutes ago and then refocusing the app makes the game credit
		// the time away.
		PlayerPrefs.SetString("LastPlayTime", DateTime.Now.AddMinutes(-10).ToString());
		Engine.Broadcast("OnApplicationFocus", true); // back after 10 minutes
		Play.Wait(1.1f);
		// Conquest0 gains 10 countries for 10 minutes, to 11. Conquest2, bought but at level 0,
		// gains none.
		Assert.Equal(("11", "0"), (S("ConquestContryCount0"), S("ConquestContryCount2")));
		Play.NoErrors();
	}

	[Fact]
	public void Rebirth_AtRequiredLevel_OpensRebirthThenMainOneLevelHigher()
	{
		Play.ToMain();
		Assert.Equal("Rebirth : 0\nBonus none", T("Label_RebirthInfo"));
		// The default level required to rebirth is 500, and the button starts off.
		Assert.Equal(("500", false), (T("Label_CanRebirthLv"), On("Bn_Rebirth")));
		Play.Click("Bn_CheatMaxUserLevel");
		// The reload makes the managers read the cheat's saved level, which opens Bn_Rebirth.
		Engine.LoadScene("Main");
		Play.Wait(1);
		Click("Bn_OpenKingdom", "Bn_Rebirth");
		// RebirthLv is already raised when the Rebirth scene starts.
		Assert.Equal(("Rebirth", 2), (Engine.sceneName, I("RebirthLv")));
		// The Rebirth scene returns to Main by itself within 3 s.
		Play.Until(() => Engine.sceneName == "Main", 3);
		Play.Wait(1);
		// After one rebirth, the required level rises to 800.
		Assert.Equal("800", T("Label_CanRebirthLv"));
		Assert.Equal((false, true), (On("Bn_Rebirth"), GameObject.Find("PrestigeIcon_0") != null));
		Assert.Equal("Rebirth: 2\nBonus : Earn gold x3 + Level-up cost down 3.0%", T("Label_NextRebirthInfo"));
		Play.NoErrors();
	}

	[Fact]
	public void Cheats_GoldRubyLevels_AndMainStartsAfterMaxLevel()
	{
		Play.ToMain();
		Click("Bn_OpenOption", "Bn_CheatAddGold", "Bn_CheatAddRuby", "Bn_CheatMaxUserLevel");
		// The cheats give _myGoldB 1, 31 rubies and a kingdom level of 3000.
		Assert.Equal((1L, "31", "3000"), (Sys._myGoldB, T("Label_MyRuby"), S("MyLevelLong")));
		Play.Click("Bn_CheatMaxLevel");
		Assert.Equal(("699", "699", 99998, 6), (S("MyLevel"), S("MyLevelLong"), I("UnitCriRate"), I("BuffLvupGoldDown")));
		// Bn_CheatMaxLevel writes saved values, so they show only after the reload below.
		Assert.Equal((99999998, 99999998), (I("KingdomLv6"), I("BuildingLv6")));
		Engine.LoadScene("Main");
		Play.Wait(3);
		Assert.Equal(("Level 99998", "Lv.99999998 Royal Castle"), (T("Label_UnitCriRateLv"), T("Building6/Label_BuildingName")));
		Play.NoErrors();
	}

	[Fact]
	public void ScreenHelpers_TapZoneMouseDown_FxAutoDestroy_CloudMoveLoop()
	{
		MainWith(() => { }); // slot 1 shut: its pay would land in the taps' sum
		long _gold = Gold;
		for (int i = 0; i < 5; i++) Play.Click("TapZone_Kingdom"); // MouseDown_SendMessage, tap gold 1
		// Five taps of tap gold 1 give 5, or 6 with a tick.
		Assert.InRange(Gold - _gold, 5, 6);
		Func<int> _fx = () => Engine.Objects().Count(g => g.name == "FxTapGold(Clone)");
		// Each tap spawns one gold effect.
		Assert.Equal(5, _fx());
		Play.Wait(1.1f); // AutoDestroy after 1 s
		Assert.Equal(0, _fx());
		Transform _cloud = Play.Find("Cloud").transform; // MoveLoop -8..8 at 1 a second
		Assert.InRange(_cloud.localPosition.x, -4, -3);
		// The cloud is given up to 16 s to reach its right end at 8.
		Play.Until(() => _cloud.localPosition.x >= 8, 16);
		Play.Wait(2); // pause, back
		Assert.InRange(_cloud.localPosition.x, 6.8f, 7.2f);
		Play.NoErrors();
	}

	[Fact]
	public void KMBMaker_UnitBands()
	{
		// Each band is 1000 times the last. 5e26 stays in the Y band as 500.00Y, since Y is the
		// last suffix.
		double[] _n = { 999, 1000, 1_500_000, 2_250_000_000, 1e12, 1e15, 3e18, 1e21, 1e24, 5e26 };
		string[] _s = { "999.00", "1.00K", "1.50M", "2.25B", "1.00T", "1.00P", "3.00E", "1.00Z", "1.00Y", "500.00Y" };
		Assert.Equal(_s, _n.Select(SystemMgr.KMBMaker));
	}

	[Fact]
	public void Gold_TwoParts_BuffCarryBorrowAndCanGoldSpendEdges()
	{
		MainWith(() => PlayerPrefs.SetInt("BuffEarnGoldUp", 2)); // earnings x2
		SystemMgr s = Sys;
		// Is checks both purse parts in one assert.
		void Is(long b, long a) => Assert.Equal((b, a), (s._myGoldB, s._myGold));
		s._myGoldB = 0; s._myGold = P - 10;
		s.SubmitEventGold(10); // +20 carries
		Is(1, 10);
		// The label shows the full value with grouping, while the save keeps the two parts under
		// MyGold and MyGoldB.
		Assert.Equal(("1,000,000,000,000,010", "10", "1"), (T("Label_MyGold"), S("MyGold"), S("MyGoldB")));
		s.SpendGold(20); // borrows
		Is(0, P - 10);
		// With earnings doubled, 3P/2 adds 3P: three whole units to _myGoldB, and _myGold is
		// unchanged.
		s.SubmitEventGold(3 * P / 2);
		Is(3, P - 10);
		// (3, P - 10) is 4P - 10; taking away 3P - 5 leaves P - 5, so the spend borrows across the
		// split.
		s.SpendGold(3 * P - 5);
		Is(0, P - 5);
		s._myGold = 100;
		Assert.Equal((true, false), (s.CanGoldSpend(100), s.CanGoldSpend(101)));
		s._myGoldB = 1; s._myGold = 0;
		// One whole unit with nothing below it covers exactly P.
		Assert.Equal((true, false), (s.CanGoldSpend(P), s.CanGoldSpend(P + 1)));
		s._myGoldB = 2; s._myGold = P / 2;
		Assert.Equal((true, false), (s.CanGoldSpend(2 * P + P / 2), s.CanGoldSpend(2 * P + P / 2 + 1)));
		s._myGoldB = 3;
		// The check is made against the whole sum: a larger _myGoldB covers the same amount that
		// failed with 2.
		Assert.True(s.CanGoldSpend(2 * P + P / 2 + 1));
	}

	[Fact]
	public void LevelupCost_Bands_AndDiscount_OnCostLabels()
	{
		int[] _lv = { 1, 2, 3, 14, 15, 20 };
		// The first six kinds get levels 1, 2, 3, 14, 15 and 20, so each cost label falls in a
		// different band.
		MainWith(() => { for (int i = 0; i < 6; i++) PlayerPrefs.SetInt(Kinds[i], _lv[i]); });
		Func<string[]> _labels = () => Kinds.Take(6).Select(k => T("Label_" + k + "Gold")).ToArray();
		Assert.Equal(new[] { "3", "20", "40", "81,920", "145,125", "344,000" }, _labels());
		// Buying the level-up discount buff uses the cheat's rubies.
		Click("Bn_CheatAddRuby", "Bn_KingdomBuffLvupGoldDown"); // level 2: 20% off
		Assert.Equal(new[] { "2", "16", "32", "65,536", "116,100", "275,200" }, _labels());
		Play.Click("Bn_CheatAddGold");
		long _gold = Gold;
		// UnitDigTime goes from level 14 to 15 at the discounted 65,536.
		Play.Click("Bn_UnitDigTimeUp");
		Assert.InRange(_gold - Gold, 65_535, 65_536); // a tick may pay 1
		Assert.Equal("116,100", T("Label_UnitDigTimeGold")); // level 15: 15^3 * 43 * 0.8
	}

	[Fact]
	public void Conquest_TooFewRubiesOrGold_StaysAsItIs()
	{
		Play.ToMain();
		Click("Bn_OpenKingdom", "Conquest3"); // 1 ruby of 30
		Assert.Equal(10, Y("GoldLessMessageGroup"));
		// Without enough rubies nothing changes: the slot stays -1, the ruby count stays 1 and the
		// ruby icon remains.
		Assert.Equal((true, -1, 1L, true), (Play.Logged("Not enought Ruby!!"), I("ConquestLv3"), Sys._myRuby, GameObject.Find("Conquest3/RubyIcon") != null));
		Play.Click("Conquest1"); // owned, no 10^15 gold
		Assert.Equal((true, 0), (Play.Logged("Not enought Gold!!"), I("ConquestLv1")));
	}

	[Fact]
	public void Rebirth_BelowLevelStaysOff_ResetKeepsUnboughtConquestsAndRebirthLv()
	{
		MainWith(() =>
		{
			// 499 is one below the 500 needed to rebirth.
			PlayerPrefs.SetString("MyLevelLong", "499");
			PlayerPrefs.SetString("ConquestContryCount2", "7");
			// These saved levels are set to 12 so the reset can be seen.
			foreach (string k in new[] { "ConquestLv2", "BuildingLv0", "KingdomLv0", "HomeLevel" }) PlayerPrefs.SetInt(k, 12);
		});
		Assert.False(On("Bn_Rebirth"));
		// RebirthGo sent directly below the required level leaves the game in Main with RebirthLv
		// 1.
		RebirthMgr._rebirthMgr.SendMessage("RebirthGo");
		Play.Wait(0.1f);
		Assert.Equal(("Main", 1), (Engine.sceneName, I("RebirthLv")));
		Sys.MyLevelUp(1); // 500
		Play.Click("Bn_Rebirth");
		Play.Wait(0.1f);
		// Rebirth resets both player levels and HomeLevel to 1 and raises RebirthLv to 2.
		Assert.Equal(("Rebirth", "1", "1", 1, 2), (Engine.sceneName, S("MyLevel"), S("MyLevelLong"), I("HomeLevel"), I("RebirthLv")));
		for (int i = 0; i < 7; i++) Assert.Equal((0, 0), (I("KingdomLv" + i), I("BuildingLv" + i)));
		// Owned slots 0 to 2 reset to level 0 with no countries. Slots 3 and 4, never bought, stay
		// at -1.
		int[] _conquest = { 0, 0, 0, -1, -1 };
		for (int i = 0; i < 5; i++) Assert.Equal((_conquest[i], "0"), (I("ConquestLv" + i), S("ConquestContryCount" + i)));
		Play.Until(() => Engine.sceneName == "Main", 3);
		Play.Wait(1);
		Play.NoErrors();
	}
}
