using UnityEngine;
using System.Xml;

/// <summary>
/// Reads the balance data saved under "StateData" (seeded by InstallMgr, replaced by a newer
/// download) into the values that GameMgr, SlotState, RandomItemCall, RareItemState and AchieveMgr
/// read, and tells LoginMgr once it is loaded.
/// </summary>
public class SystemDataMgr : MonoBehaviour {
	public long _tapGoldValue;
	public long _tapLvupGoldValue;
	public long _slotOpenGoldValue;
	public long _digGoldValue;
	public long _digGoldValueOfMap;
	public long _lvupGoldValue;
	public long _lvupGoldValueOfMap;
	public long _mapUnlockValue;
	public float _randomItemDelayTimeValue;
	public long _randomGoldValue;
	public int _randomItemValue;
	public int _helpMaxCount;
	public int _helpCallRate;
	public int _helpRewardItemValue;
	public long _helpRewardGoldValue;
	public int[] _guideAchieveA = new int[7];
	public int[] _guideAchieveB = new int[7];
	public int[] _guideAchieveC = new int[7];
	public long[] _rewardAchieveA = new long[7];
	public long[] _rewardAchieveB = new long[7];
	public long[] _rewardAchieveC = new long[7];
	public string[] _rareItemState = new string[30];

	private XmlDocument _stateData;

	// Read in Awake, because GameMgr reads these values in its own Awake.
	void Awake () {
		_stateData = new XmlDocument();
		_stateData.LoadXml(PlayerPrefs.GetString("StateData"));

		_tapGoldValue = long.Parse(ReadValue("TapGoldValue"));
		_tapLvupGoldValue = long.Parse(ReadValue("TapLvupGoldValue"));
		_slotOpenGoldValue = long.Parse(ReadValue("SlotOpenGoldValue"));
		_digGoldValue = long.Parse(ReadValue("DigGoldValue"));
		_digGoldValueOfMap = long.Parse(ReadValue("DigGoldValueOfMap"));
		_lvupGoldValue = long.Parse(ReadValue("LvupGoldValue"));
		_lvupGoldValueOfMap = long.Parse(ReadValue("LvupGoldValueOfMap"));
		_mapUnlockValue = long.Parse(ReadValue("MapUnlockValue"));
		_randomItemDelayTimeValue = float.Parse(ReadValue("RandomItemDelayTimeValue"));
		_randomGoldValue = long.Parse(ReadValue("RandomGoldValue"));
		_randomItemValue = int.Parse(ReadValue("RandomItemValue"));
		_helpMaxCount = int.Parse(ReadValue("HelpMaxCount"));
		_helpCallRate = int.Parse(ReadValue("HelpCallRate"));
		_helpRewardItemValue = int.Parse(ReadValue("HelpRewardItemValue"));
		_helpRewardGoldValue = long.Parse(ReadValue("HelpRewardGoldValue"));

		// Each achievement row holds its seven values joined by '_'.
		for(int i = 0; i < 7; i++){
			_guideAchieveA[i] = int.Parse(ReadValue("GuideAchieveA").Split('_')[i]);
			_guideAchieveB[i] = int.Parse(ReadValue("GuideAchieveB").Split('_')[i]);
			_guideAchieveC[i] = int.Parse(ReadValue("GuideAchieveC").Split('_')[i]);
			_rewardAchieveA[i] = long.Parse(ReadValue("RewardAchieveA").Split('_')[i]);
			_rewardAchieveB[i] = long.Parse(ReadValue("RewardAchieveB").Split('_')[i]);
			_rewardAchieveC[i] = long.Parse(ReadValue("RewardAchieveC").Split('_')[i]);
		}

		// One RareItemState row per rare item, in item order; RareItemState splits each on '_'.
		XmlNodeList _rareRows = _stateData.SelectNodes("/StateData/RareItemState");
		for(int i = 0; i < 30; i++){
			_rareItemState[i] = _rareRows[i].InnerText.Trim();
		}
	}

	// LoginMgr clears its flag in its Awake, so it is told here, after every Awake has run.
	void Start () {
		if(LoginMgr._loginMgr != null){
			LoginMgr._loginMgr._onSystemData = true;
		}
	}

	string ReadValue (string _name) {
		return _stateData.SelectSingleNode("/StateData/" + _name).InnerText.Trim();
	}
}
