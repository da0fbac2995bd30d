/*
 * Runs the first-launch and data-check sequence before the game proper starts. Start places a
 * random hero display object. If the "Install" key is missing, it writes a default save into
 * PlayerPrefs. In either case it then enables the LoadDataFromWeb component and messages it to
 * check the state data version. The web check finishes in CheckStateDataVersion, NewStateDateSave
 * or NotReadStateData, which are reached by message name and set _onWebData. Update enables
 * PreLoading once both _onInstall and _onWebData are set, and _onComplete keeps that handoff to a
 * single time.
 */
using UnityEngine;


public class InstallMgr : MonoBehaviour
{
    public UILabel _labelLoadingInfo;
    public GameObject _loadDataFromWeb;
    public GameObject _preLoadingLogin;
    public TextAsset _defaultStateDataTxt;

    public bool _onInstall;
    public bool _onWebData;
    public bool _onComplete;

    /// <summary>
    /// Holds the server's version between CheckStateDataVersion and NewStateDateSave, so the new
    /// number is stored only together with the downloaded data.
    /// </summary>
    int _tempVersion = 0;


    void Awake()
    {
        _onInstall = false;
        _onWebData = false;
        _onComplete = false;
    }

    void Start()
    {
        HeroObjCopy();
        // "Install" is written as the last step of InstallData, so its absence marks a launch
        // whose defaults were never completed.
        if (!PlayerPrefs.HasKey("Install"))
        {
            InstallData(); // 최초 설치 -> DB로드
            CheckStateData();
        }
        else
        {
            // Defaults already exist from an earlier launch, so only the web check remains.
            _onInstall = true;
            CheckStateData();
        }
    }

    void Update()
    {
        if (!_onComplete && _onInstall && _onWebData)
        {
            _onComplete = true;
            _preLoadingLogin.GetComponent<PreLoading>().enabled = true;
        }
    }
    void CheckStateData()
    {
        _labelLoadingInfo.text = "Loading.";
        _loadDataFromWeb.GetComponent<LoadDataFromWeb>().enabled = true;
        // The component is enabled before the message is sent, so it is active when the version
        // check starts.
        _loadDataFromWeb.SendMessage("StartCheckDataVersion");
    }
    void InstallData()
    {
        _labelLoadingInfo.text = "Game Data install...";

        //GameMgr
        PlayerPrefs.SetInt("StateDataVersion", 0);
        // The bundled TextAsset is the state data until a newer web version replaces it; version 0
        // above makes the first check download unless the server also reports 0.
        PlayerPrefs.SetString("StateData", _defaultStateDataTxt.text);
        // Level and currencies are stored as strings while the counters use ints, so readers must
        // use GetString for these keys.
        PlayerPrefs.SetString("MyLevel", "1");
        PlayerPrefs.SetString("MyGold", "1");
        PlayerPrefs.SetString("MyGoldB", "0");
        PlayerPrefs.SetString("MyRuby", "1");
        PlayerPrefs.SetInt("TapLv", 1);
        PlayerPrefs.SetInt("SeleteMap", 0);
        //SystemMgr
        PlayerPrefs.SetString("MyLevelLong", "1");
        PlayerPrefs.SetInt("UnitCount", 1);
        PlayerPrefs.SetInt("UnitDigGold", 1);
        PlayerPrefs.SetInt("UnitSpeed", 1);
        PlayerPrefs.SetInt("UnitDigTime", 1);
        PlayerPrefs.SetInt("UnitCriRate", 1);
        PlayerPrefs.SetInt("HomeLevel", 1);
        PlayerPrefs.SetInt("FeverCharge", 1);
        PlayerPrefs.SetInt("SkillCooltime", 1);
        // 1 is neutral in SystemMgr's buff formulas, and RebirthInfo counts rebirths as RebirthLv - 1.
        PlayerPrefs.SetInt("BuffEarnGoldUp", 1);
        PlayerPrefs.SetInt("BuffLvupGoldDown", 1);
        PlayerPrefs.SetInt("RebirthLv", 1);
        //MapState
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("MapLv_" + i.ToString(), 0);
            for (int j = 1; j < 100; j++)
            {
                PlayerPrefs.SetInt("Map_" + i.ToString() + "_SlotLv_" + j.ToString(), -1);
            }
        }
        PlayerPrefs.SetInt("MapLv_0", 1);
        PlayerPrefs.SetInt("Map_0_SlotLv_1", 1);
        PlayerPrefs.SetInt("Map_1_SlotLv_1", 0);
        PlayerPrefs.SetInt("Map_2_SlotLv_1", 0);
        PlayerPrefs.SetInt("Map_3_SlotLv_1", 0);
        PlayerPrefs.SetInt("Map_4_SlotLv_1", 0);
        PlayerPrefs.SetInt("OpenDungeonCount", 1);
        //ItemMgr
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetInt("Item_" + i.ToString(), 0);
        }
        PlayerPrefs.SetInt("GetItemTotalCount", 0);
        PlayerPrefs.SetInt("PurchaseBuff_0", 0);
        PlayerPrefs.SetInt("PurchaseBuff_1", 0);
        PlayerPrefs.SetInt("PurchaseBuff_2", 0);
        PlayerPrefs.SetInt("PurchaseBuff_3", 0);
        PlayerPrefs.SetInt("PurchaseBuff_4", 0);
        //RareItemMgr
        for (int i = 0; i < 30; i++)
        {
            PlayerPrefs.SetInt("RareItemGet_" + i.ToString(), 0);
        }
        //AchieveMgr
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt("AchieveA" + i.ToString(), 0);
        }
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt("AchieveB" + i.ToString(), 0);
        }
        for (int i = 0; i < 7; i++)
        {
            PlayerPrefs.SetInt("AchieveC" + i.ToString(), 0);
        }
        //OfflineCalc
        PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.ToString());

        //IntroMgr
        PlayerPrefs.SetInt("ShowIntro", 0);
        //MiniGame
        PlayerPrefs.SetInt("MiniGame_0", 0);
        //Tutorial
        PlayerPrefs.SetInt("Tutorial", 0);
        // Random.Range with ints excludes the maximum, so the number is 2000 to 9998. Day and
        // month are appended unpadded, for example 4821 on 5 March gives "Player482153".
        string _userId = "Player"+Random.Range(2000,9999).ToString();
        _userId = _userId + System.DateTime.Now.Day.ToString()+System.DateTime.Now.Month.ToString();
        PlayerPrefs.SetString("UserId",_userId);
        _onInstall = true;
        PlayerPrefs.SetString("Install", "1");
    }

    void CheckStateDataVersion(string _value)
    {
        // Expects the value as text, an underscore and a number, for example "ver_7" gives 7. A
        // value without an underscore or with a non-numeric second part throws here.
        int _version = int.Parse(_value.Split('_')[1]);
        if (PlayerPrefs.GetInt("StateDataVersion") == _version)
        {
            Debug.Log("Last Version!!");
            _onWebData = true;
        }
        else
        {
            Debug.Log("Need Update!!!!!!");
            _tempVersion = _version;
            _labelLoadingInfo.text = "Data Update...";
            // 초기 DB 덮어쓰기
            _loadDataFromWeb.SendMessage("ReadStateDataFromWeb");
        }
    }

    void NewStateDateSave(string _value)
    {
        // The data and its version are saved together so a later check compares against the data
        // actually stored.
        PlayerPrefs.SetString("StateData", _value);
        PlayerPrefs.SetInt("StateDataVersion", _tempVersion);
        Debug.Log("New data save complete.");
        _onWebData = true;
    }
    void NotReadStateData() 
    {
        // Loading continues with whatever StateData is already stored, either the installed
        // default or a previous download.
        _onWebData = true;
    }

    void HeroObjCopy() 
    {
        // Integer Random.Range(0, 9) yields 0 to 8, so _object needs at least nine entries.
        int _randIndex = Random.Range(0, 9);
        ObjectLink _link = GameObject.Find("HeroObjLink").GetComponent<ObjectLink>();
        GameObject _obj = GameObject.Instantiate(_link._object[_randIndex]);
        // Instantiate without a parent puts the clone at the scene root, so these local values are
        // also its world scale and position.
        _obj.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        _obj.transform.localPosition = new Vector3(0f, 0.05f, 0f);
        Debug.Log("KKK");
    }
}
