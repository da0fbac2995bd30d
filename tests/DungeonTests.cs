// Main scene, dungeons, then the GameMgr gold and price rules they rest on.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class DungeonTests
{
	const long P = 1000000000000000; // 10^15: the lower gold part carries into MyGoldB

	static GameMgr G => GameMgr._gameMgr;
	/// <summary>
	/// Expected texts come from the loaded language table rather than fixed strings, so the asserts
	/// hold whatever language was loaded.
	/// </summary>
	static string T(int n) => LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + n];
	/// <summary>
	/// GameObject.Find returns only active objects, so this is false both for a hidden object and
	/// for one that is not there.
	/// </summary>
	static bool Active(string path) => GameObject.Find(path) != null;
	/// <summary>
	/// Panels are shown and hidden by sliding, so the tests tell the states apart by local
	/// position: 577 means the gold-lack message is up and 1300 means it is gone.
	/// </summary>
	static Vector3 At(string path) => Find(path).transform.localPosition;
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	static string Str(string key) => PlayerPrefs.GetString(key);
	/// <summary>
	/// Ints are saved as int keys and everything else as strings, and the type matters because
	/// GetInt of a string key gives the default. Gold values such as MyGold are read with Str, so
	/// they must be passed as text.
	/// </summary>
	static void Set(string key, object v) { if (v is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, v.ToString()); }
	static void Focus(bool on) => Engine.Broadcast("OnApplicationFocus", on);
	static int Items() => Enumerable.Range(0, 10).Sum(i => Pref("Item_" + i));
	static bool ChestOn() => Find("Icon_RandomIconCall").GetComponent<BoxCollider>().enabled;
	/// <summary>
	/// DateTime.ToString writes the current culture's format and drops fractions of a second;
	/// SavedAgo parses the value back with the same culture.
	/// </summary>
	static void Away(double min) => Set("LastPlayTime", DateTime.Now.AddMinutes(-min).ToString());
	static string Earn(string slot) => Find(slot).GetComponent<SlotState>()._labelEarnGold.GetComponent<UILabel>().text;
	// Both parts pay into one purse: this stops the kingdom's pay (its second tick, units coming home) so a dungeon sum is exact.
	static void KingdomStill() { Find("SystemMgr").SetActive(false); foreach (GameObject u in GameObject.FindGameObjectsWithTag("Hero")) u.SetActive(false); }
	/// <summary>
	/// Seconds since the game last wrote LastPlayTime, so a small value shows it saved just now.
	/// </summary>
	static double SavedAgo() => (DateTime.Now - Convert.ToDateTime(Str("LastPlayTime"))).TotalSeconds;

	// A fresh install played to Main; setup runs at Login, before Main loads.
	static void Start(Action setup = null)
	{
		Fresh();
		Engine.LoadScene("Install");
		Until(() => Engine.sceneName == "Login", 10);
		Wait(0.1f);
		// Keys written here are in place when Main reads them, and this includes Data's edits of
		// StateData. Data swaps whatever stands between <tag> and the next <, so
		// Data("HelpMaxCount", "2") leaves <HelpMaxCount>2<, and a tag that is absent changes
		// nothing.
		setup?.Invoke();
		// The seed is set after setup and just before Main loads, so each run draws the same
		// random numbers from Main's start onward.
		UnityEngine.Random.InitState(7);
		Click("Bn_Start");
		Until(() => Engine.sceneName == "Main", 10);
		Wait(3);
	}

	// One value of the balance data, read when Main loads.
	static void Data(string tag, string v) => Set("StateData", Regex.Replace(Str("StateData"), "<" + tag + ">[^<]*<", "<" + tag + ">" + v + "<"));

	static void Reload(long gold)
	{
		// Gold is saved in two string parts; each call here passes far less than P and clears the
		// upper part.
		Set("MyGold", gold.ToString());
		Set("MyGoldB", "0");
		Engine.LoadScene("Main");
		Wait(3);
	}

	[Fact]
	public void DungeonSlots_PopupOpenLevelUpHoldUnlockAndPay()
	{
		Start();
		Click("Slot_1");
		Click("Slot_1/GroupSlotLvUp/Bn_SlotLvUp"); // costs 23, a few gold owned
		Assert.Equal((1, 577f), (Pref("Map_0_SlotLv_1"), At("GoldLessMessageGroup").y));
		// The message slides away again about a second later.
		Wait(1.1f);
		Assert.Equal(1300, At("GoldLessMessageGroup").y);

		// This gives enough gold for every purchase below. It is set through a reload, so it is in
		// the prefs when Main loads.
		Reload(100000);
		Click("Slot_1");
		long gold = G._myGold;
		Click("Slot_1/GroupSlotLvUp/Bn_SlotLvUp");
		Assert.Equal(gold - 23, G._myGold);
		Assert.Equal(G._myGold.ToString("###,###"), Text("Label_MyGold"));
		Assert.Equal("Lv.2", Text("Slot_1/Label_Lv"));
		Hold("Slot_1/GroupSlotLvUp/Bn_SlotLvUp", 1.6f); // at once, after 1.1 s, then every 0.4 s
		// Presses at 0, 1.1 and 1.5 s give three level-ups, taking the slot from 2 to 5.
		Wait(1);
		Assert.Equal((5, 0), (Pref("Map_0_SlotLv_1"), Pref("Map_0_SlotLv_2"))); // level 5 unlocks slot 2
		GameObject lvUp = Find("Slot_1/GroupSlotLvUp/Bn_SlotLvUp");
		// The tap adds one level, to 6. The hold right after must run a single repeat loop of
		// three more levels to reach the 9 below.
		UICamera.Press(lvUp, true);
		UICamera.Press(lvUp, false);
		Hold("Slot_1/GroupSlotLvUp/Bn_SlotLvUp", 1.6f); // pressed again at once: one loop, as above
		Wait(1);
		Assert.Equal(9, Pref("Map_0_SlotLv_1"));
		Assert.Equal("80", Text("Slot_2/Label_LvUpGold"));
		Click("Slot_2");
		Assert.False(Active("Slot_1/GroupSlotLvUp"));
		Click("Slot_2/GroupSlotOpen/Bn_SlotOpen");
		Assert.Equal(1, Pref("Map_0_SlotLv_2"));
		gold = G._myGold;
		Wait(3.1f);
		// The check is a minimum, not exact, because the kingdom still pays into the same purse in
		// this test.
		Assert.True(G._myGold >= gold + 10 + 2);
		Assert.Equal("2", Text("Slot_2/FxGoldLabel(Clone)/Label_EarnGold")); // each payment pops up with its amount
		Assert.False(Active("Slot_2/Label_EarnGold") || Active("Slot_3/Label_EarnGold"));
		NoErrors();
	}

	[Fact]
	public void TapGold_PaysLevelsUpAndTapBoxSlides()
	{
		Start();
		KingdomStill();
		long gold = G._myGold;
		Click("Bn_TapGold");
		Assert.Equal(gold + 5, G._myGold);
		Assert.Equal("5", Text("Panel_Dungeon/FxTapGold(Clone)/Label_FxTapGold"));
		Click("Bn_ShowTapBox");
		Assert.Equal(0, At("TapBoxGroup").y);
		gold = G._myGold;
		Click("Bn_TapLvUp");
		// A tap level-up costs level³ × 2, and a tap pays level × 5. Level 1 to 2 costs 2, the
		// next level-up costs 2³ × 2 = 16, and a tap then pays 10.
		Assert.Equal((gold - 2, 2), (G._myGold, Pref("TapLv")));
		Assert.Equal("Tap_Lv.2|10 Gold/tap|16", Text("Label_TapLv") + "|" + Text("Label_TapInfo") + "|" + Text("Label_TapLvUpGold"));
		gold = G._myGold;
		Click("Bn_TapGold");
		Assert.Equal(gold + 10, G._myGold);
		Click("Bn_ShowTapBox");
		Assert.Equal(-1000, At("TapBoxGroup").y);
		NoErrors();
		Set("TapLv", 1300);
		Reload(0);
		Assert.Equal("4,394,000,000", Text("Label_TapLvUpGold")); // 1300^3 x 2, past int
	}

	[Fact]
	public void Maps_ClickUnlockChangeAndOtherMapsPay()
	{
		Start();
		// Map names start at TRANS_15 and follow the map number: T(15) for map 0 here, and T(16)
		// once map 1 is chosen.
		Assert.Equal(T(15), Text("Label_DungeonName"));
		Assert.Equal("600", Text("MapState_1/LockGroup/Label_MapOpenGold"));
		Click("MapState_1");
		Assert.False(Active("MapState_1/Bn_MapChange"));
		Click("MapState_1/Bn_MapUnlock");
		// With too little gold, the map stays locked at 0 and the gold-lack message shows.
		Assert.Equal((0, 577f), (Pref("MapLv_1"), At("GoldLessMessageGroup").y));

		Reload(1000);
		Click("MapState_1");
		long gold = G._myGold;
		Click("MapState_1/Bn_MapUnlock");
		Assert.Equal((gold - 600, 1), (G._myGold, Pref("MapLv_1")));
		Assert.Equal(T(149) + " 0/99", Text("MapState_1/Label_MapInfo"));
		Click("MapState_0"); // the selected map: no button
		Assert.False(Active("MapState_0/Bn_MapChange") || Active("MapState_1/Bn_MapChange"));
		Click("MapState_1");
		Assert.False(Active("MapState_1/Bn_MapUnlock"));
		Click("MapState_1/Bn_MapChange");
		Assert.Equal(1, Pref("SeleteMap"));
		Until(() => Text("Label_DungeonName") == T(16), 2);
		KingdomStill();
		gold = G._myGold;
		Wait(3.6f); // map 0 (slot 1 at level 1) pays 2 gold every 3-3.5 s
		Assert.Equal(gold + 2, G._myGold);
		Assert.True(Active("MapState_0/FxMapGetGold(Clone)"));
		NoErrors();
	}

	[Fact]
	public void OfflineEarnings_AtStartOnReturnAndSaved()
	{
		Start();
		Away(10);
		Set("ConquestLv0", 1);
		Set("MyGold", "1000");
		Engine.LoadScene("Main");
		// One frame is enough, because the offline pay is already in at Main's first frame.
		Engine.Step();
		Assert.Equal(1000 + 10 * 2 * 5 + 10, G._myGold); // minutes x 2 gold (map 0) x 5, and the kingdom's minutes x 1
		// At 230 the offline-gold label is shown; 1700, as in the under-three-minutes test, is
		// hidden.
		Assert.Equal(230, At("Label_DelayTimeGold").y);
		Wait(1.1f);
		Assert.Equal(("10", "10"), (Str("ConquestContryCount0"), Text("Conquest0/Label_ContryCount"))); // level 1 x 10

		Away(30);
		Focus(false);
		Assert.True(SavedAgo() < 5);
		// Losing focus saved the time, so this backdating sets the gap paid on return: 20 min × 2
		// × 5 = 200 for map 0, plus 20 for the kingdom.
		Away(20);
		long gold = G._myGold;
		Focus(true);
		Assert.Equal(gold + 200 + 20, G._myGold);
		Wait(0.5f);
		Assert.Equal("10", Str("ConquestContryCount0"));
		Wait(0.6f); // after 1 s
		// This is 10 from the start plus 20 for the 20 minutes at level 1.
		Assert.Equal("30", Str("ConquestContryCount0"));
		// The time is backdated again, so only the game's own periodic save can bring the gap
		// under 20 s.
		Away(30);
		Wait(63); // saved every minute
		Assert.True(SavedAgo() < 20);
		NoErrors();
	}

	[Fact]
	public void RandomChest_CountdownRollAndItem()
	{
		// With RandomItemValue 1 the chest gives an item; the chest gold test sets 1000000 and
		// gets gold instead.
		Start(() => { Data("RandomItemDelayTimeValue", "10"); Data("RandomItemValue", "1"); });
		Wait(6); // counts down from when the slots are laid out (~2 s)
		Assert.False(ChestOn());
		// This is about 12.5 s after Main loads and 10.5 s after the layout, which is past the 10
		// s delay.
		Wait(3.5f);
		Click("Icon_RandomIconCall");
		Wait(0.5f);
		Assert.Equal(0, At("RandomItemCallGroup").x);
		UISprite roll = Find("Icon_ItemImg_random").GetComponent<UISprite>();
		string shown = roll.spriteName;
		Wait(0.1f);
		Assert.NotEqual(shown, roll.spriteName);
		Click("Bn_StopRandomItemRoll");
		Wait(0.3f);
		Assert.Equal(1, Items());
		int id = Enumerable.Range(0, 10).First(i => Pref("Item_" + i) == 1);
		Assert.Equal(T(105 + id), Text("Label_ItemName_random"));
		Assert.Equal("[" + T(105 + id) + "] " + T(100), Text("Label_AssetAddMessage"));
		Wait(1);
		Assert.False(ChestOn());
		Wait(1.5f);
		Assert.Equal((-1500f, ""), (At("RandomItemCallGroup").x, Text("Label_ItemName_random")));
		Assert.True(Active("Bn_StopRandomItemRoll"));
		NoErrors();
	}

	[Fact]
	public void Items_ToggleCheatMakeEquip()
	{
		Start(() => Set("Map_0_SlotLv_1", 41));
		Click("Bn_OpenEquip");
		Assert.Equal((T(105), "0"), (Text("ItemSlot_0/Label_ItemName"), Text("ItemSlot_0/Label_ItemCount")));
		Click("Bn_ShowItemGroup");
		Assert.Equal(250, At("ItemGroup").y);
		Click("Bn_ShowItemGroup");
		Assert.Equal(1500, At("ItemGroup").y);
		Assert.Equal(T(45), Text("Label_EquipItemInfo"));
		// 82 is 41 × 2, since a slot pays level × 2 (level 1 pays 2).
		Assert.Equal("82", Earn("Slot_1"));
		Click("Bn_CheatBuyItem_0");
		Click("Bn_CheatBuyItem_0");
		Assert.Equal((2, "2/2"), (Pref("Item_0"), Text("RareItemSlot_0/Label_QuestItemInfo")));
		Click("RareItemSlot_0/Bn_MakeItem");
		Assert.Equal((1, 0, "0"), (Pref("RareItemGet_0"), Pref("Item_0"), Text("ItemSlot_0/Label_ItemCount")));
		Assert.Equal("\n" + T(0) + "5%", Text("Label_EquipItemInfo"));
		Assert.Equal("★" + T(0) + "5%\n", Text("Label_BuffInfo"));
		// The made item's 5% gives 82 × 1.05 = 86.1, which is shown as 86.
		Assert.Equal("86", Earn("Slot_1"));
		Click("RareItemSlot_0/Bn_EquipItem");
		// The default -1 tells an unset key apart from item 0.
		Assert.Equal(0, PlayerPrefs.GetInt("EquipRareItem", -1));
		NoErrors();
	}

	[Fact]
	public void HeroHelp_CallsUpToMaxAndItemReward()
	{
		Start(() =>
		{
			Data("HelpCallRate", "1"); Data("HelpMaxCount", "2"); Data("HelpRewardItemValue", "1");
			for (int i = 1; i <= 4; i++) Set("Map_0_SlotLv_" + i, 1);
		});
		Wait(7);
		int[] calls = Enumerable.Range(1, 4).Where(i => Active("Slot_" + i + "/GroupHeroHelp")).ToArray();
		// Four slots can call, but HelpMaxCount caps the open calls at 2.
		Assert.Equal(2, calls.Length);
		Click("Slot_" + calls[0] + "/GroupHeroHelp");
		Assert.False(Active("Slot_" + calls[0] + "/GroupHeroHelp"));
		Assert.True(Active("Slot_" + calls[0] + "/GroupThanksHero"));
		Assert.Equal(1, Items());
		NoErrors();
	}

	[Fact]
	public void Gold_TwoPartCarryBorrowLabelAndCanSpend()
	{
		Start();
		// This spends the whole lower part, and the 0 label shows nothing is left in the upper
		// part either.
		G.SpendGold(G._myGold);
		Assert.Equal("0", Text("Label_MyGold"));
		Assert.False(G.CanGoldSpend(1));
		G.SubmitEventGold(P);
		Assert.Equal("1,000,000,000,000,000", Text("Label_MyGold"));
		G.SubmitEventGold(1); // carries
		// P + 1 in the lower part is more than P, so one unit of P moves up into MyGoldB and 1
		// stays.
		Assert.Equal(("1", "1"), (Str("MyGold"), Str("MyGoldB")));
		G.SubmitEventGold(2 * P + 9 * P / 10); // whole units go up
		G.SubmitEventGold(P + P / 5); // and the remainder carries once more
		// From 1 unit and 1: adding 2.9P gives 3 units and 0.9P + 1. Adding 1.2P then makes 2.1P +
		// 1, so two more units go up, leaving 5 units and 0.1P + 1.
		Assert.Equal((P / 10 + 1, 5L), (G._myGold, G._myGoldB));
		Assert.Equal("5,100,000,000,000,001", Text("Label_MyGold"));
		// The total is 5.1P + 1, so spending exactly that is allowed and one gold more is not.
		Assert.True(G.CanGoldSpend(P) && G.CanGoldSpend(4 * P + P / 2) && G.CanGoldSpend(5 * P + P / 10 + 1));
		Assert.False(G.CanGoldSpend(5 * P + P / 10 + 2) || G.CanGoldSpend(6 * P));
		G.SpendGold(2 * P + P / 5); // takes whole units, then borrows
		// 5.1P + 1 − 2.2P = 2.9P + 1, which is 2 units and 0.9P + 1.
		Assert.Equal((9 * P / 10 + 1, 2L), (G._myGold, G._myGoldB));
		G.SpendGold(9 * P / 10 + 2); // borrows one unit
		// 2.9P + 1 − (0.9P + 2) = 2P − 1, which is 1 unit and P − 1.
		Assert.Equal((P - 1, 1L), (G._myGold, G._myGoldB));
		G.SpendGold(P - 6);
		// 2P − 1 − (P − 6) = P + 5, which is 1 unit with 5 in the lower part.
		Assert.Equal("1,000,000,000,000,005", Text("Label_MyGold"));
	}

	[Fact]
	public void Prices_LevelUpBandsSlotOpenMapUnlockAndTapWithBuffs()
	{
		Start();
		// As plain arithmetic: 20 = 5 × 2², 40 = 5 × 2³ and 81920 = 5 × 2¹⁴, while 145125 = 15³ ×
		// 43 and 176128 = 16³ × 43.
		Assert.Equal(new long[] { 3, 20, 40, 81920, 145125, 176128 }, new[] { 1, 2, 3, 14, 15, 16 }.Select(G.LevelupGoldCount));
		Assert.Equal((180L, 600L), (G.SlotOpenGoldCount(3), G.MapUnlockGold(1)));
		Assert.Equal("1,500,000", Text("MapState_4/LockGroup/Label_MapOpenGold"));
		// on map 1, with bought buffs: level-up -5%, tap gold +10%, tap level-up -10%
		Set("SeleteMap", 1);
		Set("MapLv_1", 1);
		Set("PurchaseBuff_1", 5);
		Set("PurchaseBuff_2", 1);
		Set("PurchaseBuff_3", 10);
		Set("TapLv", 7);
		Reload(0);
		// 3 × 10 × 0.95 = 28.5 gives 29, and 145125 × 10 × 0.95 = 1378687.5 gives 1378688, so the
		// price goes up to the next whole gold.
		Assert.Equal((29L, 1378688L), (G.LevelupGoldCount(1), G.LevelupGoldCount(15))); // x10, -5%
		// Slot opening is also ×10 on map 1 (180 becomes 1800), but map unlocking is not.
		Assert.Equal((1800L, 600L), (G.SlotOpenGoldCount(3), G.MapUnlockGold(1)));
		// 35 × 1.1 = 38.5 shows as 38, while 686 × 0.9 = 617.4 becomes 618: the tap pay drops the
		// fraction and the price rounds up.
		Assert.Equal("38 Gold/tap|618", Text("Label_TapInfo") + "|" + Text("Label_TapLvUpGold")); // 7x5 +10%, 7^3x2 -10%
		Click("Bn_CheatBuyItem_2");
		Click("Bn_CheatBuyItem_2");
		Click("RareItemSlot_2/Bn_MakeItem"); // tap gold +5% more
		// 35 × 1.15 = 40.25, which is shown as 40.
		Assert.Equal("40 Gold/tap", Text("Label_TapInfo"));
	}

	[Fact]
	public void Offline_UnderThreeMinutesNothingCappedAtTwoDaysConquestLevelZeroStays()
	{
		Start();
		long gold = G._myGold;
		Away(2);
		Focus(true);
		// Under three minutes pays nothing, and the label stays off at 1700.
		Assert.Equal((gold, 1700f), (G._myGold, At("Label_DelayTimeGold").y));
		Away(5 * 24 * 60);
		Focus(true);
		// Five days pay as 48 hours: 2880 minutes × (10 for map 0 + 1 for the kingdom) = 31680.
		Assert.Equal(gold + 48 * 60 * (2 * 5 + 1), G._myGold);
		Wait(1.1f);
		Assert.Equal(("0", "0"), (Str("ConquestContryCount0"), Text("Conquest0/Label_ContryCount")));
		NoErrors();
	}

	[Fact]
	public void Chest_GoldRewardAndBuffedCountdownAlsoAfterReload()
	{
		Start(() =>
		{
			Data("RandomItemDelayTimeValue", "10"); Data("RandomItemValue", "1000000");
			Set("PurchaseBuff_4", 10); // 10% shorter: 9 s, from ~2 s
		});
		// 3 s in Start plus 8.5 s is about 9.5 s after the layout, which is past the buffed 9 s
		// but not the plain 10 s.
		Wait(8.5f);
		Click("Icon_RandomIconCall");
		long gold = G._myGold;
		Click("Bn_StopRandomItemRoll");
		Wait(0.3f);
		Match m = Regex.Match(Text("Label_ItemName_random"), "^(10[1-9]) " + T(101) + "$"); // 1 x 100, +1-9%
		Assert.True(m.Success);
		// The gold goes up by exactly the shown amount, and no item is added.
		Assert.Equal((gold + long.Parse(m.Groups[1].Value), 0), (G._myGold, Items()));
		Wait(3); // restarted 1 s after the stop
		Reload(0); // as a map change does
		// This is about 11.3 s after the stop and 10.3 s after the restart. A countdown begun anew
		// at the reload would have had only about 6 s since the new layout.
		Wait(5);
		Assert.True(ChestOn());
	}

	[Fact]
	public void RareItems_MakeOnlyWithTheRecipeCountOnEverySlot()
	{
		Start(() => { Data("RandomItemDelayTimeValue", "10"); Data("RandomItemValue", "1"); for (int i = 1; i < 10; i++) Set("Item_" + i, 9); });
		Click("Bn_CheatBuyItem_0");
		Click("RareItemSlot_0/Bn_MakeItem"); // 1 of 2
		// Item_0 stays at 1 and is not spent, because 2 are needed.
		Assert.Equal((0, 1), (Pref("RareItemGet_0"), Pref("Item_0")));
		Click("RareItemSlot_1/Bn_EquipItem"); // not owned
		// The equip click writes nothing for an item that was not made.
		Assert.False(PlayerPrefs.HasKey("EquipRareItem"));
		// The tenth item, from the cheat and from the chest, refreshes the third row at once.
		Click("Bn_CheatBuyItem_1");
		Assert.Equal("10/10", Text("RareItemSlot_21/Label_QuestItemInfo"));
		Click("RareItemSlot_21/Bn_MakeItem");
		Assert.Equal((1, 0), (Pref("RareItemGet_21"), Pref("Item_1")));
		Until(ChestOn, 12);
		Click("Icon_RandomIconCall");
		Click("Bn_StopRandomItemRoll");
		Wait(0.3f);
		// Third-row slots are "RareItemSlot_2" followed by the item id, so item 5 is
		// RareItemSlot_25. The chest's item is the one whose count is now 10.
		string slot = "RareItemSlot_2" + Enumerable.Range(2, 8).First(i => Pref("Item_" + i) == 10);
		Assert.Equal("10/10", Text(slot + "/Label_QuestItemInfo"));
		Click(slot + "/Bn_MakeItem");
		// Replacing Slot with Get turns the slot name into that item's made-count key, for example
		// RareItemGet_25.
		Assert.Equal(1, Pref(slot.Replace("Slot", "Get")));
		Set("Item_0", 10);
		Reload(0);
		Click("RareItemSlot_10/Bn_MakeItem"); // 10 of 5
		// Slot 10 takes 5 of item 0, leaving 5.
		Assert.Equal((1, 5), (Pref("RareItemGet_10"), Pref("Item_0")));
		Assert.Equal("5/10", Text("RareItemSlot_20/Label_QuestItemInfo"));
		Click("RareItemSlot_20/Bn_MakeItem"); // 5 of 10
		// Slot 20 needs 10 of item 0, so with only 5 nothing is made or spent.
		Assert.Equal((0, 5), (Pref("RareItemGet_20"), Pref("Item_0")));
	}

	[Fact]
	public void HeroHelp_GoldRewardAndAnsweringFreesTheCount()
	{
		Start(() => { Data("HelpCallRate", "1"); Data("HelpMaxCount", "1"); Data("HelpRewardItemValue", "1000000"); });
		Until(() => Active("Slot_1/GroupHeroHelp"), 10);
		long gold = G._myGold;
		Click("Slot_1/GroupHeroHelp");
		Assert.Equal((gold + 2 * 5, 0), (G._myGold, Items())); // slot gold x 5
		// The help reward leaves the slot's own pay at 2.
		Assert.Equal("2", Earn("Slot_1"));
		Until(() => Active("Slot_1/GroupHeroHelp"), 10); // the count was freed
		NoErrors();
	}

	[Fact]
	public void Slots_LockedSlotOpensOnLoadAndLastSlotUnlocksNothing()
	{
		Start(() => { Set("Map_0_SlotLv_1", 5); Set("Map_0_SlotLv_99", 4); Set("MyGold", "9999999"); });
		// Slot 1 at level 5 unlocks slot 2 to 0 when Main loads, while slot 3 stays at -1, which
		// is locked.
		Assert.Equal((0, -1), (Pref("Map_0_SlotLv_2"), Pref("Map_0_SlotLv_3")));
		Click("Slot_99");
		// Slot 99 reaching level 5 has no next slot to unlock, and it must still give no errors.
		Click("Slot_99/GroupSlotLvUp/Bn_SlotLvUp");
		Assert.Equal(5, Pref("Map_0_SlotLv_99"));
		NoErrors();
	}
}
