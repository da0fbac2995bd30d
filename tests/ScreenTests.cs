// Shop, achievements, mini game, rate popup, back key, sound, tutorial and quit, played in the
// Main scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	// A fresh game, then Main loaded again with these saved values (the managers read them in Awake).
	static void MainWith(params string[] prefs)
	{
		Start();
		// prefs is read in pairs, key then value, and each value is saved as a string.
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		Engine.LoadScene("Main");
		Play.Wait(3);
	}

	// A fresh game played to Main, with the same random numbers on every run.
	static void Start()
	{
		// Seeding Unity's random numbers before ToMain makes the spawns in the mini game the same
		// on every run.
		UnityEngine.Random.InitState(7);
		Play.ToMain();
	}

	static long Ruby() { return long.Parse(PlayerPrefs.GetString("MyRuby")); }
	/// <summary>
	/// Reads gold from GameMgr's field rather than the save, so it includes gold not yet written.
	/// </summary>
	static long Gold() { return GameMgr._gameMgr._myGold; }
	static float X(string path) { return Play.Find(path).transform.localPosition.x; }
	static float Y(string path) { return Play.Find(path).transform.localPosition.y; }

	static void Back()
	{
		// The back press is taken on the next frame; the one-second wait lets the screen finish
		// sliding.
		Input.PressBack();
		Engine.Step();
		Play.Wait(1);
	}

	// Starts the mini game and turns the hero to face the nearest walking monster until `kills`
	// are made; then it turns away from the next one for good, which reaches the hero.
	// Returns each monster's spawn time with the kill count then.
	static List<(double, int)> PlayMiniGame(int kills)
	{
		Transform _hero = Play.Find("HeroBox").transform;
		float _away = 0;
		HashSet<GameObject> _seen = new HashSet<GameObject>();
		List<(double, int)> _spawns = new List<(double, int)>();
		Play.Click("Bn_MiniGameStart");
		// The loop ends when the hero object is switched off, or after 5000 frames.
		for (int f = 0; f < 5000 && _hero.gameObject.activeSelf; f++)
		{
			GameObject[] _all = GameObject.FindGameObjectsWithTag("Monster");
			// Kills are read from the label each frame, so _kills is the count shown before this
			// frame's step.
			int _kills = int.Parse(Play.Text("Label_MonDeathCount"));
			// HashSet.Add is true only the first time a monster is seen, so each spawn is recorded
			// once, with its time.
			foreach (GameObject m in _all) if (_seen.Add(m)) _spawns.Add((Engine.time, _kills));
			// Among monsters within the position bounds, the one with the smallest |x| is taken as
			// next.
			GameObject _next = _all.Where(m => Math.Abs(m.transform.localPosition.x) > 117 && m.transform.localPosition.y < 500)
				.OrderBy(m => Math.Abs(m.transform.localPosition.x)).FirstOrDefault();
			// The hero faces the sign of that monster's x; with no monster in the bounds, it keeps
			// its current facing.
			float _face = _next == null ? _hero.localScale.x : Math.Sign(_next.transform.localPosition.x);
			// Once enough kills are made and a monster is next, _away is fixed to the opposite
			// side and never reset, so that monster reaches the hero.
			if (_away == 0 && _next != null && _kills >= kills) _away = -_face;
			if (_away != 0) _face = _away;
			// HeroTurn 0 (left) mirrors the hero, so its weapon points to negative x.
			if (_hero.localScale.x != _face) Play.Click(_face < 0 ? "Bn_HeroTurnLeft" : "Bn_HeroTurnRight");
			else Engine.Step();
		}
		// If 5000 frames pass with the hero alive, the test fails here.
		Assert.False(_hero.gameObject.activeSelf, "the hero never died");
		return _spawns;
	}

	[Fact]
	public void Shop_SellsGoldRubyPacksFreeRubyAndBuffs()
	{
		MainWith("MyRuby", "30");
		Play.Click("Bn_OpenShop");
		long _gold = Gold();
		Play.Click("Bn_BuyGoldB");
		Play.Click("Bn_BuyGoldA");
		// Two gold packs take 25 of the 30 rubies.
		Assert.Equal(5, Ruby());
		Assert.Equal(_gold + 10500000, Gold());
		Play.Click("Bn_BuyGoldB");
		// The third pack costs more than the 5 rubies left, so the gold-less message slides to y
		// 577 and nothing is spent.
		Assert.Equal(577, Y("GoldLessMessageGroup"));
		Assert.Equal(5, Ruby());

		Play.Click("Bn_BuyRubyA");
		// Without PayNextPurchase the store does not pay, and the ruby count stays.
		Assert.True(Play.Logged("not paid"));
		Assert.Equal(5, Ruby());
		Store.PayNextPurchase();
		Play.Click("Bn_BuyRubyA");
		Store.PayNextPurchase();
		Play.Click("Bn_BuyRubyB");
		Play.Click("Bn_FreeRuby");
		// 1,606 rubies, with the label grouped by comma.
		Assert.Equal(1606, Ruby());
		Assert.Equal("1,606", Play.Text("Label_MyRuby"));

		Play.Click("Bn_BuffEarnGoldUp");
		Play.Click("Bn_BuffLvupGoldDown");
		Play.Click("Bn_BuffRandomItemTime");
		// Each buff's first level costs 50, so the three take 150; the labels then show the next
		// price, 100.
		Assert.Equal(1456, Ruby());
		Assert.Equal("100", Play.Text("Label_BuyBuffEarnGoldUpGold"));
		Assert.Equal("100", Play.Text("Label_BuyBuffLvupGoldDownGold"));
		Assert.Equal("100", Play.Text("Label_BuyBuffChestBoxTime"));
		Assert.Contains("Earn gold +10%", Play.Text("Label_BuffInfo"));
		Assert.Contains("Level-up cost -1%", Play.Text("Label_BuffInfo"));
		Assert.Contains("Chest time -1%", Play.Text("Label_BuffInfo"));
		Play.NoErrors();
	}

	[Fact]
	public void ShopBuffs_FollowThePriceTableUpToLevel10ThenShowMax()
	{
		int[] _prices = { 50, 100, 200, 500, 1000, 1500, 2000, 3000, 4000, 5000 };
		// The 49 extra rubies are one short of the first level of another buff.
		MainWith("MyRuby", (_prices.Sum() + 49).ToString());
		foreach (int _price in _prices)
		{
			Assert.Equal(_price.ToString(), Play.Text("Label_BuyBuffChestBoxTime"));
			long _ruby = Ruby();
			Play.Click("Bn_BuffRandomItemTime");
			Assert.Equal(_ruby - _price, Ruby());
		}
		Assert.Equal("MAX", Play.Text("Label_BuyBuffChestBoxTime"));
		Assert.Equal("Chest time - 10% ", Play.Text("Label_BuyBuffChestBoxTimeInfo"));
		// A click at MAX buys nothing: the level stays 10 and no rubies go.
		Play.Click("Bn_BuffRandomItemTime");
		Assert.Equal(10, PlayerPrefs.GetInt("PurchaseBuff_4"));
		Assert.Equal(49, Ruby());

		// 49 rubies do not buy the first level (50) of another buff.
		Play.Click("Bn_BuffEarnGoldUp");
		Assert.Equal(0, PlayerPrefs.GetInt("PurchaseBuff_0"));
		Assert.Equal(577, Y("GoldLessMessageGroup"));
		Assert.Equal(49, Ruby());

		Engine.LoadScene("Main");
		Play.Wait(0.5f);
		// After the reload the labels come from the save: MAX for the finished buff and 50 for the
		// untouched one.
		Assert.Equal("MAX", Play.Text("Label_BuyBuffChestBoxTime"));
		Assert.Equal("50", Play.Text("Label_BuyBuffEarnGoldUpGold"));
		Play.NoErrors();
	}

	[Fact]
	public void Achievements_TabsShowGroups_ReachedLevelIsClaimedForGold()
	{
		Start();
		// The added gold pays for the four tap level-ups below.
		GameMgr._gameMgr.SubmitEventGold(1000000);
		Play.Click("Bn_OpenAchieve");
		Play.Click("Bn_TabMove_B");
		// Each tab shows its own group and removes the last one.
		Assert.NotNull(GameObject.Find("Group_Achieve_B/AchieveB0"));
		Assert.Null(GameObject.Find("Group_Achieve_A"));
		Play.Click("Bn_TabMove_C");
		Assert.NotNull(GameObject.Find("Group_Achieve_C/AchieveC6"));
		Assert.Null(GameObject.Find("Group_Achieve_B"));
		Play.Click("Bn_TabMove_A");
		Assert.Equal("Not completed", Play.Text("AchieveA0/Label_State"));
		// An achievement that is not completed cannot be tapped.
		Assert.False(UICamera.Tap(Play.Find("AchieveA0")));

		for (int i = 0; i < 4; i++) Play.Click("Bn_TapLvUp");
		Assert.Equal("Lv.5", Play.Text("Label_MyLevel"));
		// Level 5 reaches AchieveA0, whose state becomes 1, meaning claimable.
		Assert.Equal(1, PlayerPrefs.GetInt("AchieveA0"));
		Assert.Equal("Get reward", Play.Text("AchieveA0/Label_State"));

		long _gold = Gold();
		Play.Click("AchieveA0");
		Assert.Equal(_gold + 100, Gold());
		// After the claim the state is 99, meaning received, and the achievement can no longer be
		// tapped.
		Assert.Equal(99, PlayerPrefs.GetInt("AchieveA0"));
		Assert.Equal("Reward received", Play.Text("AchieveA0/Label_State"));
		Assert.False(Play.Find("AchieveA0").GetComponent<BoxCollider>().enabled);
		Play.NoErrors();
	}

	[Fact]
	public void Achievements_ReloadShowsNotReachedClaimableAndClaimedInEachTab()
	{
		Start();
		foreach (string _tab in new[] { "A", "B", "C" })
		{
			// In each tab, index 0 is set as received (99), index 1 as claimable (1), and index 2
			// is left unreached.
			PlayerPrefs.SetInt("Achieve" + _tab + "0", 99);
			PlayerPrefs.SetInt("Achieve" + _tab + "1", 1);
		}
		PlayerPrefs.SetString("MyLevel", "10");
		Engine.LoadScene("Main");
		Play.Wait(3);
		Play.Click("Bn_OpenAchieve");
		foreach (string _tab in new[] { "A", "B", "C" })
		{
			Play.Click("Bn_TabMove_" + _tab);
			string s = "Achieve" + _tab;
			Assert.Equal("Reward received", Play.Text(s + "0/Label_State"));
			Assert.False(Play.Find(s + "0").GetComponent<BoxCollider>().enabled);
			Assert.Equal("Get reward", Play.Text(s + "1/Label_State"));
			Assert.True(Play.Find(s + "1").GetComponent<BoxCollider>().enabled);
			Assert.Equal("Not completed", Play.Text(s + "2/Label_State"));
			Assert.False(Play.Find(s + "2").GetComponent<BoxCollider>().enabled);
		}
		// AchieveC1's reward label reads 1,500.
		Assert.Equal("1,500", Play.Text("AchieveC1/Label_Reward"));

		// A level saved without a dungeon level-up (Option's Bn_CheatMaxLevel) reaches AchieveA2
		// while its state is still 0: after the reload it is claimable.
		PlayerPrefs.SetString("MyLevel", "20");
		Engine.LoadScene("Main");
		Play.Wait(3);
		Play.Click("Bn_OpenAchieve");
		Assert.Equal(("Get reward", true), (Play.Text("AchieveA2/Label_State"), Play.Find("AchieveA2").GetComponent<BoxCollider>().enabled));
		Play.NoErrors();
	}

	[Fact]
	public void MiniGame_KillsPayGoldTimesLevel_SpawnsSpeedUpAfter20_BestScoreKept()
	{
		MainWith("MyLevel", "7");
		Play.Click("Bn_OpenMiniGame");
		// The hero turns away after 23 kills.
		List<(double t, int kills)> _spawns = PlayMiniGame(23);
		Assert.Equal("23", Play.Text("Label_MonDeathCount"));
		for (int i = 1; i < _spawns.Count; i++)
			if (_spawns[i - 1].kills < 20) Assert.InRange(_spawns[i].t - _spawns[i - 1].t, 0.79, 1.03);
			else Assert.InRange(_spawns[i].t - _spawns[i - 1].t, 0.49, 0.73);
		// This ensures at least one interval was measured in the faster band.
		Assert.True(_spawns[_spawns.Count - 2].kills >= 20);
		Play.Wait(1.2f);
		// 23 kills at level 7 pay 161.
		Assert.Equal("161", Play.Text("RewardGroup"));
		Assert.NotNull(GameObject.Find("FxHighScore"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));
		Play.Wait(2);
		// The best score is saved after the reward has gone.
		Assert.Equal(23, PlayerPrefs.GetInt("MiniGame_0"));
		Assert.Equal("High Score\n23", Play.Text("Label_BestScore"));
		Assert.Equal("0", Play.Text("Label_MonDeathCount"));
		Assert.NotNull(GameObject.Find("Bn_MiniGameStart"));
		Assert.Null(GameObject.Find("RewardGroup"));
		Play.NoErrors();
	}

	[Fact]
	public void MiniGame_ZeroKillsPayNothing_AWorseScoreKeepsTheBest()
	{
		Start();
		// A best score of 50 is preset, so both runs below score worse.
		PlayerPrefs.SetInt("MiniGame_0", 50);
		PlayerPrefs.SetString("MyLevel", "7");
		Engine.LoadScene("Main");
		Play.Wait(3);
		Play.Click("Bn_OpenMiniGame");
		// The played list is cleared so the assert below sees only this run's sounds.
		AudioSource.played.Clear();
		PlayMiniGame(0);
		Play.Wait(1.2f);
		// Zero kills show no reward, and the Clear sound never plays.
		Assert.Null(GameObject.Find("RewardGroup"));
		Play.Wait(2);
		Assert.DoesNotContain("Clear", AudioSource.played);
		Assert.Equal(50, PlayerPrefs.GetInt("MiniGame_0"));

		PlayMiniGame(1);
		Play.Wait(1.2f);
		// One kill pays 7, equal to the level, with no high-score effect, and the best stays 50.
		Assert.Equal("7", Play.Text("RewardGroup"));
		Assert.Null(GameObject.Find("FxHighScore"));
		Play.Wait(2);
		Assert.Equal(50, PlayerPrefs.GetInt("MiniGame_0"));
		Assert.Equal("High Score\n50", Play.Text("Label_BestScore"));
		Play.NoErrors();
	}

	// A killed monster lies 0.3 s before it goes: turning away and back meanwhile must not count it again.
	[Fact]
	public void RatePopup_OpensOnceAbove109_RateItAndNoThanksClose()
	{
		// Starts at level 109 with enough gold for one tap level-up.
		MainWith("MyLevel", "109", "MyGold", "1000000");
		Play.Click("Bn_TapLvUp");
		Play.Wait(1);
		Assert.Equal(0, X("Panel_RatePopup"));
		// Passing 109 slides the popup to x 0 and saves RateIt as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("RateIt"));
		Play.Click("Bn_RateIt");
		Play.Wait(1);
		Assert.True(Play.Logged("Open page: market://details?id=com.ralrorio.heromanager"));
		Assert.Equal(-1500, X("Panel_RatePopup"));
		// With RateIt 1, a further level-up leaves the popup away at -1500.
		Play.Click("Bn_TapLvUp");
		Play.Wait(1);
		Assert.Equal(-1500, X("Panel_RatePopup"));

		// Not rated yet: a kingdom level-up past 109 opens it; "no thanks" closes it.
		MainWith("MyLevelLong", "109");
		PlayerPrefs.SetInt("RateIt", 0);
		Play.Click("Bn_CheatAddGold");
		// A kingdom upgrade takes MyLevelLong past 109, which also opens the popup.
		Play.Click("Bn_UnitSpeedUp");
		Play.Wait(1);
		Assert.Equal(0, X("Panel_RatePopup"));
		Play.Click("Bn_NoThanks");
		Play.Wait(1);
		Assert.Equal(-1500, X("Panel_RatePopup"));

		Play.Click("Bn_RateApp");
		// Bn_RateApp opens a different store page from Bn_RateIt.
		Assert.True(Play.Logged("Open page: market://details?id=com.ralrorio.herocraft"));
		Play.NoErrors();
	}

	[Fact]
	public void BackKey_ClosesEachScreen_OpensQuitOnMain_IgnoredInMiniGamePlay()
	{
		Start();
		BackKeyMgr _keys = BackKeyMgr._backKeyMgr;
		// On Main, back opens the quit panel; pressed again it closes it.
		Back();
		Assert.NotNull(GameObject.Find("QuitPanel"));
		Assert.Equal(BackKeyMgr.GameState.Quit, _keys._gameState);
		Back();
		Assert.Null(GameObject.Find("QuitPanel"));
		Assert.Equal(BackKeyMgr.GameState.Main, _keys._gameState);

		foreach (string _screen in new[] { "Kingdom", "Equip", "Achieve", "Shop", "Option", "MiniGame" })
		{
			Play.Click("Bn_Open" + _screen);
			Play.Wait(1);
			// Each screen slides to x 0 when open and back to 1500 after a back press, and the
			// state name matches the screen name.
			Assert.Equal(0, X("Screen_" + _screen));
			Assert.Equal(_screen, _keys._gameState.ToString());
			Back();
			Assert.Equal(1500, X("Screen_" + _screen));
			Assert.Equal(BackKeyMgr.GameState.Main, _keys._gameState);
		}

		Play.Click("Bn_OpenOption");
		Play.Click("Bn_OpenLanguage");
		Play.Wait(1);
		// Language opens on top of Option, so back returns to the Option state, and a second back
		// closes Option.
		Assert.Equal(BackKeyMgr.GameState.Languge, _keys._gameState);
		Back();
		Assert.Equal(1500, X("Screen_Language"));
		Assert.Equal(BackKeyMgr.GameState.Option, _keys._gameState);
		Back();
		Assert.Equal(1500, X("Screen_Option"));

		Play.Click("Bn_OpenMiniGame");
		Play.Click("Bn_MiniGameStart");
		// During mini game play, back is ignored: the state and the screen stay.
		Back();
		Assert.Equal(BackKeyMgr.GameState.MiniGamePlay, _keys._gameState);
		Assert.Equal(0, X("Screen_MiniGame"));
		Play.NoErrors();
	}

	[Fact]
	public void Sounds_TutorialOnlyOnFirstMain_QuitYesQuits()
	{
		Start();
		Assert.Contains("Bgm_Main", AudioSource.played);
		// The tutorial shows on the first Main, and Tutorial is saved as 1.
		Assert.Equal(0, Y("TutorialGroup"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Play.Click("Bn_TutorialClose");
		Assert.Null(GameObject.Find("TutorialGroup"));

		AudioSource.played.Clear();
		GameMgr._gameMgr.SubmitEventGold(1000);
		Play.Click("Bn_TapLvUp");
		Play.Click("Bn_FreeRuby");
		GameMgr._gameMgr.SendMessage("SoundPlayAttack");
		Engine.Step();
		// The order of sounds, leaving out button clicks, is level-up, free ruby and attack.
		Assert.Equal(new[] { "Levelup", "Clear", "Attack" }, AudioSource.played.Where(s => s != "Button"));
		Play.Wait(2.1f);
		// Each sound object is removed after about 2 s.
		Assert.Null(GameObject.Find("Sound_Levelup(Clone)"));
		Assert.Null(GameObject.Find("Sound_Clear(Clone)"));
		Assert.Null(GameObject.Find("Sound_Attack(Clone)"));

		AudioSource.played.Clear();
		Play.Click("Bn_OpenOption");
		Play.Click("Bn_SoundTest");
		Play.Click("Bn_ButtonSound");
		// Button clicks are counted here, on either side of the sound test.
		Assert.Equal(new[] { "Button", "Clear", "Button" }, AudioSource.played);

		Engine.LoadScene("Main");
		Play.Wait(3);
		// On later loads of Main the tutorial group stays away at y 4000.
		Assert.Equal(4000, Y("TutorialGroup"));

		bool _quit = false;
		// The quitting hook is swapped in so Bn_QuitYes can be seen, and reset in finally so no
		// later test keeps it.
		Application.quitting = () => _quit = true;
		try
		{
			Play.Click("Bn_CallQuitPanel");
			Play.Click("Bn_QuitYes");
		}
		finally { Application.quitting = null; }
		Assert.True(_quit);
		Assert.True(Play.Logged("Application.Quit"));
		Play.NoErrors();
	}
}
