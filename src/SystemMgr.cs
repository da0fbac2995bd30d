/*
 * Runs an idle-game economy. Awake loads saved levels and currencies from PlayerPrefs, derives
 * each unit stat from its level, caches scene labels by name and fills them in. Start launches
 * coroutines that pay gold once a second, spawn hero units and, if there are more units than the
 * on-screen cap, pay for the extra ones on a timer. Gold is held in two longs: a low part kept
 * near or below _cutNumber, and a high part _myGoldB that counts multiples of it, both stored on
 * GameMgr. BigNumberAdd, BigNumberSubtract and CanGoldSpend keep that split, and most earning and
 * spending paths then save both parts and redraw the label through MyGoldToTextLabel. The upgrade
 * and shop handlers all follow one pattern: check the cost, spend it, raise the level, save it,
 * recompute the derived stat and refresh the UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SystemMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and stays null until then. Other scripts reach this component through it, and
    /// the level-up handlers also use it to call CanGoldSpend.
    /// </summary>
    public static SystemMgr _systemMgr;
    /// <summary>
    /// Handler type for _stateChange. The event is raised directly after speed, dig-gold, dig-time
    /// and crit-rate upgrades, so at least one handler has to be subscribed by the time any of
    /// those upgrades runs.
    /// </summary>
    public delegate void StateChange();
    public static event StateChange _stateChange;

    /// <summary>
    /// Not a fixed template: it is replaced with a random hero prefab from RandomHeroObjCall just
    /// before each spawn.
    /// </summary>
    public GameObject _unitObj;
    /// <summary>
    /// Index 0 is cloned at an upgrade button by LevelupFxEvent, index 1 by SubmitGold, and index 2
    /// by SubmitTapGold and each SkillEvent tick.
    /// </summary>
    public GameObject[] _eventFx;
    /// <summary>
    /// Indexed 0 to 7 by LevelupFxEvent, in the same order as the eight gold upgrades: count,
    /// speed, dig gold, dig time, crit rate, skill cooltime, home level, fever charge.
    /// </summary>
    public GameObject[] _levelupBn;
    /// <summary>
    /// Element 0 shows _unitDigGold and element 1 shows _tapGold; both are rewritten whenever those
    /// values are recomputed.
    /// </summary>
    public UILabel[] _ingameLabel;
    // One purse: the kingdom earns and spends GameMgr's gold and rubies.
    public long _myGold { get { return GameMgr._gameMgr._myGold; } set { GameMgr._gameMgr._myGold = value; } }
    public long _myRuby { get { return GameMgr._gameMgr._myRuby; } set { GameMgr._gameMgr._myRuby = value; } }
    /// <summary>
    /// High part of the gold total. The real amount is _myGoldB * _cutNumber + _myGold, so 2 here
    /// with 300 in _myGold means 2,000,000,000,000,300.
    /// </summary>
    public long _myGoldB { get { return GameMgr._gameMgr._myGoldB; } set { GameMgr._gameMgr._myGoldB = value; } }
    /// <summary>
    /// Grows by _feverCharge on each FeverCharge() call and drops back to 0 once it reaches 100. It
    /// is never saved, so each session starts from zero.
    /// </summary>
    public float _feverCount;
    public long _unitDigGold;
    public float _unitSpeed;
    public float _unitDigTime;
    public long _unitCount;
    public float _unitCriRate;
    /// <summary>
    /// Derived from _homeLevelLv by HomeLevel and copied into _tapGold every time it is recomputed.
    /// </summary>
    public long _homeLevel;
    public float _feverCharge;
    public float _skillCooltime;
    public long _tapGold;
    /// <summary>
    /// Buff fields come in pairs: an earn multiplier and a cost factor from the ruby shop, and the
    /// same pair from the rebirth level. AllBuffEarnGoldUp and AllBuffLvupGoldDown combine each
    /// pair into the _allBuff values.
    /// </summary>
    public long _buffEarnGoldUp;
    public float _buffLvupGoldDown;
    public long _rebirthEarnGoldUp;
    public float _rebirthLvupGoldDown;
    /// <summary>
    /// Combined earn multiplier. It is baked into _unitDigGold and _homeLevel and applied again by
    /// SubmitEventGold and SubmitDelayTimeGold.
    /// </summary>
    public long _allBuffEarnGoldUp;
    /// <summary>
    /// Combined cost factor. LevelupGoldCount multiplies every upgrade price by it before
    /// truncating to a whole number.
    /// </summary>
    public float _allBuffLvupGoldDown;
    /// <summary>
    /// Player level, saved as a string under "MyLevelLong". Every successful upgrade or buff
    /// purchase raises it by one through MyLevelUp.
    /// </summary>
    public long _myLevel;
    public bool _rateIt;
    /// <summary>
    /// Raw upgrade levels, each saved as a PlayerPrefs int. The public stat fields above are always
    /// recomputed from these and never saved themselves.
    /// </summary>
    int _unitCountLv;
    int _unitDigGoldLv;
    int _unitSpeedLv;
    int _unitDigTimeLv;
    int _unitCriRateLv;
    int _skillCooltimeLv;
    int _homeLevelLv;
    int _feverChargeLv;
    int _buffEarnGoldUpLv;
    int _buffLvupGoldDownLv;
    /// <summary>
    /// Read once in Awake from "RebirthLv" and never changed here. It feeds both rebirth buff
    /// values and RebirthInfo.
    /// </summary>
    int _rebirthLv;
    UILabel _labelMyLevel;
    UILabel _labelMyGold;
    UILabel _labelMyRuby;
    UILabel _labelFeverCount;
    UILabel _labelUnitCountLv;
    UILabel _labelUnitDigGoldLv;
    UILabel _labelUnitSpeedLv;
    UILabel _labelUnitDigTimeLv;
    UILabel _labelUnitCriRateLv;
    UILabel _labelSkillCooltimeLv;
    UILabel _labelHomeLevelLv;
    UILabel _labelFeverChargeLv;
    UILabel _labelUnitCountGold;
    UILabel _labelUnitDigGoldGold;
    UILabel _labelUnitSpeedGold;
    UILabel _labelUnitDigTimeGold;
    UILabel _labelUnitCriRateGold;
    UILabel _labelSkillCooltimeGold;
    UILabel _labelHomeLevelGold;
    UILabel _labelFeverChargeGold;
    UILabel _labelBuyBuffEarnGoldUpGold;
    UILabel _labelBuyBuffLvupGoldDownGold;
    UILabel _labelBuyBuffEarnGoldUpInfo;
    UILabel _labelBuyBuffLvupGoldDownInfo;
    GameObject _levelupMessageGroup;
    GameObject _feverMessageGroup;
    GameObject _goldLessMessageGroup;
    GameObject _skillMessageGroup;
    UILabel _labelLevelupMessage;
    UILabel _labelFeverMessage;
    UILabel _labelSkillMessage;
    UILabel _labelDelayTimeGold;
    UILabel _labelAssetAddMessage;
    GameObject _tutorialTap;
    /// <summary>
    /// Ceiling for _myGoldB and _myRuby. It sits a little under long.MaxValue (about 9.22e18),
    /// which leaves headroom for the additions made before the clamp.
    /// </summary>
    long _limitGold = 9000000000000000000;
    /// <summary>
    /// 10^15, the base that splits gold between _myGold and _myGoldB. _formatString has exactly
    /// fifteen digit places to match it.
    /// </summary>
    long _cutNumber = 1000000000000000;
    /// <summary>
    /// Every gold-bought stat stops accepting upgrades at this level. The handlers then do nothing,
    /// not even show a message.
    /// </summary>
    int _stateMaxLevel = 99999;
    /// <summary>
    /// Zero placeholders pad the low part to fifteen digits when a high part exists. With _myGoldB
    /// 3 and _myGold 42 the label reads 3,000,000,000,000,000,042.
    /// </summary>
    string _formatString = "000,000,000,000,000";
    CooltimeButton _bnSkill;
    ObjectLink _heroObjGroup;
    SoundDataAssetLink _soundDataAssetLink;
    AudioSource _audio;
    /// <summary>
    /// Units past the hundredth are never instantiated. They are counted here instead and paid for
    /// in bulk by SubmitGoldOverUnit.
    /// </summary>
    int _unitOverCount;
    /// <summary>
    /// Keeps a second SubmitGoldOverUnit loop from starting, whether SpawnUnit or UnitCountAdd is
    /// the first to see the overflow.
    /// </summary>
    bool _isUnitOverCount;
    long _oneSecHeroCountGold;

    void Awake()
    {
        _systemMgr = this;

        // One-time migration. When the long-valued key is absent it is seeded from the older int
        // key "MyLevel"; PlayerPrefs.GetInt returns 0 when that key is also missing.
        if (PlayerPrefs.HasKey("MyLevelLong") == false)
        {
            PlayerPrefs.SetString("MyLevelLong", PlayerPrefs.GetInt("MyLevel").ToString());
        }

        _myLevel = long.Parse(PlayerPrefs.GetString("MyLevelLong"));

        // A negative saved level is flipped to its absolute value and written back, so -120
        // becomes 120.
        if (_myLevel < 0)
        {
            _myLevel = _myLevel * -1;
            PlayerPrefs.SetString("MyLevelLong", _myLevel.ToString());
        }

        // These three keys must already hold decimal digit strings, because long.Parse throws a
        // FormatException on anything else and would stop the rest of Awake.
        _myGold = long.Parse(PlayerPrefs.GetString("MyGold"));
        _myGoldB = long.Parse(PlayerPrefs.GetString("MyGoldB"));
        _myRuby = long.Parse(PlayerPrefs.GetString("MyRuby"));
        _unitCountLv = PlayerPrefs.GetInt("UnitCount");
        _unitDigGoldLv = PlayerPrefs.GetInt("UnitDigGold");
        _unitSpeedLv = PlayerPrefs.GetInt("UnitSpeed");
        _unitDigTimeLv = PlayerPrefs.GetInt("UnitDigTime");
        _unitCriRateLv = PlayerPrefs.GetInt("UnitCriRate");
        _skillCooltimeLv = PlayerPrefs.GetInt("SkillCooltime");
        _homeLevelLv = PlayerPrefs.GetInt("HomeLevel");
        _feverChargeLv = PlayerPrefs.GetInt("FeverCharge");
        _buffEarnGoldUpLv = PlayerPrefs.GetInt("BuffEarnGoldUp");
        _buffLvupGoldDownLv = PlayerPrefs.GetInt("BuffLvupGoldDown");
        _rebirthLv = PlayerPrefs.GetInt("RebirthLv");
        // Order matters here. The buff values feed the _allBuff values, and UnitDigGold and
        // HomeLevel multiply by _allBuffEarnGoldUp. Computing the stats first would read the
        // field's default of 0 and leave dig and tap gold at zero.
        _buffEarnGoldUp = BuffEarnGoldUp(_buffEarnGoldUpLv);
        _buffLvupGoldDown = BuffLvupGoldDown(_buffLvupGoldDownLv);
        _rebirthEarnGoldUp = RebirthEarnGoldUp(_rebirthLv);
        _rebirthLvupGoldDown = RebirthLvupGoldDown(_rebirthLv);
        _allBuffEarnGoldUp = AllBuffEarnGoldUp();
        _allBuffLvupGoldDown = AllBuffLvupGoldDown();
        _unitCount = UnitCount(_unitCountLv);
        _unitDigGold = UnitDigGold(_unitDigGoldLv);
        _unitSpeed = UnitSpeed(_unitSpeedLv);
        _unitDigTime = UnitDigTime(_unitDigTimeLv);
        _unitCriRate = UnitCriRate(_unitCriRateLv);
        _homeLevel = HomeLevel(_homeLevelLv);
        _feverCharge = FeverCharge(_feverChargeLv);
        _skillCooltime = SkillCooltime(_skillCooltimeLv);
        // Tap gold is not a stat of its own: it always mirrors the home-level value, including its
        // buff multiplier.
        _tapGold = _homeLevel;
        _feverCount = 0;

        // GameObject.Find only returns active objects, so every label and group looked up below
        // must be active in the scene when Awake runs. Otherwise GetComponent is called on null.
        _labelFeverCount = GameObject.Find("Label_FeverCount").GetComponent<UILabel>();
        _labelFeverCount.text = _feverCount.ToString();
        _labelMyLevel = GameObject.Find("Label_MyLevel").GetComponent<UILabel>();
        _labelMyLevel.text = "Lv." + _myLevel.ToString("###,###");
        _labelMyGold = GameObject.Find("Label_MyGold").GetComponent<UILabel>();
        MyGoldToTextLabel();
        _labelMyRuby = GameObject.Find("Label_MyRuby").GetComponent<UILabel>();
        _labelMyRuby.text = _myRuby.ToString("###,###");
        // The "###,###" format prints no digits for zero, so the label is set to "0" explicitly.
        if (_myRuby == 0)
        {
            _labelMyRuby.text = "0";
        }
        _labelUnitCountLv = GameObject.Find("Label_UnitCountLv").GetComponent<UILabel>();
        _labelUnitDigGoldLv = GameObject.Find("Label_UnitDigGoldLv").GetComponent<UILabel>();
        _labelUnitSpeedLv = GameObject.Find("Label_UnitSpeedLv").GetComponent<UILabel>();
        _labelUnitDigTimeLv = GameObject.Find("Label_UnitDigTimeLv").GetComponent<UILabel>();
        _labelUnitCriRateLv = GameObject.Find("Label_UnitCriRateLv").GetComponent<UILabel>();
        _labelSkillCooltimeLv = GameObject.Find("Label_SkillCooltimeLv").GetComponent<UILabel>();
        _labelHomeLevelLv = GameObject.Find("Label_HomeLevelLv").GetComponent<UILabel>();
        _labelFeverChargeLv = GameObject.Find("Label_FeverChargeLv").GetComponent<UILabel>();
        _labelUnitCountGold = GameObject.Find("Label_UnitCountGold").GetComponent<UILabel>();
        _labelUnitDigGoldGold = GameObject.Find("Label_UnitDigGoldGold").GetComponent<UILabel>();
        _labelUnitSpeedGold = GameObject.Find("Label_UnitSpeedGold").GetComponent<UILabel>();
        _labelUnitDigTimeGold = GameObject.Find("Label_UnitDigTimeGold").GetComponent<UILabel>();
        _labelUnitCriRateGold = GameObject.Find("Label_UnitCriRateGold").GetComponent<UILabel>();
        _labelSkillCooltimeGold = GameObject.Find("Label_SkillCooltimeGold").GetComponent<UILabel>();
        _labelHomeLevelGold = GameObject.Find("Label_HomeLevelGold").GetComponent<UILabel>();
        _labelFeverChargeGold = GameObject.Find("Label_FeverChargeGold").GetComponent<UILabel>();
        _levelupMessageGroup = GameObject.Find("LevelupMessageGroup");
        _labelLevelupMessage = GameObject.Find("Label_LevelupMessage").GetComponent<UILabel>();
        _feverMessageGroup = GameObject.Find("FeverMessageGroup");
        _labelFeverMessage = GameObject.Find("Label_FeverMessage").GetComponent<UILabel>();
        _skillMessageGroup = GameObject.Find("SkillMessageGroup");
        _labelSkillMessage = GameObject.Find("Label_SkillMessage").GetComponent<UILabel>();
        _labelDelayTimeGold = GameObject.Find("Label_DelayTimeGold").GetComponent<UILabel>();
        _goldLessMessageGroup = GameObject.Find("GoldLessMessageGroup");
        _labelAssetAddMessage = GameObject.Find("Label_AssetAddMessage").GetComponent<UILabel>();
        _tutorialTap = GameObject.Find("Tutorial_Tap");
        _labelBuyBuffEarnGoldUpGold = GameObject.Find("Label_BuyBuffEarnGoldUpGold").GetComponent<UILabel>();
        _labelBuyBuffLvupGoldDownGold = GameObject.Find("Label_BuyBuffLvupGoldDownGold").GetComponent<UILabel>();
        _labelBuyBuffEarnGoldUpInfo = GameObject.Find("Label_BuyBuffEarnGoldUpInfo").GetComponent<UILabel>();
        _labelBuyBuffLvupGoldDownInfo = GameObject.Find("Label_BuyBuffLvupGoldDownInfo").GetComponent<UILabel>();
        _bnSkill = GameObject.Find("Bn_Skill").GetComponent<CooltimeButton>();

        _labelUnitCountLv.text = "Level " + _unitCountLv.ToString();
        _labelUnitDigGoldLv.text = "Level " + _unitDigGoldLv.ToString();
        _labelUnitSpeedLv.text = "Level " + _unitSpeedLv.ToString();
        _labelUnitDigTimeLv.text = "Level " + _unitDigTimeLv.ToString();
        _labelUnitCriRateLv.text = "Level " + _unitCriRateLv.ToString();
        _labelSkillCooltimeLv.text = "Level " + _skillCooltimeLv.ToString();
        _labelHomeLevelLv.text = "Level " + _homeLevelLv.ToString();
        _labelFeverChargeLv.text = "Level " + _feverChargeLv.ToString();

        // Cost labels can only be filled after their references are found above. They already
        // include the combined cost factor computed earlier.
        AllNeedGoldCount();
        BuffUiInfo();

        _ingameLabel[0].text = _unitDigGold.ToString();
        _ingameLabel[1].text = _tapGold.ToString();
        // Hands the derived skill cooltime value to the button component, which is the only
        // consumer of it.
        _bnSkill._speed = _skillCooltime;

        _unitOverCount = 0;
        _isUnitOverCount = false;

        // These lookups come last. SpawnUnit and BgmCall, both started from Start, read
        // _heroObjGroup and _soundDataAssetLink.
        _heroObjGroup = GameObject.Find("Unit_Hero_Group").GetComponent<ObjectLink>();
        _soundDataAssetLink = GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>();
        _audio = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Stops the device from dimming or sleeping while the game is running.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(SpawnUnit());
        // Both calls go by method name through SendMessage. RebirthInfo builds the text from the
        // rebirth values computed in Awake.
        RebirthMgr._rebirthMgr.SendMessage("CanRebirthCheck");
        RebirthMgr._rebirthMgr.SendMessage("CallRebirthInfo", RebirthInfo());
        BgmCall();
        StartCoroutine(ShowTutorialTap());
        // Self-restarting loop that pays gold once per second for the whole life of this
        // component.
        StartCoroutine(SubmitHeroCountGold());
    }

    /// <summary>
    /// Pays one dig cycle. _unitDigGold already contains the earn multiplier, so no further buff is
    /// applied here.
    /// </summary>
    public void SubmitGold()
    {
        BigNumberAdd(_unitDigGold);
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();

        // Assigning transform.parent keeps the world transform, so scale and position are reset in
        // local space afterwards to sit the effect correctly in the panel.
        GameObject _clone = Instantiate(_eventFx[1]);
        _clone.transform.parent = GameObject.Find("Panel_Main").transform;
        _clone.transform.localScale = new Vector3(1, 1, 1);
        _clone.transform.localPosition = new Vector3(0, 300, 0);
        _clone.SetActive(true);
    }

    IEnumerator SubmitGoldOverUnit()
    {
        // Cycle length for units past the cap. With dig-time level 0 (3 s) and speed level 0 the
        // delay is 3 + 10 * 2 = 23 s. At speed level 100 the bonus term is 0, leaving only the dig
        // time. Higher levels make it negative, and the clamp below keeps one second as the floor.
        float _delayTime = _unitDigTime + ((10 - _unitSpeedLv * 0.1f) * 2.0f);

        if (_delayTime < 1)
        {
            _delayTime = 1;
        }

        yield return new WaitForSeconds(_delayTime);
        // One payout covers all units beyond the on-screen hundred. For example, 30 extra units
        // with 40 dig gold add 1,200.
        long _overUnitDigGold = _unitOverCount * _unitDigGold;
        BigNumberAdd(_overUnitDigGold);
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();
        // Restarts instead of looping, so the delay and payout are recomputed from the current
        // upgrade levels on every cycle.
        StartCoroutine(SubmitGoldOverUnit());
    }

    /// <summary>
    /// Adds tap gold without writing PlayerPrefs. The amount is persisted by the next path that
    /// saves both parts, such as the one-second loop.
    /// </summary>
    public void SubmitTapGold()
    {
        BigNumberAdd(_tapGold);
        MyGoldToTextLabel();

        GameObject _clone = Instantiate(_eventFx[2]);
        _clone.transform.parent = GameObject.Find("Panel_Main").transform;
        _clone.transform.localScale = new Vector3(1, 1, 1);
        _clone.transform.localPosition = new Vector3(-10, 330, 0);
        _clone.SetActive(true);
    }

    IEnumerator SubmitHeroCountGold()
    {
        yield return new WaitForSeconds(1);
        // Integer division halves the product, so 5 units with 3 tap gold pay 7 per second. With
        // no units or no home level the result is 0, which the check below raises to 1.
        long _oneSecHeroCountGold = (_unitCount * _tapGold) / 2;

        if (_oneSecHeroCountGold < 1)
        {
            _oneSecHeroCountGold = 1;
        }

        BigNumberAdd(_oneSecHeroCountGold);
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();
        StartCoroutine(SubmitHeroCountGold());
    }

    /// <summary>
    /// No balance check is done here. Callers test CanGoldSpend first, because BigNumberSubtract
    /// would otherwise push _myGoldB below zero.
    /// </summary>
    public void SpendGold(long _value)
    {
        BigNumberSubtract(_value);
        MyGoldToTextLabel();
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
    }

    /// <summary>
    /// No balance check is done here either. The ruby shop handlers compare the cost with _myRuby
    /// before calling.
    /// </summary>
    public void SpendRuby(long _value)
    {
        _myRuby -= _value;
        PlayerPrefs.SetString("MyRuby", _myRuby.ToString());
        _labelMyRuby.text = _myRuby.ToString("###,###");
        if (_myRuby == 0)
        {
            _labelMyRuby.text = "0";
        }
    }

    /// <summary>
    /// Every upgrade and buff purchase calls this with 1. Each call saves the new level and asks
    /// RebirthMgr to recheck eligibility.
    /// </summary>
    public void MyLevelUp(int _value)
    {
        _myLevel += _value;
        PlayerPrefs.SetString("MyLevelLong", _myLevel.ToString());
        _labelMyLevel.text = "Lv." + _myLevel.ToString("###,###");
        RebirthMgr._rebirthMgr.SendMessage("CanRebirthCheck");

        // The achievement is only updated while the level is below 100000.
        if (_myLevel < 100000)
        {
            AchieveMgr._achieveMgr.CheckAchieveData(0, (int)_myLevel);
        }

        // While GameMgr._rateIt is false, the rating popup is requested on every level-up from
        // level 110 onward.
        if (GameMgr._gameMgr._rateIt == false)
        {
            if (_myLevel > 109)
            {
                GameObject.Find("RatePopupMgr").SendMessage("OpenRatePopup");
            }
        }
    }

    /// <summary>
    /// Parameterless overload, separate from the FeverCharge(int) stat formula. At fever-charge
    /// level 1 each call adds 0.5, so 200 calls fill the gauge. At level 0 it adds nothing and
    /// never fills.
    /// </summary>
    public void FeverCharge()
    {
        _feverCount += _feverCharge;
        _labelFeverCount.text = _feverCount.ToString();

        // Any overshoot above 100 is dropped, because the gauge is reset to 0 rather than reduced
        // by 100.
        if (_feverCount >= 100)
        {
            // 10 units with 40 dig gold give 400. SubmitEventGold multiplies it by the earn
            // multiplier again, but the message shows the 400.
            long _feverGold = _unitCount * _unitDigGold;
            SubmitEventGold(_feverGold);
            _feverCount = 0;
            _labelFeverCount.text = "0";
            StartCoroutine(ShowFeverMessage(_feverGold.ToString("###,###")));
        }
    }

    public void SubmitEventGold(long _value)
    {
        // Event payouts get the combined earn multiplier here. With a multiplier of 3, an event
        // worth 500,000 adds 1,500,000.
        BigNumberAdd(_value * _allBuffEarnGoldUp);
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();
    }

    public void SubmitEventRuby(int _value)
    {
        _myRuby += _value;

        // Rubies have no high part; they are simply capped at _limitGold.
        if (_myRuby > _limitGold)
        {
            _myRuby = _limitGold;
        }

        PlayerPrefs.SetString("MyRuby", _myRuby.ToString());
        _labelMyRuby.text = _myRuby.ToString("###,###");
        if (_myRuby == 0)
        {
            _labelMyRuby.text = "0";
        }
    }

    /// <summary>
    /// Elapsed times under 3 seconds pay nothing. For 100 s with dig gold 4 and 2 units, the value
    /// is 100 * 4 * 2 * 0.5 = 400; it is multiplied by the earn multiplier when added, but the
    /// message shows 400.
    /// </summary>
    public void SubmitDelayTimeGold(float _delayTime)
    {
        if (_delayTime >= 3)
        {
            long _value = (long)(_delayTime * _unitDigGold * _unitCount * 0.5f);
            BigNumberAdd(_value * _allBuffEarnGoldUp);
            PlayerPrefs.SetString("MyGold", _myGold.ToString());
            PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
            MyGoldToTextLabel();
            StartCoroutine(ShowDelayTimeGoldMessage(_value.ToString("###,###")));
        }
    }

    IEnumerator SpawnUnit()
    {
        // Takes a snapshot of the count, so units bought during the staggered spawn are handled by
        // UnitCountAdd and not spawned twice.
        long _cloneUnitCount = _unitCount;
        yield return new WaitForSeconds(1);

        int _i = 0;
        while (_i < _cloneUnitCount)
        {
            // Only the first 100 units are instantiated, 0.3 to 0.5 s apart. With 130 units, 100
            // appear and _unitOverCount becomes 30.
            if (_i < 100)
            {
                yield return new WaitForSeconds(Random.Range(0.3f, 0.5f));
                _unitObj = RandomHeroObjCall();
                GameObject _clone = Instantiate(_unitObj);
                _clone.name = "Unit_" + _i.ToString();
                _clone.tag = "Hero";
                _clone.GetComponent<UnitMove>().enabled = true;
                _clone.SetActive(true);
            }
            else
            {
                _unitOverCount++;
            }

            _i++;
        }

        // Starts the over-cap payout once, and only if the snapshot went past the cap.
        if (_unitOverCount > 0 && _isUnitOverCount == false)
        {
            _isUnitOverCount = true;
            StartCoroutine(SubmitGoldOverUnit());
        }
    }

    /// <summary>
    /// Pattern shared by all eight gold upgrades: the cost comes from the current level, is checked
    /// and spent, then the level rises, is saved, the stat is recomputed, and labels, message,
    /// effect, player level and sound follow. At the level cap nothing happens; without enough gold
    /// only the shortage message appears.
    /// </summary>
    void UnitCountAdd()
    {
        if (_unitCountLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_unitCountLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _unitCountLv++;
                PlayerPrefs.SetInt("UnitCount", _unitCountLv);
                _unitCount = UnitCount(_unitCountLv);

                // Because UnitCount returns the level, the 101st unit and every later one is only
                // counted toward the over-cap payout.
                if (_unitCount <= 100)
                {
                    _unitObj = RandomHeroObjCall();
                    GameObject _clone = Instantiate(_unitObj);
                    _clone.tag = "Hero";
                    _clone.GetComponent<UnitMove>().enabled = true;
                    _clone.SetActive(true);
                }
                else if (_unitCount > 100)
                {
                    _unitOverCount++;

                    if (_isUnitOverCount == false)
                    {
                        _isUnitOverCount = true;
                        StartCoroutine(SubmitGoldOverUnit());
                    }
                }

                _labelUnitCountLv.text = "Level " + _unitCountLv.ToString();
                // The cost label now shows the price of the next level, which is computed from the
                // just-raised level.
                _labelUnitCountGold.text = LevelupGoldCount(_unitCountLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_0"];
                StartCoroutine(ShowLevelupMessage(_kind, _unitCountLv.ToString(), _kind, _unitCount.ToString()));
                LevelupFxEvent(0);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void UnitSpeedUp()
    {
        if (_unitSpeedLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_unitSpeedLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _unitSpeedLv++;
                PlayerPrefs.SetInt("UnitSpeed", _unitSpeedLv);
                _unitSpeed = UnitSpeed(_unitSpeedLv);
                // Listeners re-read the new speed. Dig gold, dig time and crit rate raise the same
                // event after their upgrades.
                _stateChange();
                _labelUnitSpeedLv.text = "Level " + _unitSpeedLv.ToString();
                _labelUnitSpeedGold.text = LevelupGoldCount(_unitSpeedLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_1"];
                StartCoroutine(ShowLevelupMessage(_kind, _unitSpeedLv.ToString(), _kind, _unitSpeed.ToString()));
                LevelupFxEvent(1);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void UnitDigGoldUp()
    {
        if (_unitDigGoldLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_unitDigGoldLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _unitDigGoldLv++;
                PlayerPrefs.SetInt("UnitDigGold", _unitDigGoldLv);
                _unitDigGold = UnitDigGold(_unitDigGoldLv);
                _stateChange();
                _labelUnitDigGoldLv.text = "Level " + _unitDigGoldLv.ToString();
                _labelUnitDigGoldGold.text = LevelupGoldCount(_unitDigGoldLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_2"];
                StartCoroutine(ShowLevelupMessage(_kind, _unitDigGoldLv.ToString(), _kind, _unitDigGold.ToString()));
                LevelupFxEvent(2);
                // Dig gold is also shown in game, so the label is refreshed along with the upgrade
                // labels.
                _ingameLabel[0].text = _unitDigGold.ToString();
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void UnitDigTimeUp()
    {
        if (_unitDigTimeLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_unitDigTimeLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _unitDigTimeLv++;
                PlayerPrefs.SetInt("UnitDigTime", _unitDigTimeLv);
                _unitDigTime = UnitDigTime(_unitDigTimeLv);
                _stateChange();
                _labelUnitDigTimeLv.text = "Level " + _unitDigTimeLv.ToString();
                _labelUnitDigTimeGold.text = LevelupGoldCount(_unitDigTimeLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_3"];
                StartCoroutine(ShowLevelupMessage(_kind, _unitDigTimeLv.ToString(), _kind, _unitDigTime.ToString()));
                LevelupFxEvent(3);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void UnitCriRateUp()
    {
        if (_unitCriRateLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_unitCriRateLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _unitCriRateLv++;
                PlayerPrefs.SetInt("UnitCriRate", _unitCriRateLv);
                _unitCriRate = UnitCriRate(_unitCriRateLv);
                _stateChange();
                _labelUnitCriRateLv.text = "Level " + _unitCriRateLv.ToString();
                _labelUnitCriRateGold.text = LevelupGoldCount(_unitCriRateLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_4"];
                // Crit rate is shown as a percentage: level 10 gives 5 + 2 = 7%.
                StartCoroutine(ShowLevelupMessage(_kind, _unitCriRateLv.ToString(), _kind, _unitCriRate.ToString() + "%"));
                LevelupFxEvent(4);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void SkillCooltimeDown()
    {
        if (_skillCooltimeLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_skillCooltimeLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _skillCooltimeLv++;
                PlayerPrefs.SetInt("SkillCooltime", _skillCooltimeLv);
                _skillCooltime = SkillCooltime(_skillCooltimeLv);
                // Skill cooltime is not used here at all; the button component reads it through
                // _speed.
                _bnSkill._speed = _skillCooltime;
                _labelSkillCooltimeLv.text = "Level " + _skillCooltimeLv.ToString();
                _labelSkillCooltimeGold.text = LevelupGoldCount(_skillCooltimeLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_5"];
                StartCoroutine(ShowLevelupMessage(_kind, _skillCooltimeLv.ToString(), _kind, _skillCooltime.ToString() + "sec"));
                LevelupFxEvent(5);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void HomeLevelUp()
    {
        if (_homeLevelLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_homeLevelLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _homeLevelLv++;
                PlayerPrefs.SetInt("HomeLevel", _homeLevelLv);
                _homeLevel = HomeLevel(_homeLevelLv);
                // Tap gold is refreshed from the new home value so taps pay the upgraded amount at
                // once.
                _tapGold = _homeLevel;
                _ingameLabel[1].text = _tapGold.ToString();
                _labelHomeLevelLv.text = "Level " + _homeLevelLv.ToString();
                _labelHomeLevelGold.text = LevelupGoldCount(_homeLevelLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_6"];
                StartCoroutine(ShowLevelupMessage(_kind, _homeLevelLv.ToString(), _kind, _homeLevel.ToString()));
                LevelupFxEvent(6);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    void FeverChargeUp()
    {
        if (_feverChargeLv < _stateMaxLevel)
        {
            long _goldValue = LevelupGoldCount(_feverChargeLv);

            if (_systemMgr.CanGoldSpend(_goldValue) == true)
            {
                SpendGold(_goldValue);
                _feverChargeLv++;
                PlayerPrefs.SetInt("FeverCharge", _feverChargeLv);
                _feverCharge = FeverCharge(_feverChargeLv);
                _labelFeverChargeLv.text = "Level " + _feverChargeLv.ToString();
                _labelFeverChargeGold.text = LevelupGoldCount(_feverChargeLv).ToString("###,###");
                string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_7"];
                StartCoroutine(ShowLevelupMessage(_kind, _feverChargeLv.ToString(), _kind, _feverCharge.ToString()));
                LevelupFxEvent(7);
                MyLevelUp(1);
                SoundPlayLevelup();
            }
            else
            {
                StartCoroutine(ShowGoldLessMessage());
            }
        }
    }

    /// <summary>
    /// Bought with rubies and capped at level 6. BuffEarnGoldUpLvupGoldCount only prices levels 1
    /// to 5, so any other level would cost 0.
    /// </summary>
    void BuffUpEarnGoldUp()
    {
        int _buffEarnGoldUpLvupGold = BuffEarnGoldUpLvupGoldCount(_buffEarnGoldUpLv);

        // The cap test is repeated in the else-if, so at level 6 neither branch runs and no
        // shortage message appears.
        if (_buffEarnGoldUpLvupGold <= _myRuby && _buffEarnGoldUpLv < 6)
        {
            SpendRuby(_buffEarnGoldUpLvupGold);
            _buffEarnGoldUpLv++;
            PlayerPrefs.SetInt("BuffEarnGoldUp", _buffEarnGoldUpLv);
            _buffEarnGoldUp = BuffEarnGoldUp(_buffEarnGoldUpLv);
            _allBuffEarnGoldUp = AllBuffEarnGoldUp();
            // Dig gold and home level have the earn multiplier baked in, so both are recomputed
            // here for the new multiplier to take effect.
            _unitDigGold = UnitDigGold(_unitDigGoldLv);
            _ingameLabel[0].text = _unitDigGold.ToString();
            _homeLevel = HomeLevel(_homeLevelLv);
            _tapGold = _homeLevel;
            _ingameLabel[1].text = _tapGold.ToString();
            BuffUiInfo();
            // Closes the shop by sending OnClick to its close button, the same way the other shop
            // handlers do.
            GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
            MyLevelUp(1);
            string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"];
            string _additional = LanguageDataLoad._languageDataLoad._languageDb["TRANS_43"];
            // Going from level 2 to 3 shows "x3", because the earn multiplier equals the level.
            StartCoroutine(ShowLevelupMessage(_kind + " " + _additional, _buffEarnGoldUpLv.ToString(), _kind, "x" + _buffEarnGoldUp.ToString()));
        }
        else if (_buffEarnGoldUpLv < 6)
        {
            StartCoroutine(ShowGoldLessMessage());
        }
    }

    void BuffUpLvupGoldDown()
    {
        int _buffLvupGoldDownLvupGold = BuffLvupGoldDownLvupGoldCount(_buffLvupGoldDownLv);

        if (_buffLvupGoldDownLvupGold <= _myRuby && _buffLvupGoldDownLv < 6)
        {
            SpendRuby(_buffLvupGoldDownLvupGold);
            _buffLvupGoldDownLv++;
            PlayerPrefs.SetInt("BuffLvupGoldDown", _buffLvupGoldDownLv);
            _buffLvupGoldDown = BuffLvupGoldDown(_buffLvupGoldDownLv);
            _allBuffLvupGoldDown = AllBuffLvupGoldDown();
            // Every upgrade price scales with the combined cost factor, so all eight cost labels
            // are redrawn.
            AllNeedGoldCount();
            BuffUiInfo();
            GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
            MyLevelUp(1);
            // Level 3 gives a factor of 0.7, so the message reports 30%. The text comes from the
            // float, not a fixed format.
            string _perStr = ((1.0f - BuffLvupGoldDown(_buffLvupGoldDownLv)) * 100.0f).ToString();
            string _kind = LanguageDataLoad._languageDataLoad._languageDb["TRANS_41"];
            StartCoroutine(ShowLevelupMessage(_kind, _buffLvupGoldDownLv.ToString(), _kind, _perStr + "%"));
        }
        else if (_buffLvupGoldDownLv < 6)
        {
            StartCoroutine(ShowGoldLessMessage());
        }
    }

    void BuyGoldA()
    {
        // 5 rubies for 500,000 gold. SubmitEventGold applies the earn multiplier, while the
        // message shows the base amount.
        long _rubySpendGold = 5;
        long _goldValue = 500000;

        if (_rubySpendGold <= _myRuby)
        {
            SpendRuby(_rubySpendGold);
            SubmitEventGold(_goldValue);
            GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
            string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_55"];
            StartCoroutine(ShowAssetAddMessage(_what, _goldValue));
        }
        else
        {
            StartCoroutine(ShowGoldLessMessage());
        }
    }

    void BuyGoldB()
    {
        // 20 rubies for 10,000,000 gold, multiplied in the same way as BuyGoldA.
        long _rubySpendGold = 20;
        long _goldValue = 10000000;

        if (_rubySpendGold <= _myRuby)
        {
            SpendRuby(_rubySpendGold);
            SubmitEventGold(_goldValue);
            GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
            string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_55"];
            StartCoroutine(ShowAssetAddMessage(_what, _goldValue));
        }
        else
        {
            StartCoroutine(ShowGoldLessMessage());
        }
    }

    /// <summary>
    /// Adds 100 rubies directly without spending anything here, then closes the shop and shows the
    /// amount.
    /// </summary>
    void BuyRubyA()
    {
        int _rubyValue = 100;
        SubmitEventRuby(_rubyValue);
        GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
        string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
        StartCoroutine(ShowAssetAddMessage(_what, _rubyValue));
    }

    void BuyRubyB()
    {
        // Same flow as BuyRubyA with 1,500 rubies.
        int _rubyValue = 1500;
        SubmitEventRuby(_rubyValue);
        GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
        string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
        StartCoroutine(ShowAssetAddMessage(_what, _rubyValue));
    }

    void BuyFreeRuby()
    {
        // Same flow with a single ruby.
        int _rubyValue = 1;
        SubmitEventRuby(_rubyValue);
        GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
        string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
        StartCoroutine(ShowAssetAddMessage(_what, _rubyValue));
    }

    /// <summary>
    /// Skill effect: 100 ticks, 0.2 s apart, each adding one tap payout. The countdown sent to the
    /// button starts at 20 and drops by 0.2 per tick, so the effect lasts about 20.2 s.
    /// </summary>
    IEnumerator SkillEvent()
    {
        _bnSkill.SendMessage("ButtonDisable");
        float _time = 20;
        float _delay = 0.2f;
        _bnSkill.SendMessage("SkillDuringTimeUpdate", _time);
        yield return new WaitForSeconds(0.2f);

        int _i = 0;
        while (_i < 100)
        {
            BigNumberAdd(_tapGold);

            if (_myGold > _limitGold)
            {
                _myGold = _limitGold;
            }

            MyGoldToTextLabel();
            _ingameLabel[1].text = _tapGold.ToString();
            GameObject _clone = Instantiate(_eventFx[2]);
            _clone.transform.parent = GameObject.Find("Panel_Main").transform;
            _clone.transform.localScale = new Vector3(1, 1, 1);
            _clone.transform.localPosition = new Vector3(20, 330, 0);
            _clone.SetActive(true);
            yield return new WaitForSeconds(_delay);
            _time -= _delay;
            _bnSkill.SendMessage("SkillDuringTimeUpdate", _time);

            // Gold is saved once after the eleventh tick and again at the end. Ticks in between
            // are only kept in memory.
            if (_i == 10)
            {
                PlayerPrefs.SetString("MyGold", _myGold.ToString());
                PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
            }

            _i++;
        }
        PlayerPrefs.SetString("MyGold", _myGold.ToString());
        PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        // The button is disabled at the start, and its cooldown only restarts after all 100 ticks.
        _bnSkill.SendMessage("CooltimeRestart");
    }

    /// <summary>
    /// Message boxes are shown by moving them into view and, two seconds later, far off-screen,
    /// never by deactivating them. A second call within that time replaces the text, and the first
    /// call's timer still hides the box.
    /// </summary>
    IEnumerator ShowLevelupMessage(string _kind, string _lv, string _kindInfo, string _value)
    {
        string _levelupText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_62"];
        _labelLevelupMessage.text = _kind + " " + _levelupText + " Lv." + _lv;
        _labelLevelupMessage.text += "\n" + _kindInfo + " : " + _value;
        _levelupMessageGroup.transform.localPosition = new Vector3(0, 245, 0);
        yield return new WaitForSeconds(2);
        _levelupMessageGroup.transform.localPosition = new Vector3(0, 900, 0);
    }

    IEnumerator ShowFeverMessage(string _value)
    {
        string _earnGold = LanguageDataLoad._languageDataLoad._languageDb["TRANS_58"];
        _labelFeverMessage.text = _value + " " + _earnGold;
        _feverMessageGroup.transform.localPosition = new Vector3(0, 435, 0);
        yield return new WaitForSeconds(2);
        _feverMessageGroup.transform.localPosition = new Vector3(0, 1100, 0);
    }

    IEnumerator ShowSkillMessage(string _value)
    {
        _labelSkillMessage.text = "모든 용사들을 전멸시켰습니다.!\n";
        _labelSkillMessage.text += "보상으로 " + _value + " 금화를 획득하였습니다.";
        _skillMessageGroup.transform.localPosition = new Vector3(0, 65, 0);
        yield return new WaitForSeconds(2);
        _skillMessageGroup.transform.localPosition = new Vector3(0, 1500, 0);
    }

    IEnumerator ShowDelayTimeGoldMessage(string _value)
    {
        _labelDelayTimeGold.text = _value;
        _labelDelayTimeGold.transform.localPosition = new Vector3(0, 230, 0);
        yield return new WaitForSeconds(2);
        _labelDelayTimeGold.transform.localPosition = new Vector3(0, 1700, 0);
    }

    IEnumerator ShowGoldLessMessage()
    {
        _goldLessMessageGroup.transform.localPosition = new Vector3(0, 10, 0);
        yield return new WaitForSeconds(2);
        _goldLessMessageGroup.transform.localPosition = new Vector3(0, 1300, 0);
    }

    IEnumerator ShowAssetAddMessage(string _what, long _value)
    {
        _labelAssetAddMessage.text = _value.ToString("###,###") + " " + _what;
        // Relies on a SpringPosition on the label. Enabling it makes the label glide to the new
        // target; the first target brings it in and the second sends it out to the left.
        SpringPosition _springObj = _labelAssetAddMessage.GetComponent<SpringPosition>();
        _springObj.target = new Vector3(0, 230, 0);
        _springObj.enabled = true;
        yield return new WaitForSeconds(2);
        _springObj.target = new Vector3(-1500, 230, 0);
        _springObj.enabled = true;
    }

    /// <summary>
    /// Drops the level-up effect at the upgrade button chosen by index, using _eventFx[0] under
    /// ButtonGroup_Down.
    /// </summary>
    void LevelupFxEvent(int _what)
    {
        GameObject _clone = Instantiate(_eventFx[0]);
        _clone.transform.parent = GameObject.Find("ButtonGroup_Down").transform;
        _clone.transform.localScale = new Vector3(1, 1, 1);
        _clone.transform.localPosition = _levelupBn[_what].transform.localPosition;
        _clone.SetActive(true);
    }

    /// <summary>
    /// The tap hint is moved away and deactivated three seconds after start.
    /// </summary>
    IEnumerator ShowTutorialTap()
    {
        yield return new WaitForSeconds(3);
        _tutorialTap.transform.localPosition = new Vector3(0, 1900, 0);
        _tutorialTap.SetActive(false);
    }

    /// <summary>
    /// Exactly one unit per level, so level 130 means 130 units.
    /// </summary>
    int UnitCount(int _lv)
    {
        return _lv;
    }

    /// <summary>
    /// The bonus is the number of digits in the level. Level 12 with multiplier 1 gives 12 * 2 * 2
    /// = 48, and level 0 gives 0. The int part peaks at 99999 * 2 * 5 = 999,990 before widening to
    /// long.
    /// </summary>
    long UnitDigGold(int _lv)
    {
        int _bonus = _lv.ToString().Length;
        return _lv * 2 * _bonus * _allBuffEarnGoldUp;
    }

    float UnitSpeed(int _lv)
    {
        // Level 10 gives 0.2.
        return 0.1f + (_lv * 0.01f);
    }

    float UnitDigTime(int _lv)
    {
        float _state = 0;
        // Falls by 0.015 s per level from 3 s and reaches 0 at level 200. The clamp keeps it at 0
        // beyond that.
        _state = 3 - (_lv * 0.015f);

        if (_state < 0)
        {
            _state = 0;
        }

        return _state;
    }

    float UnitCriRate(int _lv)
    {
        // Level 10 gives 7, which the upgrade message shows as a percentage.
        return 5 + _lv * 0.2f;
    }

    long HomeLevel(int _lv)
    {
        // Same digit bonus as dig gold but without the factor 2. Level 25 with multiplier 1 gives
        // 25 * 2 = 50 tap gold.
        int _bonus = _lv.ToString().Length;
        return _lv * _bonus * _allBuffEarnGoldUp;
    }

    float FeverCharge(int _lv)
    {
        // Level 4 gives 2 per charge, so 50 calls fill the fever gauge.
        return _lv * 0.5f;
    }

    float SkillCooltime(int _lv)
    {
        // Level 0 gives 0.01 and level 10 gives 0.06.
        return 0.01f + _lv * 0.005f;
    }

    /// <summary>
    /// Piecewise price: level 1 costs 3, level 2 costs 20, levels 3 to 14 double from 40 up to
    /// 81,920, and from level 15 the price is 43 * level^3 (145,125 at level 15). Level 0 falls to
    /// the cubic branch and costs 0. Near the cap, 99999 costs about 4.3e16, above _cutNumber, so
    /// CanGoldSpend takes its large-value branch.
    /// </summary>
    long LevelupGoldCount(int _lv)
    {
        long _lv2 = _lv;
        long _count = 0;

        if (_lv == 1)
        {
            _count = (long)(3 * _allBuffLvupGoldDown);
        }
        else if (_lv == 2)
        {
            _count = (long)(20 * _allBuffLvupGoldDown);
        }
        else if (_lv > 2 && _lv <= 14)
        {
            // Mathf.Pow works in float, so the power of two is computed in single precision before
            // the cast back to long.
            _count = (long)((20 * Mathf.Pow(2, (_lv2 - 2))) * _allBuffLvupGoldDown);
        }
        else
        {
            _count = (long)(_lv2 * _lv2 * _lv2 * 43 * _allBuffLvupGoldDown);
        }

        return _count;
    }

    /// <summary>
    /// Ruby prices for the earn buff, for levels 1 to 5 only; every other level, 0 included, costs
    /// 0.
    /// </summary>
    int BuffEarnGoldUpLvupGoldCount(int _lv)
    {
        int _count = 0;

        if (_lv == 1)
        {
            _count = 50;
        }
        else if (_lv == 2)
        {
            _count = 100;
        }
        else if (_lv == 3)
        {
            _count = 200;
        }
        else if (_lv == 4)
        {
            _count = 500;
        }
        else if (_lv == 5)
        {
            _count = 1000;
        }

        return _count;
    }

    /// <summary>
    /// Ruby prices for the cost buff. It has the same shape as the earn table with smaller numbers
    /// and also returns 0 outside levels 1 to 5.
    /// </summary>
    int BuffLvupGoldDownLvupGoldCount(int _lv)
    {
        int _count = 0;

        if (_lv == 1)
        {
            _count = 20;
        }
        else if (_lv == 2)
        {
            _count = 50;
        }
        else if (_lv == 3)
        {
            _count = 100;
        }
        else if (_lv == 4)
        {
            _count = 200;
        }
        else if (_lv == 5)
        {
            _count = 500;
        }

        return _count;
    }

    /// <summary>
    /// The earn multiplier equals the level.
    /// </summary>
    int BuffEarnGoldUp(int _lv)
    {
        return _lv;
    }

    /// <summary>
    /// Level 1 means no discount (1.0). From level 2 the factor is 1 - 0.1 * level, so it goes from
    /// 1.0 straight to 0.8, then 0.5 at level 5 and 0.4 at level 6. Level 0 or below returns 0,
    /// which makes every upgrade free.
    /// </summary>
    float BuffLvupGoldDown(int _lv)
    {
        float _num = 0;

        if (_lv == 1)
        {
            _num = 1;
        }
        else if (_lv > 1)
        {
            _num = 1f - (0.1f * _lv);
        }

        return _num;
    }

    int RebirthEarnGoldUp(int _lv)
    {
        return _lv;
    }

    /// <summary>
    /// Same shape as BuffLvupGoldDown with 1% steps: level 2 gives 0.98 and level 10 gives 0.90.
    /// </summary>
    float RebirthLvupGoldDown(int _lv)
    {
        float _num = 0;

        if (_lv == 1)
        {
            _num = 1;
        }
        else if (_lv > 1)
        {
            _num = 1f - (0.01f * _lv);
        }

        return _num;
    }

    long AllBuffEarnGoldUp()
    {
        long _num = 0;

        // If either source is 1, the product equals the other value (buff 3, rebirth 1 gives 3).
        // Otherwise the two are added, so buff 3 and rebirth 4 give 7, not 12.
        if (_buffEarnGoldUp == 1 || _rebirthEarnGoldUp == 1)
        {
            _num = _buffEarnGoldUp * _rebirthEarnGoldUp;
        }
        else
        {
            _num = _buffEarnGoldUp + _rebirthEarnGoldUp;
        }

        return _num;
    }

    float AllBuffLvupGoldDown()
    {
        // The factors multiply: 0.8 from the shop and 0.98 from rebirth make prices 78.4% of base.
        return _buffLvupGoldDown * _rebirthLvupGoldDown;
    }

    /// <summary>
    /// Redraws all eight "next price" labels. It is run after anything that changes the cost
    /// factor.
    /// </summary>
    void AllNeedGoldCount()
    {
        _labelUnitCountGold.text = LevelupGoldCount(_unitCountLv).ToString("###,###");
        _labelUnitDigGoldGold.text = LevelupGoldCount(_unitDigGoldLv).ToString("###,###");
        _labelUnitSpeedGold.text = LevelupGoldCount(_unitSpeedLv).ToString("###,###");
        _labelUnitDigTimeGold.text = LevelupGoldCount(_unitDigTimeLv).ToString("###,###");
        _labelUnitCriRateGold.text = LevelupGoldCount(_unitCriRateLv).ToString("###,###");
        _labelSkillCooltimeGold.text = LevelupGoldCount(_skillCooltimeLv).ToString("###,###");
        _labelHomeLevelGold.text = LevelupGoldCount(_homeLevelLv).ToString("###,###");
        _labelFeverChargeGold.text = LevelupGoldCount(_feverChargeLv).ToString("###,###");
    }

    void BuffUiInfo()
    {
        string _buffName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"];
        string _up = LanguageDataLoad._languageDataLoad._languageDb["TRANS_43"];
        string _buffName2 = LanguageDataLoad._languageDataLoad._languageDb["TRANS_44"];
        string _down = LanguageDataLoad._languageDataLoad._languageDb["TRANS_40"];

        // Below the cap, the label shows the ruby price and the value the next level will give. At
        // level 2 that is 100 rubies for x3.
        if (_buffEarnGoldUpLv < 6)
        {
            _labelBuyBuffEarnGoldUpGold.text = BuffEarnGoldUpLvupGoldCount(_buffEarnGoldUpLv).ToString();
            string _nextBuffEarnGoldUp = BuffEarnGoldUp(_buffEarnGoldUpLv + 1).ToString();
            _labelBuyBuffEarnGoldUpInfo.text = _buffName + " x" + _nextBuffEarnGoldUp + " " + _up;
        }

        // At the cap, the price becomes "MAX" and the info line shows the current value rather
        // than a next one.
        if (_buffEarnGoldUpLv >= 6)
        {
            _labelBuyBuffEarnGoldUpGold.text = "MAX";
            string _nextBuffEarnGoldUp = BuffEarnGoldUp(_buffEarnGoldUpLv).ToString();
            _labelBuyBuffEarnGoldUpInfo.text = _buffName + " x" + _nextBuffEarnGoldUp + " " + _up;
        }

        if (_buffLvupGoldDownLv < 6)
        {
            _labelBuyBuffLvupGoldDownGold.text = BuffLvupGoldDownLvupGoldCount(_buffLvupGoldDownLv).ToString();
            string _nextBuffLvupGoldDown = ((1.0f - BuffLvupGoldDown(_buffLvupGoldDownLv + 1)) * 100.0f).ToString();
            _labelBuyBuffLvupGoldDownInfo.text = _buffName2 + " " + _nextBuffLvupGoldDown + "% " + _down;
        }

        if (_buffLvupGoldDownLv >= 6)
        {
            _labelBuyBuffLvupGoldDownGold.text = "MAX";
            string _nextBuffLvupGoldDown = ((1.0f - BuffLvupGoldDown(_buffLvupGoldDownLv)) * 100.0f).ToString();
            _labelBuyBuffLvupGoldDownInfo.text = _buffName2 + " " + _nextBuffLvupGoldDown + "% " + _down;
        }
    }

    /// <summary>
    /// Builds two blocks, the current rebirth state and the next one, joined by an underscore. The
    /// current count shows as _rebirthLv - 1. At _rebirthLv 3 it lists x3 and 3.0% now, and x4 and
    /// 4.0% next; "f1" gives one decimal.
    /// </summary>
    string RebirthInfo()
    {
        string _rebirthName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_32"];
        string _bonus = LanguageDataLoad._languageDataLoad._languageDb["TRANS_38"];
        string _buffName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"];
        string _lvupGoldDown = LanguageDataLoad._languageDataLoad._languageDb["TRANS_41"];
        string _returnInfo = _rebirthName + ": " + (_rebirthLv - 1).ToString() + "\n";
        _returnInfo += _bonus + " " + _buffName + " x" + _rebirthEarnGoldUp.ToString() + " + ";
        _returnInfo += _lvupGoldDown + " " + ((1.0f - _rebirthLvupGoldDown) * 100.0f).ToString("f1") + "%";
        _returnInfo += "_" + _rebirthName + ": " + _rebirthLv.ToString() + "\n";
        _returnInfo += _bonus + " : " + _buffName + " x" + RebirthEarnGoldUp(_rebirthLv + 1).ToString() + " + ";
        _returnInfo += _lvupGoldDown + " " + ((1.0f - RebirthLvupGoldDown(_rebirthLv + 1)) * 100.0f).ToString("f1") + "%";
        return _returnInfo;
    }

    GameObject RandomHeroObjCall()
    {
        // The integer Random.Range excludes its upper bound, so indices 0 to 8 are drawn and
        // _object needs at least nine entries.
        int _randomObj = Random.Range(0, 9);
        return _heroObjGroup._object[_randomObj];
    }

    void BgmCall()
    {
        // Creates a standalone looping music object. Switching it off and on lets the AudioSource,
        // which plays on enable by default, start the clip that was just assigned.
        GameObject _clone = new GameObject("BGM");
        _clone.AddComponent<AudioSource>();
        _clone.GetComponent<AudioSource>().loop = true;
        _clone.GetComponent<AudioSource>().clip = _soundDataAssetLink._soundDataAsset[0];
        _clone.GetComponent<AudioSource>().volume = 0.3f;
        _clone.SetActive(false);
        _clone.SetActive(true);
    }

    void SoundPlayLevelup()
    {
        // Clones the scene template each time and enables its SoundCall, so several level-up
        // sounds can overlap.
        GameObject _soundCallObj = GameObject.Find("Sound_Levelup");
        GameObject _clone = Instantiate(_soundCallObj);
        _clone.GetComponent<SoundCall>().enabled = true;
    }

    void EffectSoundPlay(int _soundNum)
    {
        // All effect sounds share one AudioSource, so starting a new clip cuts off the one
        // playing.
        _audio.clip = _soundDataAssetLink._soundDataAsset[_soundNum];
        _audio.Play();
    }

    void EffectSoundPlayButton()
    {
        _audio.clip = _soundDataAssetLink._soundDataAsset[1];
        _audio.Play();
    }

    /// <summary>
    /// Ends the application through Unity's Application.Quit.
    /// </summary>
    void GameQuit()
    {
        Application.Quit();
    }

    public bool CanGoldSpend(long _value)
    {
        bool _canSpend = false;

        if (_value <= _cutNumber) // [조건문] 계산 하고자 하는 수가 _cutNumber보다 작은 경우
        {
            // For amounts up to _cutNumber, any positive high part already covers the cost, since
            // one unit of it equals _cutNumber. Otherwise the low part must cover it alone.
            if (_myGoldB > 0 || _myGold >= _value)
            {
                _canSpend = true;
            }
            else
            {
                _canSpend = false;
            }
        }
        else // [조건문] 계산 하고자 하는 수가 _cutNumber보다 큰 경우
        {
            // For larger values the B part is compared first. Only on a tie is the remainder
            // checked against _myGold. Example: _value 2.5e15 gives _quotient = 2; with _myGoldB =
            // 2 it needs _myGold >= 5e14.
            long _quotient = _value / _cutNumber;
            if (_quotient < _myGoldB)
            {
                _canSpend = true;
            }
            else if (_quotient == _myGoldB)
            {
                // _quotient is at least 1 in this branch, so the modulus is never zero. It equals
                // _value % _cutNumber.
                long _remainder = _value % (_quotient * _cutNumber);
                if (_remainder <= _myGold)
                {
                    _canSpend = true;
                }
                else
                {
                    _canSpend = false;
                }
            }
            else
            {
                // The cost needs more high units than the player has, so the check fails whatever
                // _myGold holds.
                _canSpend = false;
            }
        }

        return _canSpend;
    }

    /// <summary>
    /// Adds to the two-part total and carries into _myGoldB. With _myGold 9e14 and a value of 2e14,
    /// the sum 1.1e15 carries 1 and leaves 1e14. A sum of exactly _cutNumber takes the else branch
    /// and stays in _myGold.
    /// </summary>
    void BigNumberAdd(long _value)
    {
        long _sum = _myGold + _value;

        if (_sum > _cutNumber) // [조건문] 계산 결과가 _cutNumber보다 큰 경우
        {
            if (_cutNumber >= _value) // [조건문] _cutNumber이 _value보다 크거나 같은 경우
            {
                _myGoldB += ((_myGold + _value) / _cutNumber); // B금화에 몫을 더한다.
                _myGold = ((_myGold + _value) % _cutNumber); // 나머지 A금화에 더한다.
            }
            else // [조건문] _cutNumber이 _value보다 작은 경우
            {
                // For large values, the whole multiples go straight to the high part first. With
                // 2.5e15 added to 8e14, B gains 2 and _myGold becomes 1.3e15; the check below then
                // carries 1 more and leaves 3e14.
                _myGoldB += (_value / _cutNumber); // B금화에 몫을 더한다.
                _myGold += (_value % _cutNumber); // 나머지 A금화에 더한다.

                if (_myGold >= _cutNumber) // [조건문] A금화 값이 자리수를 넘을 경우
                {
                    _myGoldB++; // B금화 값에 +1 한다.
                    _myGold = (_myGold - _cutNumber); // A금화 값은 자리수를 뺀다.
                }
            }
        }
        else // [조건문] 계산 결과가 _cutNumber 보다 작거나 같은 경우
        {
            _myGold += _value; // A금화에 더한다.
        }

        // Only the high part is clamped; the low part stays near or below _cutNumber through the
        // carries above.
        if (_myGoldB > _limitGold)
        {
            _myGoldB = _limitGold;
        }
    }

    /// <summary>
    /// Subtracts from the two-part total by borrowing from _myGoldB. There is no lower bound, so
    /// callers check CanGoldSpend first.
    /// </summary>
    void BigNumberSubtract(long _value)
    {
        if (_myGold < _value) // [조건문] 현재 A금화가 _value보다 작은 경우
        {
            if (_cutNumber >= _value) // [조건문] _cutNumber이 _value보다 크거나 같은 경우
            {
                // Borrow case: with _myGold 1e14, B 2 and a cost of 3e14, B drops to 1 and _myGold
                // becomes 1e14 + 7e14 = 8e14.
                _myGoldB--; // B금화 값에 -1 한다.
                _myGold += (_cutNumber - _value); // A금화 값에 _value를 뺀다.
            }
            else // [조건문] _cutNumber이 _value보다 작은 경우
            {
                // Large cost: with B 5, _myGold 1e14 and a cost of 2.5e15, B drops to 3 and
                // _myGold to -4e14. The fix-up below then borrows once more, giving B 2 and
                // _myGold 6e14.
                _myGoldB -= (_value / _cutNumber); // B금화에 _value / _cutNumber의 몫을 뺀다.
                _myGold -= (_value % _cutNumber); // A금화에 _value / _cutNumber의 나머지 값을 뺀다.

                if (_myGold < 0) // [조건문] A금화 값이 음수값이면
                {
                    _myGoldB--; // B금화 값에 -1 한다.
                    _myGold = (_cutNumber + _myGold); // A금화 값은 자리수만큼 더한다.
                }
            }
        }
        else // [조건문] 현재 A금화가 _value보다 크거나 같은 경우
        {
            _myGold -= _value;
        }
    }

    void MyGoldToTextLabel()
    {
        string _resultBigNumber = string.Empty;

        if (_myGoldB == 0) // [조건문] _myGoldB가 0인경우
        {
            _resultBigNumber = _myGold.ToString("###,###");
        }
        else if (_myGoldB > 0) // [조건문] _myGoldB가 0보다 큰 경우
        {
            // The high part gets ordinary separators, and the low part is zero-padded to fifteen
            // digits after a comma. B 12 and _myGold 3,456 display as 12,000,000,000,003,456.
            _resultBigNumber = _resultBigNumber + (_myGoldB).ToString("###,###") + ",";
            _resultBigNumber += _myGold.ToString(_formatString);
        }

        _labelMyGold.text = _resultBigNumber;
    }

    /// <summary>
    /// Turns a double into a two-decimal number with a suffix, changing unit every factor of 1000:
    /// 1,234,567 becomes "1.23M" and 2.5e15 becomes "2.50P". Values below 1000, negatives included,
    /// get no suffix.
    /// </summary>
    public static string KMBMaker(double num) // [함수] 알파벳 표시기
    {
        string unit = string.Empty;
        double shortNum = 0;

        if (num < 1000) // 0 ~ 1000 미만 일 경우
        {
            shortNum = num;
            unit = string.Empty;
        }
        else if (num >= 1000 && num < 1000000) // 1000 ~ 100만 미만 일 경우
        {
            shortNum = (num / 1000.0);
            unit = "K";
        }
        else if (num >= 1000000 && num < 1000000000) // 100만 ~ 10억 미만 일 경우
        {
            shortNum = (num / 1000000.0);
            unit = "M";
        }
        else if (num >= 1000000000 && num < 1000000000000) // 10억 ~ 1조 미만 일 경우
        {
            shortNum = (num / 1000000000.0);
            unit = "B";
        }
        else if (num >= 1000000000000 && num < 1000000000000000) // 1조 ~ 1000조 미만 일 경우
        {
            shortNum = (num / 1000000000000.0);
            unit = "T";
        }
        else if (num >= 1000000000000000 && num < 1000000000000000000) // 1000조 ~ 100경 미만 일 경우
        {
            shortNum = (num / 1000000000000000.0);
            unit = "P";
        }
        else if (num >= 1000000000000000000 && num < 1000000000000000000000.0) // 100경 ~ 10해 미만 일 경우
        {
            shortNum = (num / 1000000000000000000.0);
            unit = "E";
        }
        else if (num >= 1000000000000000000000.0 && num < 1000000000000000000000000.0) // 10해 ~ 1자 미만 일 경우
        {
            shortNum = (num / 1000000000000000000000.0);
            unit = "Z";
        }
        else // 그 이상 일 경우
        {
            // Anything from 10^24 up is divided by 10^24 and tagged Y, however large it is.
            shortNum = (num / 1000000000000000000000000.0);
            unit = "Y";
        }        

        return shortNum.ToString("f2") + unit;
    }
}
