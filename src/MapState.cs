/*
 * Drives one map card. Start loads three texts, then MapStateStart reads the map's level and the
 * selected map from PlayerPrefs. A locked card shows its unlock cost. An unlocked card sums gold
 * over its owned dungeon slots and starts a repeating gold effect. Level-up and dungeon-open
 * messages adjust the running totals without rescanning the slots. MapChange saves the selection
 * and enables PreLoading, and MapUnLock spends gold and then reruns MapStateStart. MapClick resets
 * all five cards before showing this card's outline and button.
 */
using UnityEngine;
using System.Collections;

public class MapState : MonoBehaviour
{
    public UILabel _labelMapName;
    public UILabel _labelMapInfo;
    public UILabel _labelGetGoldInfo;
    public UILabel _labelMapOpenGold;
    public UILabel _labelFxGetGold;
    public GameObject _mapOutline;
    public GameObject _lockGroup;
    public GameObject _fxMapGetGold;
    public GameObject _bnReload;
    public GameObject _iconIsSelectMap;
    public GameObject _bnUnlock;
    public GameObject _imgMap;
    public int _mapId;
    public int _mapLv;
    public string _mapName;
    /// <summary>
    /// Running total of gold from owned slots, rebuilt by MapInfoCall and adjusted incrementally
    /// afterwards.
    /// </summary>
    public long _mapGetGold;

    int _selectMap;
    long _mapUnlockGold;
    int _openDungeonCount;
    string _infoText;
    string _infoTextB;
    string _infoTextC;
    /// <summary>
    /// Set once a FxGetGold loop is running and never cleared, so each card runs at most one loop.
    /// </summary>
    bool _isFxGetGold;

    void Awake()
    {
    }

    void Start()
    {
        _infoText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"];
        _infoTextB = LanguageDataLoad._languageDataLoad._languageDb["TRANS_149"];
        _infoTextC = LanguageDataLoad._languageDataLoad._languageDb["TRANS_148"];
        MapStateStart();
    }

    void MapStateStart()
    {   
        //초기화
        _openDungeonCount = 0;
        _mapGetGold = 0;

        _mapLv = PlayerPrefs.GetInt("MapLv_" + _mapId.ToString());
        _selectMap = PlayerPrefs.GetInt("SeleteMap");
        if (_mapId == _selectMap)
        {
            _iconIsSelectMap.SetActive(true);
        }
        // 이름 불러오기
        _mapName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (_mapId + 15)];
        _labelMapName.text = _mapName;

        if (_mapLv < 1)
        {
            _lockGroup.SetActive(true);
            _imgMap.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
            _labelMapInfo.text = string.Empty;
            _labelGetGoldInfo.text = string.Empty;
            _mapUnlockGold = GameMgr._gameMgr.MapUnlockGold(_mapId);
            // The "###,###" format prints 1500000 as "1,500,000" but prints 0 as an empty string.
            _labelMapOpenGold.text = _mapUnlockGold.ToString("###,###");
        }
        else if (_mapLv >= 1)
        {
            _lockGroup.SetActive(false);
            MapInfoCall();
        }
        ObjReset();
    }

    void MapInfoCall()
    {
        int _lv = 0;
        // Only levels above 0 count as owned, so -1 and 0 are skipped, as is slot 0, which reads 0
        // when unset. Right after install, map 0 shows 1/99 with gold from UnitDigGoldMapId(1, 0).
        for (int i = 0; i < 100; i++)
        {
            _lv = PlayerPrefs.GetInt("Map_" + _mapId.ToString() + "_SlotLv_" + i.ToString());
            if (_lv > 0) // 보유한 던전
            {
                _openDungeonCount++;
                _mapGetGold += GameMgr._gameMgr.UnitDigGoldMapId(_lv, _mapId);
            }
        }

        _labelMapInfo.text = _infoTextB + " " + _openDungeonCount.ToString() + "/99";
        _labelGetGoldInfo.text = _mapGetGold.ToString() + " gold"+"/"+_infoTextC;
        _labelFxGetGold.text = _mapGetGold.ToString();
        _imgMap.GetComponent<UISprite>().color = new Color(1f,1f,1f);
        // 골드 발생 에피 시작
        if (_openDungeonCount > 0 && !_isFxGetGold)
        {
            _isFxGetGold = true;
            StartCoroutine(FxGetGold());
        }
    }
    void MapInfoCallSimplyLvup(int _slotLv) //던전 통합 레벨업시 호출
    {
        // Replaces the slot's previous-level share with its new one, assuming a one-level step;
        // raising a slot from 4 to 5 subtracts gold at 4 and adds gold at 5.
        _mapGetGold -= GameMgr._gameMgr.UnitDigGoldMapId(_slotLv - 1, _mapId); // 기존 값 지우기
        _mapGetGold += GameMgr._gameMgr.UnitDigGoldMapId(_slotLv, _mapId); // 던전에서 발생하는 골드가 추가된다.
        _labelGetGoldInfo.text = _mapGetGold.ToString() + " gold" + "/" + _infoTextC;
        _labelFxGetGold.text = _mapGetGold.ToString();
    }
    void MapInfoCallSimplyMapOpen() //던전 개방시 호출
    {
        // A newly opened dungeon counts at level 1, and this also starts the effect for a map that
        // had no dungeons before.
        _openDungeonCount++;
        _labelMapInfo.text = _infoTextB + " " + _openDungeonCount.ToString() + "/99";
        _mapGetGold += GameMgr._gameMgr.UnitDigGoldMapId(1, _mapId); // 던전에서 발생하는 골드가 추가된다.
        _labelGetGoldInfo.text = _mapGetGold.ToString() + " gold" + "/" + _infoTextC;
        _labelFxGetGold.text = _mapGetGold.ToString();
        // 골드 발생 에피 시작
        if (!_isFxGetGold)
        {
            _isFxGetGold = true;
            StartCoroutine(FxGetGold());
        }
    }

    void MapChange()
    {
        // Choosing the current map does nothing; otherwise the choice is saved and the object
        // named "PreLoadingMain" takes over.
        if (_mapId != _selectMap)
        {
            PlayerPrefs.SetInt("SeleteMap", _mapId);
            GameObject.Find("PreLoadingMain").GetComponent<PreLoading>().enabled = true;
        }
    }

    void MapUnLock() // 다음 맵 개방
    {
        // _mapUnlockGold is the cost cached by the locked branch of MapStateStart.
        if (GameMgr._gameMgr.CanGoldSpend(_mapUnlockGold))
        {
            GameMgr._gameMgr.SpendGold(_mapUnlockGold);
            // A locked level of 0 becomes 1, and MapStateStart then rereads it and shows the card
            // as unlocked.
            PlayerPrefs.SetInt("MapLv_" + _mapId.ToString(), _mapLv + 1);
            MapStateStart();
            GameMgr._gameMgr.SendMessage("SoundPlayLevelup");
        }
        else
        {
            GameMgr._gameMgr.SendMessage("ShowGoldLessMessage");
        }
    }
    void MapClick()
    {
        //초기화
        for (int i = 0; i < 5; i++)
        {
            // This card is reset too, then its own outline and button are switched back on below.
            GameObject.Find("MapState_" + i.ToString()).SendMessage("ObjReset");
        }
        _mapOutline.SetActive(true);
        // The selected map gets only its outline; otherwise a locked map shows unlock and an
        // unlocked one shows reload.
        if (_mapId != _selectMap)
        {
            if (_mapLv < 1)
            {
                _bnUnlock.SetActive(true);
            }
            else if (_mapLv >= 1)
            {
                _bnReload.SetActive(true);
            }
        }
    }
    void ObjReset()
    {
        _mapOutline.SetActive(false);
        _bnReload.SetActive(false);
        _bnUnlock.SetActive(false);
    }

    // 골드 생성 에피
    IEnumerator FxGetGold()
    {
        // Float Random.Range includes both ends, so each tick waits 3 to 3.5 seconds.
        float _random = Random.Range(3f, 3.5f);
        yield return new WaitForSeconds(_random);
        GameObject _clone = GameObject.Instantiate(_fxMapGetGold);
        _clone.transform.parent = this.transform;
        _clone.transform.localScale = new Vector3(1f, 1f, 1f);
        _clone.transform.localPosition = new Vector3(0f, 0f, 0f);
        _clone.SetActive(true);

        // Only maps other than the selected one submit gold, so on the selected map the effect is
        // visual only. Each tick starts a fresh coroutine for the next one.
        if (_mapId != _selectMap)
        {
            GameMgr._gameMgr.SubmitEventGold(_mapGetGold);
        }
        StartCoroutine(FxGetGold());
    }
}
