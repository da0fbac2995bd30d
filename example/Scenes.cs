// The game's scenes, built in code: the engine's part of loading them. Every object that a script
// finds by name or holds in an inspector field exists here, with the components that the script
// uses on it; art is a blank placeholder. Each handler a player reaches has a named button.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds every scene's objects in code. Register maps each scene name to a builder. The builders
/// only create objects and set component fields through the setter lambdas; nothing here calls into
/// the scripts afterwards.
/// </summary>
public static class Scenes
{
	/// <summary>Registers Install, Login, Intro, Main and Rebirth; dataServer is the data server's address.</summary>
	public static void Register(string dataServer)
	{
		// RegisterScene takes a builder with no arguments, so Install gets the server address
		// through this closure. The other four builders take no arguments and are passed as method
		// groups.
		Engine.RegisterScene("Install", () => Install(dataServer));
		Engine.RegisterScene("Login", Login);
		Engine.RegisterScene("Intro", Intro);
		Engine.RegisterScene("Main", MainScene);
		Engine.RegisterScene("Rebirth", Rebirth);
	}

	/// <summary>
	/// Reads a whole embedded manifest resource as text from the assembly that holds InstallMgr.
	/// The name must match the resource name exactly. For an unknown name the stream is null, and
	/// the StreamReader constructor throws ArgumentNullException instead of returning text.
	/// </summary>
	public static string Resource(string name)
	{
		using (Stream s = typeof(InstallMgr).Assembly.GetManifestResourceStream(name))
		using (StreamReader r = new StreamReader(s)) return r.ReadToEnd();
	}

	// ---------- building blocks ----------

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		// The object is parented before its position is set, so x and y are taken in the parent's
		// space. A null parent leaves the object at the root.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		// Deactivation comes last, after parenting and placement, so objects built with active
		// false still get their place in the hierarchy.
		if (!active) g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Adds the component and runs the optional setter at once, before returning. Fields are
	/// therefore filled while the scene is being built, and the returned component can be stored
	/// straight into another script's field, as in Add&lt;UISprite&gt;(Obj(...)).
	/// </summary>
	static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	static UILabel Label(string name, GameObject parent, float x = 0, float y = 0, string text = "")
	{
		// The text defaults to the empty string. Program.Show prints only labels whose text is not
		// empty, so a label built without text stays out of its listing until something fills it.
		return Add<UILabel>(Obj(name, parent, x, y), l => l.text = text);
	}

	static GameObject Button(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject g = Obj(name, parent, x, y);
		Add<UISprite>(g);
		// Every button gets the same 100 by 60 by 10 box. SlotPrefab and the help group add their
		// own larger boxes instead.
		Add<BoxCollider>(g, b => b.size = new Vector3(100, 60, 10));
		return g;
	}

	static GameObject Send(string name, GameObject parent, GameObject target, string message, float x = 0, float y = 0)
	{
		GameObject g = Button(name, parent, x, y);
		// Each tap sends the message to a fixed target object that is chosen at build time.
		Add<BN_SendMessage>(g, b => { b._sendMessageTarget = target; b._message = message; });
		return g;
	}

	static GameObject SendParent(string name, GameObject parent, string message, int depth)
	{
		GameObject g = Button(name, parent);
		// No fixed target: the message goes to an ancestor depth levels up. This lets buttons
		// inside prefabs reach the object that holds the script, whatever it is named.
		Add<BN_SendMessageParent>(g, b => { b._message = message; b._depth = depth; });
		return g;
	}

	static GameObject SendInt(string name, GameObject parent, GameObject target, string message, int value)
	{
		GameObject g = Button(name, parent);
		// The same as Send, plus an integer that travels with the message. Send takes a position;
		// this helper doesn't.
		Add<BN_SendMessageWithInt>(g, b => { b._sendMessageTarget = target; b._message = message; b._value = value; });
		return g;
	}

	static GameObject Fx(string name, GameObject parent, float life = 1f)
	{
		// Starts inactive, with an empty UILabel and an AutoDestroy timer of life seconds (default
		// 1). The owning script gets the object through a field.
		GameObject g = Obj(name, parent, 0, 0, false);
		Add<UILabel>(g);
		Add<AutoDestroy>(g, a => a._delayTime = life);
		return g;
	}

	static GameObject Screen(string name, GameObject parent, float x)
	{
		GameObject g = Obj(name, parent, x, 0);
		// The SpringPosition starts disabled. The BN_SpringPosition buttons made by ScreenButton
		// name this screen as their move target. Every screen in Main is built at x 1500 and
		// opened by moving it to x 0.
		Add<SpringPosition>(g, s => s.enabled = false);
		return g;
	}

	// A button that slides a screen to a place and tells BackKeyMgr which screen is up.
	static GameObject ScreenButton(string name, GameObject parent, GameObject screen, float toX, GameObject backKey, string state)
	{
		// Three components on one button: the state message to BackKeyMgr, the move of screen to
		// (toX, 0, 0), and sound number 1.
		GameObject g = Send(name, parent, backKey, state);
		Add<BN_SpringPosition>(g, b => { b._moveTarget = screen; b._moveTargetPosition = new Vector3(toX, 0, 0); });
		Add<BN_SoundCall>(g, b => b._soundNum = 1);
		return g;
	}

	static GameObject Preloading(string name, string scene, float delay, bool enabled = false)
	{
		GameObject g = Obj(name);
		// enabled defaults to false. Install, Login, Main and Rebirth hand their disabled loaders
		// to a manager's field, or leave them unreferenced. Only Intro's is built enabled.
		Add<PreLoading>(g, p => { p._sceneName = scene; p._delayTime = delay; p.enabled = enabled; });
		return g;
	}

	static ObjectLink Link(string name, GameObject[] objects, bool prefab = false)
	{
		// With prefab true the link sits on a prefab object instead of a new scene object. objects
		// is stored as given, not copied.
		return Add<ObjectLink>(prefab ? Engine.Prefab(name) : Obj(name), l => l._object = objects);
	}

	static GameObject[] Many(int count, Func<int, GameObject> make)
	{
		GameObject[] a = new GameObject[count];
		// make is called in index order, from 0 to count minus 1. A count of 0 gives an empty
		// array.
		for (int i = 0; i < count; i++) a[i] = make(i);
		return a;
	}

	static GameObject AnimatedPrefab(string name)
	{
		GameObject g = Engine.Prefab(name);
		Add<Animator>(g);
		return g;
	}

	/// <summary>
	/// Each call builds a new set of nine prefabs, Hero_0 to Hero_8. Every scene and every link
	/// that calls this therefore holds its own heroes.
	/// </summary>
	static GameObject[] Heroes() { return Many(9, i => AnimatedPrefab("Hero_" + i)); }

	static void LanguageData()
	{
		// The text comes from the embedded LanguageData.xml. _lastTextIdNum is 150, which is the
		// same number as Login's TRANS_150 label.
		Add<LanguageDataLoad>(Obj("LanguageDataLoad"), l => { l.LanguageData = new TextAsset(Resource("LanguageData.xml")); l._lastTextIdNum = 150; });
	}

	static void LanguageButtons(GameObject parent)
	{
		// Twelve codes, one button each, all sending ChangeLanguage with their code to the object
		// found by the name LanguageDataLoad.
		string[] _codes = { "en", "kr", "jp", "es", "it", "de", "fr", "pt", "ch", "ru", "fi", "cz" };
		for (int i = 0; i < _codes.Length; i++)
		{
			string _code = _codes[i];
			// x = -300 + 55 * i, so "en" (i = 0) is at -300 and "cz" (i = 11) is at 305. Every
			// button sits at y -500.
			Add<BN_SendMessageFindWithStr>(Button("Bn_Lang_" + _code, parent, -300 + 55 * i, -500), b => { b._sendMessageTargetName = "LanguageDataLoad"; b._message = "ChangeLanguage"; b._value = _code; });
		}
	}

	// ---------- Install, Login, Intro, Rebirth ----------

	static void Install(string dataServer)
	{
		Link("HeroObjLink", Heroes());
		GameObject _web = Obj("LoadDataFromWeb");
		Add<LoadDataFromWeb>(_web, w => { w._versionPath = dataServer + "LoadData_HMV.txt"; w._dataPath = dataServer + "LoadData_HMD.txt"; w.enabled = false; });
		// Disabled with a 1 second delay; InstallMgr receives it as _preLoadingLogin.
		GameObject _login = Preloading("PreLoadingLogin", "Login", 1f);
		UILabel _info = Label("Label_LoadingInfo", null, 0, -400);
		Add<InstallMgr>(Obj("InstallMgr"), m =>
		{
			m._labelLoadingInfo = _info;
			m._loadDataFromWeb = _web;
			m._preLoadingLogin = _login;
			// DefaultStateData.xml is read from the assembly when the scene is built, not when
			// InstallMgr asks for it.
			m._defaultStateDataTxt = new TextAsset(Resource("DefaultStateData.xml"));
		});
	}

	static void Login()
	{
		LanguageData();
		Obj("SystemDataMgr").AddComponent<SystemDataMgr>();
		Link("HeroObjLink", Heroes());
		GameObject _intro = Preloading("PreLoadingIntro", "Intro", 0.5f);
		GameObject _main = Preloading("PreLoadingMain", "Main", 0.5f);
		GameObject _login = Obj("LoginMgr");
		// LoginMgr holds both loaders, one for Intro and one for Main, so which scene follows
		// Login is decided in that script, not here.
		Add<LoginMgr>(_login, l => { l._preLoadingIntro = _intro; l._preLoadingMain = _main; });
		// Parent null puts Bn_Start at the root, so "click Bn_Start" reaches GoNextScene on
		// LoginMgr.
		Send("Bn_Start", null, _login, "GoNextScene", 0, -300);
		// The label's text id is TRANS_150.
		Add<LanguageMgr>(Label("Label_TouchToStart", null, 0, -250).gameObject, l => l._textId = "TRANS_150");
		LanguageButtons(null);
	}

	static void Intro()
	{
		GameObject _hero = Obj("IntroHero", null, -200, 0);
		Add<Animator>(_hero);
		Add<RandomAnimation>(_hero);
		// The hero paces between x -200 and 200 at speed 150, pausing 0.5 seconds at the ends.
		Add<MoveLoop>(_hero, m => { m._minX = -200; m._maxX = 200; m._speed = 150; m._pauseTime = 0.5f; });
		// The only loader built enabled. Main follows after its 3 second delay with no input
		// needed.
		Preloading("PreLoadingMain", "Main", 3f, true);
	}

	static void Rebirth()
	{
		GameObject _main = Preloading("PreLoadingMain", "Main", 1f);
		// RebirthStateReset holds the disabled loader for Main, with its 1 second delay.
		Add<RebirthStateReset>(Obj("RebirthStateReset"), r => r._preLoading = _main);
	}

	// ---------- Main ----------

	static void MainScene()
	{
		LanguageData();
		Obj("SystemDataMgr").AddComponent<SystemDataMgr>();
		// The clips are positional: 0 Bgm_Main, 1 Button, 2 Levelup, 3 Clear, 4 Attack. Reordering
		// them changes what every sound number refers to.
		Add<SoundDataAssetLink>(Obj("SoundDataAssetLink"), s => s._soundDataAsset = new[] { new AudioClip("Bgm_Main"), new AudioClip("Button"), new AudioClip("Levelup"), new AudioClip("Clear"), new AudioClip("Attack") });
		foreach (string _sound in new[] { "Levelup", "Clear", "Attack" })
		{
			GameObject g = Obj("Sound_" + _sound);
			// Each clip object gets playOnAwake off and its SoundCall disabled.
			Add<AudioSource>(g, a => { a.clip = new AudioClip(_sound); a.playOnAwake = false; });
			Add<SoundCall>(g, c => c.enabled = false);
		}
		GameObject _cameraRoot = Obj("Camera_UI");
		Add<Camera_Resolution>(_cameraRoot);
		Add<Camera>(Obj("Camera_UI_2", _cameraRoot));
		Obj("MapMgr").AddComponent<MapMgr>();
		GameObject _chestFx = Engine.Prefab("FxChestOpen");
		// The chest fx is a prefab with a 1 second AutoDestroy, and the root object named
		// "ObjectLink" points to it.
		Add<AutoDestroy>(_chestFx, a => a._delayTime = 1f);
		Link("ObjectLink", new[] { _chestFx });

		// The manager objects are created empty here so that the buttons below can take them as
		// message targets. Their scripts are added near the end of MainScene, in the order that
		// comment gives.
		GameObject _gameMgrObj = Obj("GameMgr");
		GameObject _systemMgrObj = Obj("SystemMgr");
		GameObject _backKeyObj = Obj("BackKeyMgr");
		GameObject _itemMgrObj = Obj("ItemMgr");
		GameObject _cheatObj = Obj("CheatMgr");
		// CheatMgr, AppLinkMgr and RandomItemCall get their scripts at once because no other
		// script's setup depends on them.
		_cheatObj.AddComponent<CheatMgr>();
		GameObject _rebirthObj = Obj("RebirthMgr");
		GameObject _achieveObj = Obj("AchieveMgr");
		GameObject _appLinkObj = Obj("AppLinkMgr");
		_appLinkObj.AddComponent<AppLinkMgr>();
		Obj("RandomItemCall").AddComponent<RandomItemCall>();
		// Disabled, and no field holds it in this builder.
		Preloading("PreLoadingMain", "Main", 0.5f);

		// HUD
		GameObject _hud = Obj("Panel_Main");
		Label("Label_MyLevel", _hud, -250, 600);
		Label("Label_MyGold", _hud, 0, 600);
		Label("Label_MyRuby", _hud, 250, 600);
		Label("Label_DungeonName", _hud, 0, 560);
		Label("Label_BuffInfo", _hud, -250, 520);
		Label("Label_FeverCount", _hud, 250, 520);
		// The message label waits off screen at x -1500 with its spring disabled.
		Add<SpringPosition>(Label("Label_AssetAddMessage", _hud, -1500, 230).gameObject, s => s.enabled = false);
		Label("Label_DelayTimeGold", _hud, 0, 1700);
		// The message groups are parked at y 900, 1100, 1300 and 1500 above the HUD. Only the
		// gold-less label has fixed text.
		Label("Label_GoldLess", Obj("GoldLessMessageGroup", _hud, 0, 1300), 0, 0, "Not enough gold or rubies!");
		Label("Label_LevelupMessage", Obj("LevelupMessageGroup", _hud, 0, 900));
		Label("Label_FeverMessage", Obj("FeverMessageGroup", _hud, 0, 1100));
		Label("Label_SkillMessage", Obj("SkillMessageGroup", _hud, 0, 1500));
		// TutorialGroup sits at y 4000, and its close button turns the whole group off.
		GameObject _tutorial = Obj("TutorialGroup", _hud, 0, 4000);
		Label("Label_Tutorial", _tutorial, 0, 0, "Tap the dungeons to open and level them up!");
		Add<BN_ObjSetActive>(Button("Bn_TutorialClose", _tutorial, 0, -200), b => { b._targetObj = _tutorial; b._isOn = false; });
		Label("Tutorial_Tap", _hud, 0, -100, "TAP!");

		// Dungeon slots and tap gold
		GameObject _dungeon = Obj("Panel_Dungeon", _hud);
		Obj("ScreenScrollView", _dungeon);
		GameObject _tapFx = Fx("FxTapGold", _dungeon);
		UILabel _tapFxLabel = Label("Label_FxTapGold", _tapFx);
		// Both tap buttons send to GameMgr. The tap box they open is parked at y -1000.
		Send("Bn_TapGold", _dungeon, _gameMgrObj, "TapGold", 0, -450);
		Send("Bn_ShowTapBox", _dungeon, _gameMgrObj, "ShowTapBox", 250, -450);
		GameObject _tapBox = Obj("TapBoxGroup", _dungeon, 0, -1000);
		UILabel _tapLvUpGold = Label("Label_TapLvUpGold", _tapBox, 0, 40);
		Label("Label_TapLv", _tapBox, -150, 0);
		Label("Label_TapInfo", _tapBox, 150, 0);
		Send("Bn_TapLvUp", _tapBox, _gameMgrObj, "TapLvUp", 0, -50);
		// Built inactive with a 1 second AutoDestroy, and given to GameMgr as _fxLvup.
		GameObject _tapLvupFx = Obj("FxTapLvup", _tapBox, 0, 0, false);
		Add<AutoDestroy>(_tapLvupFx, a => a._delayTime = 1f);

		// Maps
		GameObject _maps = Obj("MapGroup", _hud, 0, -560);
		// Five map slots at x = -280 + 140 * id, that is -280, -140, 0, 140 and 280.
		for (int i = 0; i < 5; i++) MapState(_maps, i);

		// Random chest
		GameObject _chestGroup = Obj("RandomItemCallGroup", _hud, -1500, 0);
		// The chest group waits at x -1500. Tapping Icon_RandomIconCall springs it to (0, 0, 0).
		Add<SpringPosition>(_chestGroup, s => s.enabled = false);
		GameObject _chestImg = Obj("Icon_ItemImg_random", _chestGroup);
		UISprite _chestSprite = Add<UISprite>(_chestImg);
		string[] _rollNames = new string[11];
		for (int i = 0; i < 10; i++) _rollNames[i] = "Icon_Item_" + i;
		// Eleven sprite names: Icon_Item_0 to Icon_Item_9 at indices 0 to 9, then icon_gold at
		// index 10.
		_rollNames[10] = "icon_gold";
		Add<SpriteLoopAni>(_chestImg, a => { a._targetSprite = _chestSprite; a._delayTime = 0.1f; a._spriteNameGroup = _rollNames; });
		Label("Label_ItemName_random", _chestGroup, 0, -100);
		// This stop button finds its target by the name RandomItemCall, not by reference.
		Add<BN_SendMessageFindObj>(Button("Bn_StopRandomItemRoll", _chestGroup, 0, -200), b => { b._sendMessageTarget = "RandomItemCall"; b._message = "StopRollDice"; });
		GameObject _chestIcon = Button("Icon_RandomIconCall", _hud, 300, 300);
		UILabel _chestTime = Label("Label_ChestTime", _chestIcon);
		// _speed is 1/60, and the countdown label sits under the icon. The same tap also slides
		// the group in and sends ShowRandomItemGroup.
		Add<CooltimeButton>(_chestIcon, c => { c._speed = 1f / 60f; c._labelTime = _chestTime; });
		Add<BN_SpringPosition>(_chestIcon, b => { b._moveTarget = _chestGroup; b._moveTargetPosition = new Vector3(0, 0, 0); });
		Add<BN_SendMessageFindObj>(_chestIcon, b => { b._sendMessageTarget = "RandomItemCall"; b._message = "ShowRandomItemGroup"; });

		// Screens opened from the HUD
		GameObject _kingdom = Screen("Screen_Kingdom", _hud, 1500);
		// All seven screens begin at x 1500. The quit panel starts inactive instead.
		GameObject _equip = Screen("Screen_Equip", _hud, 1500);
		GameObject _achieve = Screen("Screen_Achieve", _hud, 1500);
		GameObject _shop = Screen("Screen_Shop", _hud, 1500);
		GameObject _option = Screen("Screen_Option", _hud, 1500);
		GameObject _mini = Screen("Screen_MiniGame", _hud, 1500);
		GameObject _language = Screen("Screen_Language", _hud, 1500);
		GameObject _quit = Obj("QuitPanel", _hud, 0, 0, false);
		GameObject _buttons = Obj("ButtonGroup_Main", _hud, 0, -620);
		// Each open button slides its screen to x 0 and sends its state name to BackKeyMgr. The
		// state strings must match handler names on BackKeyMgr exactly, spelling included.
		ScreenButton("Bn_OpenKingdom", _buttons, _kingdom, 0, _backKeyObj, "GameStateChangeKingdom");
		ScreenButton("Bn_OpenEquip", _buttons, _equip, 0, _backKeyObj, "GameStateChangeEuip");
		ScreenButton("Bn_OpenAchieve", _buttons, _achieve, 0, _backKeyObj, "GameStateChangeAchieve");
		ScreenButton("Bn_OpenShop", _buttons, _shop, 0, _backKeyObj, "GameStateChangeShop");
		ScreenButton("Bn_OpenOption", _buttons, _option, 0, _backKeyObj, "GameStateChangeOption");
		ScreenButton("Bn_OpenMiniGame", _buttons, _mini, 0, _backKeyObj, "GameStateChangeMiniGame");
		// The language button lives on the option screen, not in ButtonGroup_Main.
		ScreenButton("Bn_OpenLanguage", _option, _language, 0, _backKeyObj, "GameStateChangeLanguge");
		// Back buttons slide their own screen back to 1500. Their objects are kept for
		// BackKeyMgr's fields.
		GameObject _kingdomBk = ScreenButton("Bn_KingdomBack", _kingdom, _kingdom, 1500, _backKeyObj, "GameStateChangeMain");
		GameObject _equipBk = ScreenButton("Bn_EquipBack", _equip, _equip, 1500, _backKeyObj, "GameStateChangeMain");
		GameObject _achieveBk = ScreenButton("Bn_AchieveBack", _achieve, _achieve, 1500, _backKeyObj, "GameStateChangeMain");
		GameObject _shopBk = ScreenButton("Bn_ShopClose", _shop, _shop, 1500, _backKeyObj, "GameStateChangeMain");
		GameObject _optionBk = ScreenButton("Bn_OptionBack", _option, _option, 1500, _backKeyObj, "GameStateChangeMain");
		// Language's back sends GameStateChangeOption, because the language screen is opened from
		// Option.
		GameObject _languageBk = ScreenButton("Bn_LanguageBack", _language, _language, 1500, _backKeyObj, "GameStateChangeOption");
		LanguageButtons(_language);
		GameObject _callQuit = Send("Bn_CallQuitPanel", _buttons, _backKeyObj, "GameStateChangeQuit");
		// Calling the panel does two things: it tells BackKeyMgr the quit state and sets QuitPanel
		// active.
		Add<BN_ObjSetActive>(_callQuit, b => { b._targetObj = _quit; b._isOn = true; });
		GameObject _quitNo = Send("Bn_QuitNo", _quit, _backKeyObj, "GameStateChangeMain");
		Add<BN_ObjSetActive>(_quitNo, b => { b._targetObj = _quit; b._isOn = false; });
		// Quit Yes finds GameMgr by name and sends GameQuit. It does not notify BackKeyMgr.
		Add<BN_SendMessageFindObj>(Button("Bn_QuitYes", _quit), b => { b._sendMessageTarget = "GameMgr"; b._message = "GameQuit"; });

		// Shop: both managers' offers, on one screen with shared buff labels
		Send("Bn_BuyGoldA", _shop, _gameMgrObj, "BuyGoldA");
		// The Bn_ buttons send to GameMgr and the Bn_Kingdom buttons to SystemMgr, both on this
		// one screen.
		Send("Bn_BuyGoldB", _shop, _gameMgrObj, "BuyGoldB");
		// Store carries the product ids ruby_100 and ruby_1500 as well as the message for its
		// target.
		Add<Store>(Button("Bn_BuyRubyA", _shop), s => { s._sendMessageTarget = _gameMgrObj; s._message = "BuyRubyA"; s._productId = "ruby_100"; });
		Add<Store>(Button("Bn_BuyRubyB", _shop), s => { s._sendMessageTarget = _gameMgrObj; s._message = "BuyRubyB"; s._productId = "ruby_1500"; });
		Add<AdsGetGold>(Button("Bn_FreeRuby", _shop));
		Send("Bn_BuffEarnGoldUp", _shop, _gameMgrObj, "BuffUpEarnGoldUp");
		Send("Bn_BuffLvupGoldDown", _shop, _gameMgrObj, "BuffUpLvupGoldDown");
		Send("Bn_BuffRandomItemTime", _shop, _gameMgrObj, "BuffUpRandomItemTime");
		Send("Bn_KingdomBuyGoldA", _shop, _systemMgrObj, "BuyGoldA");
		Send("Bn_KingdomBuyGoldB", _shop, _systemMgrObj, "BuyGoldB");
		Add<Store>(Button("Bn_KingdomBuyRubyA", _shop), s => { s._sendMessageTarget = _systemMgrObj; s._message = "BuyRubyA"; s._productId = "ruby_100"; });
		Add<Store>(Button("Bn_KingdomBuyRubyB", _shop), s => { s._sendMessageTarget = _systemMgrObj; s._message = "BuyRubyB"; s._productId = "ruby_1500"; });
		Send("Bn_KingdomFreeRuby", _shop, _systemMgrObj, "BuyFreeRuby");
		Send("Bn_KingdomBuffEarnGoldUp", _shop, _systemMgrObj, "BuffUpEarnGoldUp");
		Send("Bn_KingdomBuffLvupGoldDown", _shop, _systemMgrObj, "BuffUpLvupGoldDown");
		// The six buff labels exist once and are shared by both managers' offers.
		foreach (string _name in new[] { "Label_BuyBuffEarnGoldUpGold", "Label_BuyBuffLvupGoldDownGold", "Label_BuyBuffEarnGoldUpInfo", "Label_BuyBuffLvupGoldDownInfo", "Label_BuyBuffChestBoxTime", "Label_BuyBuffChestBoxTimeInfo" })
			Label(_name, _shop);

		// Option: rating, cheats, sound
		Send("Bn_RateApp", _option, _appLinkObj, "OpenRatingPage");
		// Each cheat button is named Bn_ plus its message, so "click Bn_CheatAddGold" sends
		// CheatAddGold to CheatMgr.
		foreach (string _cheat in new[] { "CheatAddGold", "CheatAddRuby", "CheatMaxUserLevel", "CheatMaxLevel" })
			Send("Bn_" + _cheat, _option, _cheatObj, _cheat);
		// The two sound tests send numbers 3 and 2 to their own managers.
		Add<BN_SendMessageWithInt>(Button("Bn_SoundTest", _option), b => { b._sendMessageTarget = _gameMgrObj; b._message = "EffectSoundPlay"; b._value = 3; });
		Send("Bn_ButtonSound", _option, _gameMgrObj, "EffectSoundPlayButton");
		Send("Bn_KingdomButtonSound", _option, _systemMgrObj, "EffectSoundPlayButton");
		Add<BN_SendMessageWithInt>(Button("Bn_KingdomSoundTest", _option), b => { b._sendMessageTarget = _systemMgrObj; b._message = "EffectSoundPlay"; b._value = 2; });

		// Equip: items and rare items
		Obj("ItemGroup", _equip, 0, 1500);
		Obj("ScreenScrollRare", _equip, 0, -300);
		Label("Label_EquipItemInfo", _equip, 0, 500);
		// Thirty placeholder item sprites, tinted grey at (0.4, 0.4, 0.4).
		for (int i = 0; i < 30; i++) Add<UISprite>(Obj("EquipItem_" + i, _equip), s => s.color = new Color(0.4f, 0.4f, 0.4f));
		Send("Bn_ShowItemGroup", _equip, _itemMgrObj, "ShowItemGroup");
		// Bn_CheatBuyItem_0 to Bn_CheatBuyItem_9 send their own index as the integer.
		for (int i = 0; i < 10; i++) SendInt("Bn_CheatBuyItem_" + i, _equip, _itemMgrObj, "CheatBuyItem", i);
		// Both slot prefabs are built now and given to ItemMgr through its fields.
		Add<ItemMgr>(_itemMgrObj, m => { m._itemSlotObj = ItemSlotPrefab(); m._rareItemSlotObj = RareItemSlotPrefab(); });

		// Achievements
		Obj("Group_Achieve_A", _achieve);
		Obj("Group_Achieve_B", _achieve);
		Obj("Group_Achieve_C", _achieve);
		// "ABC"[i] is a char, so the names are Bn_TabMove_A, B and C, sending 0, 1 and 2.
		for (int i = 0; i < 3; i++) SendInt("Bn_TabMove_" + "ABC"[i], _achieve, _achieveObj, "ClickShowAchieveGroup", i);
		GameObject _achieveSlot = Button("AchieveSlotOrigin", _achieve, 1500, 0);
		// A template kept at x 1500 with its collider off. Its BN_SendMessageWithInt keeps the
		// default value, and its link lists title, state, reward and Notice in that order.
		_achieveSlot.GetComponent<BoxCollider>().enabled = false;
		Add<BN_SendMessageWithInt>(_achieveSlot, b => { b._sendMessageTarget = _achieveObj; b._message = "GetAhieveReward"; });
		Add<ObjectLink>(_achieveSlot, l => l._object = new[] { Label("Label_Title", _achieveSlot).gameObject, Label("Label_State", _achieveSlot).gameObject, Label("Label_Reward", _achieveSlot).gameObject, Obj("Notice", _achieveSlot) });

		// Mini game
		GameObject _miniGameBk = MiniGame(_mini, _backKeyObj);

		// Rate popup
		GameObject _ratePanel = Obj("Panel_RatePopup", _hud, -1500, 0);
		// Like the chest group, the rate panel waits at x -1500 with its spring disabled.
		// RatePopupMgr gets it as panelRatePopup.
		Add<SpringPosition>(_ratePanel, s => s.enabled = false);
		GameObject _rateObj = Obj("RatePopupMgr");
		Add<RatePopupMgr>(_rateObj, r => r.panelRatePopup = _ratePanel);
		Send("Bn_RateIt", _ratePanel, _rateObj, "OpenRatingPage");
		Send("Bn_NoThanks", _ratePanel, _rateObj, "NoThanks");

		// Managers, in the order their Start must run: PlayTimeMgr after the MapStates and ConquestMgr.
		Color[] _colors = new Color[10];
		// A colour per map index: i = 0 gives (1, 0.5, 0.3) and i = 9 gives (0.28, 0.95, 0.93).
		for (int i = 0; i < 10; i++) _colors[i] = new Color(1f - i * 0.08f, 0.5f + i * 0.05f, 0.3f + i * 0.07f);
		// The first of the managers added at the end. Kingdom then adds SystemMgr, BuildingMgr,
		// ConquestMgr and RebirthMgr, followed by BackKeyMgr, AchieveMgr and PlayTimeMgr.
		Add<GameMgr>(_gameMgrObj, m =>
		{
			// The slot prefab is built inside the setter, so its objects exist only once GameMgr
			// has been added.
			m._screenObj = SlotPrefab();
			m._fxTapGold = _tapFx;
			m._fxTapGoldLabel = _tapFxLabel.gameObject;
			m._labelTapLvUpGold = _tapLvUpGold.gameObject;
			m._fxLvup = _tapLvupFx;
			m._mapColor = _colors;
			m._heroObjLink = Link("DungeonHeroLink", Heroes(), true);
			// Six monsters, Monster_0 to Monster_5, each with an Animator.
			m._monsterObjLink = Link("DungeonMonsterLink", Many(6, i => AnimatedPrefab("Monster_" + i)), true);
		});
		Kingdom(_kingdom, _systemMgrObj, _rebirthObj); // its SystemMgr wakes after GameMgr, whose purse it uses
		// These AudioSources are added after both manager scripts.
		Add<AudioSource>(_gameMgrObj, a => a.playOnAwake = false);
		Add<AudioSource>(_systemMgrObj, a => a.playOnAwake = false);
		Add<BackKeyMgr>(_backKeyObj, b =>
		{
			b._kingdomBk = _kingdomBk; b._equipBk = _equipBk; b._achieveBk = _achieveBk; b._shopBk = _shopBk;
			b._optionBk = _optionBk; b._quitBk = _quitNo; b._miniGameBk = _miniGameBk;
			// BackKeyMgr receives every back or close button object built above, along with
			// Bn_CallQuitPanel.
			b._langugeBk = _languageBk; b._bnCallQuitPanel = _callQuit;
		});
		_achieveObj.AddComponent<AchieveMgr>();
		// PlayTimeMgr is added last, on its own new object.
		Obj("PlayTimeMgr").AddComponent<PlayTimeMgr>();
	}

	static void MapState(GameObject parent, int id)
	{
		// Map id 2 gives MapState_2 at x 0. Tapping the map sends MapClick to itself.
		GameObject g = Button("MapState_" + id, parent, -280 + 140 * id, 0);
		Add<BN_SendMessage>(g, b => { b._sendMessageTarget = g; b._message = "MapClick"; });
		GameObject _lock = Obj("LockGroup", g);
		GameObject _fx = Fx("FxMapGetGold", g);
		Add<MapState>(g, m =>
		{
			m._mapId = id;
			m._labelMapName = Label("Label_MapName", g, 0, 40);
			m._labelMapInfo = Label("Label_MapInfo", g, 0, 20);
			m._labelGetGoldInfo = Label("Label_GetGoldInfo", g, 0, 0);
			m._labelMapOpenGold = Label("Label_MapOpenGold", _lock);
			m._labelFxGetGold = Label("Label_FxGetGold", _fx);
			m._mapOutline = Obj("MapOutline", g);
			m._lockGroup = _lock;
			m._fxMapGetGold = _fx;
			// Depth 1 takes Bn_MapChange and Bn_MapUnlock straight to MapState_id, which holds the
			// MapState.
			m._bnReload = SendParent("Bn_MapChange", g, "MapChange", 1);
			m._bnUnlock = SendParent("Bn_MapUnlock", g, "MapUnLock", 1);
			m._iconIsSelectMap = Obj("IconSelectMap", g, 0, 0, false);
			m._imgMap = Obj("ImgMap", g);
			m._imgMap.AddComponent<UISprite>();
		});
	}

	static GameObject SlotPrefab()
	{
		GameObject g = Engine.Prefab("Slot");
		// The slot's own box, 200 by 230, is larger than a plain button's. A tap on it sends
		// ShowSlotPopup to itself.
		Add<BoxCollider>(g, b => b.size = new Vector3(200, 230, 10));
		Add<BN_SendMessage>(g, b => { b._sendMessageTarget = g; b._message = "ShowSlotPopup"; });
		GameObject _screen = Obj("ScreenGroup", g);
		GameObject _sign = Obj("SlotSign", g, -80, 100);
		_sign.AddComponent<UISprite>();
		GameObject _open = Obj("GroupSlotOpen", g, 0, 0, false);
		GameObject _lvup = Obj("GroupSlotLvUp", g, 0, 0, false);
		// The popup buttons sit two levels below the slot, through GroupSlotOpen or GroupSlotLvUp,
		// hence depth 2.
		SendParent("Bn_SlotOpen", _open, "SlotOpen", 2);
		SendParent("Bn_SlotOpenClose", _open, "CloseSlotPopup", 2);
		GameObject _lvupBn = SendParent("Bn_SlotLvUp", _lvup, "LvUp", 2);
		// Bn_SlotLvUp carries two LvUp senders: the parent walk and BN_SendMessageLoop aimed
		// directly at the slot.
		Add<BN_SendMessageLoop>(_lvupBn, b => { b._sendMessageTarget = g; b._message = "LvUp"; });
		SendParent("Bn_SlotLvUpClose", _lvup, "CloseSlotPopup", 2);
		GameObject _help = Obj("GroupHeroHelp", g, 0, 60, false);
		// GroupHeroHelp has its own 80 by 80 box. Depth 1 reaches the slot with ThankYouHero.
		Add<BoxCollider>(_help, b => b.size = new Vector3(80, 80, 10));
		Add<BN_SendMessageParent>(_help, b => { b._message = "ThankYouHero"; b._depth = 1; });
		GameObject _thanks = Obj("GroupThanksHero", g, 0, 60, false);
		// The thanks group disables itself 1.5 seconds after it is shown.
		Add<AutoDisable>(_thanks, a => { a._disableTarget = _thanks; a._delayTime = 1.5f; });
		Add<SlotState>(g, s =>
		{
			s._screenGroup = _screen;
			s._labelLvUpGold = Label("Label_LvUpGold", g, 0, -90).gameObject;
			s._fxGoldLabel = Fx("FxGoldLabel", g);
			s._labelEarnGold = Label("Label_EarnGold", s._fxGoldLabel).gameObject;
			s._mapBg = Obj("MapBg", g);
			s._mapBg.AddComponent<UISprite>();
			s._mapBgOutline = Obj("MapBgOutline", g, 0, 0, false);
			s._labelSlotNum = Label("Label_SlotNum", _sign);
			s._labelLv = Label("Label_Lv", g, 0, 90);
			s._groupSlotOpen = _open;
			s._groupSlotLvUp = _lvup;
			s._iconLockDis = Obj("IconLockDis", g, 0, 0, false);
			s._iconLockEn = Obj("IconLockEn", g, 0, 0, false);
			s._fxLvup = Fx("FxLvup", g);
			s._fxOpen = Fx("FxOpen", g);
			s._groupHeroHelp = _help;
			s._groupThanksHero = _thanks;
			// Four entries: hero and monster animators first, then two null entries.
			s._objAni = new[] { Add<Animator>(Obj("HeroAni", _screen, -40, 0)), Add<Animator>(Obj("MonsterAni", _screen, 40, 0)), null, null };
		});
		return g;
	}

	static GameObject ItemSlotPrefab()
	{
		GameObject g = Engine.Prefab("ItemSlot");
		Add<ItemState>(g, s =>
		{
			// Each item slot has an icon, a name and a count label, all under the prefab.
			s._itemImg = Add<UISprite>(Obj("Icon", g));
			s._labelItemName = Label("Label_ItemName", g, 0, -50);
			s._labelItemCount = Label("Label_ItemCount", g, 50, -20);
		});
		return g;
	}

	static GameObject RareItemSlotPrefab()
	{
		GameObject g = Engine.Prefab("RareItemSlot");
		Add<UISprite>(g);
		Add<RareItemState>(g, s =>
		{
			s._itemImg = Add<UISprite>(Obj("Icon", g, -200, 0));
			s._questItemImg = Add<UISprite>(Obj("QuestIcon", g, 150, 0));
			s._labelItemName = Label("Label_ItemName", g, -50, 40);
			s._labelItemInfo = Label("Label_ItemInfo", g, -50, 0);
			s._labelQuestItemInfo = Label("Label_QuestItemInfo", g, 150, -40);
			// Depth 1 takes Bn_MakeItem to the RareItemSlot. Bn_EquipItem below also sends to it
			// but is not stored in a field.
			s._bnMakeItem = SendParent("Bn_MakeItem", g, "MakeItem", 1);
		});
		SendParent("Bn_EquipItem", g, "EquipItem", 1);
		return g;
	}

	static void Kingdom(GameObject screen, GameObject systemMgrObj, GameObject rebirthObj)
	{
		// The kingdom's world: home, units walking to monsters, building and conquest icons.
		Obj("Home", null, 0, 0.5f);
		Link("Unit_Hero_Group", Many(9, i =>
		{
			GameObject u = Engine.Prefab("Unit_Hero_" + i);
			GameObject _fx = Obj("FxGold", u, 0, 1, false);
			_fx.AddComponent<TextMesh>();
			// Each unit hero gets an Animator inside the setter, an inactive FxGold TextMesh and a
			// disabled UnitMove.
			Add<UnitMove>(u, m => { m._heroAnimator = Add<Animator>(u); m._fxGold = _fx; m.enabled = false; });
			return u;
		}));
		Link("Unit_Monster_Group", Many(6, i =>
		{
			GameObject m = Engine.Prefab("Unit_Monster_" + i);
			GameObject _body = Obj("Body", m);
			_body.AddComponent<Animator>();
			// Each monster's link holds only its Body object.
			Add<ObjectLink>(m, k => k._object = new[] { _body });
			return m;
		}));
		GameObject _cloud = Obj("Cloud", null, -8, 6);
		// The cloud moves between x -8 and 8 at speed 1, pausing for 1 second.
		Add<MoveLoop>(_cloud, m => { m._minX = -8; m._maxX = 8; m._speed = 1; m._pauseTime = 1; });
		GameObject _keeper = Obj("HomeKeeper", null, 1, 0.5f);
		Add<Animator>(_keeper);
		Add<RandomAnimation>(_keeper);
		GameObject _tapZone = Obj("TapZone_Kingdom", screen, 0, 150);
		Add<BoxCollider>(_tapZone, b => b.size = new Vector3(700, 500, 10));
		// Tapping the 700 by 500 zone sends SubmitTapGold to SystemMgr through
		// MouseDown_SendMessage.
		Add<MouseDown_SendMessage>(_tapZone, m => { m._sendMessageTarget = systemMgrObj; m._message = "SubmitTapGold"; });

		string[] _kinds = { "UnitCount", "UnitSpeed", "UnitDigGold", "UnitDigTime", "UnitCriRate", "SkillCooltime", "HomeLevel", "FeverCharge" };
		// This array pairs with _kinds by index. At i = 6, Bn_HomeLevelUp sits at x -315 + 90 * 6
		// = 225 and carries Label_HomeLevelLv and Label_HomeLevelGold.
		string[] _handlers = { "UnitCountAdd", "UnitSpeedUp", "UnitDigGoldUp", "UnitDigTimeUp", "UnitCriRateUp", "SkillCooltimeDown", "HomeLevelUp", "FeverChargeUp" };
		GameObject _down = Obj("ButtonGroup_Down", screen, 0, -450);
		GameObject[] _levelupBn = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			_levelupBn[i] = Send("Bn_" + _handlers[i], _down, systemMgrObj, _handlers[i], -315 + 90 * i, 0);
			Label("Label_" + _kinds[i] + "Lv", _levelupBn[i], 0, 20);
			Label("Label_" + _kinds[i] + "Gold", _levelupBn[i], 0, -20);
		}
		GameObject _skill = Send("Bn_Skill", screen, systemMgrObj, "SkillEvent", 250, -350);
		UILabel _skillTime = Label("Label_SkillTime", _skill);
		Add<CooltimeButton>(_skill, c => c._labelTime = _skillTime);
		UILabel[] _ingame = { Label("Label_UnitDigGoldInGame", screen, -250, 400), Label("Label_TapGoldInGame", screen, 250, 400) };
		// The order matters to SystemMgr's array: level-up fx, then get-gold fx, then tap-gold fx.
		GameObject[] _fx = { Fx("FxLevelup", _down), Fx("FxGetGold", screen), Fx("FxTapGold", screen) };
		Add<SystemMgr>(systemMgrObj, m => { m._eventFx = _fx; m._levelupBn = _levelupBn; m._ingameLabel = _ingame; });

		// Buildings
		GameObject[] _buildingIcons = Many(7, i => Obj("BuildingIcon_" + i, null, -6 + 2 * i, 0));
		// The seven building icons at the root span x -6 to 6.
		Obj("Panel_Building", screen, -200, 0);
		// A template kept at x 3000. A tap sends ClickLevelup to itself.
		GameObject _building = Button("BuildingSlotOrizin", screen, 3000, 0);
		GameObject _buildingFx = Fx("FxBuildingGold", _building);
		Add<BN_SendMessage>(_building, b => { b._sendMessageTarget = _building; b._message = "ClickLevelup"; });
		Add<BuildingState>(_building, s =>
		{
			s._labelBuildingName = Label("Label_BuildingName", _building, 0, 30);
			s._labelBuildingInfo = Label("Label_BuildingInfo", _building);
			s._labelLvupGoldLabel = Label("Label_LvupGold", _building, 0, -30);
			s._fxGetGold = _buildingFx;
			s._fxGetGoldLabel = Label("Label_FxGold", _buildingFx);
		});
		// Seven BuildingState entries, all null here, and one icon for each.
		Add<BuildingMgr>(Obj("BuildingMgr"), m => { m._buildingAll = new BuildingState[7]; m._buildingIcon = _buildingIcons; });

		// Conquest
		GameObject[] _conquestIcons = Many(5, i => Obj("ConquestIcon_" + i, null, -4 + 2 * i, -7));
		UILabel[] _conquestLabels = new UILabel[5];
		// Every conquest icon gets a child label with the same name, Label_ConquestCount.
		for (int i = 0; i < 5; i++) _conquestLabels[i] = Label("Label_ConquestCount", _conquestIcons[i]);
		Obj("Panel_Conquest", screen, 200, 0);
		// A conquest template at (3000, -300), with five inactive heroes at x -100 to 60.
		GameObject _conquest = Button("ConquestSlotOrizin", screen, 3000, -300);
		Add<ConquestState>(_conquest, s =>
		{
			s._labelConquestName = Label("Label_ConquestName", _conquest, 0, 30);
			s._labelConquestInfo = Label("Label_ConquestInfo", _conquest);
			s._labelLvupGoldLabel = Label("Label_LvupGold", _conquest, 0, -30);
			s._labelConquestContryCountA = Label("Label_ContryCount", _conquest, 100, 0);
			s._rubyIcon = Obj("RubyIcon", _conquest, -100, 0);
			s._conquestHero = Many(5, i => Obj("ConquestHero_" + i, _conquest, -100 + 40 * i, 50, false));
		});
		Add<ConquestMgr>(Obj("ConquestMgr"), m => { m._conquestIcon = _conquestIcons; m._conquestIconLabel = _conquestLabels; });

		// Rebirth
		GameObject _rebirth = Obj("RebirthGroup", screen, 0, 300);
		GameObject _rebirthBn = Send("Bn_Rebirth", _rebirth, rebirthObj, "RebirthGo");
		// The rebirth button starts with its collider off, and RebirthMgr receives its sprite.
		_rebirthBn.GetComponent<BoxCollider>().enabled = false;
		Add<RebirthMgr>(rebirthObj, r =>
		{
			r._labelRebirthInfo = Label("Label_RebirthInfo", _rebirth, -150, 50);
			r._labelNextRebirthInfo = Label("Label_NextRebirthInfo", _rebirth, 150, 50);
			r._rebirthBn = _rebirthBn.GetComponent<UISprite>();
			r._prestigeIcon = new UISprite[20];
			// Twenty prestige icons spread from x -300 to 270.
			for (int i = 0; i < 20; i++) r._prestigeIcon[i] = Add<UISprite>(Obj("PrestigeIcon_" + i, _rebirth, -300 + 30 * i, 100));
			r._labelCanRebirthLv = Label("Label_CanRebirthLv", _rebirth, 0, -40);
		});
	}

	/// <summary>
	/// Returns the close button, which MainScene gives to BackKeyMgr as _miniGameBk.
	/// </summary>
	static GameObject MiniGame(GameObject screen, GameObject backKey)
	{
		GameObject _mini = Obj("MiniGame", screen);
		// The play field lies apart from every other collider, so the hero's triggers meet only monsters.
		GameObject _field = Obj("PlayField", screen, 0, 3000);
		// The hero box sits at y 85 in the field, which is the y of the monsters' end position.
		GameObject _hero = Obj("HeroBox", _field, 0, 85);
		Animator _heroAni = Add<Animator>(Obj("Hero", _hero));
		GameObject _body = Obj("HeroBody", _hero);
		Add<BoxCollider>(_body, b => { b.size = new Vector3(40, 40, 10); b.isTrigger = true; });
		Add<TriggerSendMessage>(_body, t => { t._messageTarget = _mini; t._message = "HeroDeath"; });
		GameObject _weapon = Obj("HeroWeapon", _hero, 70, 0);
		Add<BoxCollider>(_weapon, b => { b.size = new Vector3(60, 60, 10); b.isTrigger = true; });
		// The weapon is 70 units ahead of the hero. On contact it sends MonsterDeath and destroys
		// the other object after 0.3 seconds.
		Add<TriggerSendMessage>(_weapon, t => { t._messageTarget = _mini; t._message = "MonsterDeath"; t._isDestroy = true; t._delayDestroyTime = 0.3f; });
		GameObject _fxPosition = Obj("FxPosition", _hero, 0, 60);
		GameObject _monsterGroup = Obj("MonsterGroup", _field);
		// An inactive template at x -500, tagged Monster. It moves toward (0, 85) at speed 0.5
		// from its spawn position.
		GameObject _monster = Obj("MonsterBox", _monsterGroup, -500, 85, false);
		_monster.tag = "Monster";
		Add<BoxCollider>(_monster, b => b.size = new Vector3(40, 40, 10));
		Add<AutoMove>(_monster, a => { a._endPos = new Vector3(0, 85, 0); a._speed = 0.5f; a._isStartPosSpawnPos = true; });
		GameObject _start = Send("Bn_MiniGameStart", screen, _mini, "GameStart", 0, -300);
		GameObject _close = ScreenButton("Bn_MiniGameClose", screen, screen, 1500, backKey, "GameStateChangeMain");
		// SendInt has no position parameters, so the position is set afterwards. Left sends 0 and
		// right sends 1.
		SendInt("Bn_HeroTurnLeft", screen, _mini, "HeroTurn", 0).transform.localPosition = new Vector3(-200, -400, 0);
		SendInt("Bn_HeroTurnRight", screen, _mini, "HeroTurn", 1).transform.localPosition = new Vector3(200, -400, 0);
		GameObject _reward = Obj("RewardGroup", screen, 0, 200, false);
		Add<UILabel>(_reward);
		GameObject _fxHit = Fx("FxHitLabel", screen);
		// The hit fx has the fixed text "HIT!".
		_fxHit.GetComponent<UILabel>().text = "HIT!";
		Add<MiniGame>(_mini, m =>
		{
			m._heroBox = _hero; m._monsterBox = _monster; m._bnStart = _start; m._bnClose = _close; m._rewardGroup = _reward;
			m._iconGold = Obj("IconGold", _reward);
			m._fxPosition = _fxPosition;
			m._fxHighScore = Obj("FxHighScore", screen, 0, 300, false);
			m._fxHitLabel = _fxHit;
			m._fxHeroDeth = Fx("FxHeroDeath", _field);
			m._heroAni = _heroAni;
			m._labelMonDeathCount = Label("Label_MonDeathCount", screen, 0, 400);
			m._labelBestScore = Label("Label_BestScore", screen, 0, 500);
		});
		// Returns the close button for BackKeyMgr.
		return _close;
	}
}
