/*
 * Drives one building slot: its level, its gold income and the cost of its next level. StateReset
 * derives income and cost from the level and refreshes the labels. On the first call with a level
 * above zero, it also starts GetGold, which adds the income to the player's gold once a second and
 * spawns a gold effect on the icon. ClickLevelup spends gold, then raises and saves the level, and
 * from level 10 on it unlocks the next of the seven slots. A slot at level zero whose predecessor
 * is saved below level 10 is greyed out and loses its collider.
 */
using UnityEngine;
using System.Collections;

public class BuildingState : MonoBehaviour
{
	public int _buildingNum;
	public int _buildingLv;
	int _stateMaxLevel = 99999999;

	public long _buildingGetGold;
	public long _buildingLvUpGold;

	public UILabel _labelBuildingName;
	public UILabel _labelBuildingInfo;
	public UILabel _labelLvupGoldLabel;

	public GameObject _fxGetGold;
	public UILabel _fxGetGoldLabel;

	string _buildingName;

	GameObject _buildingIcon;

	bool _isGoldGetting;

	UISprite _slotBg;

	void Start()
	{
	}

	void ClickLevelup()
	{
		// At _stateMaxLevel a click does nothing and shows no message.
		if(_buildingLv < _stateMaxLevel)
		{	
			if(SystemMgr._systemMgr.CanGoldSpend(_buildingLvUpGold))
			{
				SystemMgr._systemMgr.SpendGold(_buildingLvUpGold);

				_buildingLv++;

				PlayerPrefs.SetInt("BuildingLv" + _buildingNum.ToString(), _buildingLv);
				
				StateReset();

				SystemMgr._systemMgr.MyLevelUp(1);

				AchieveMgr._achieveMgr.CheckAchieveData(1, _buildingNum);

				// Slot 6 is the last, so it has no next slot to unlock; the message reaches the
				// object BuildingMgr named "Building" plus the next index.
				if(_buildingNum < 6 && _buildingLv >= 10)
				{
					GameObject.Find("Building" +(_buildingNum + 1).ToString()).SendMessage("ClickEnabled");
				}

				SoundPlayLevelup();
			}
			else
			{
				SystemMgr._systemMgr.SendMessage("ShowGoldLessMessage");
			}
		}
	}

	void StateReset()
	{
		// Texts come from keys offset by the slot index; for example, building 2 reads TRANS_10
		// for its name and TRANS_9 for its requirement.
		_buildingName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (8 + _buildingNum).ToString()];
		string _mustConquest = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (7 + _buildingNum).ToString()];
		string _lacking = LanguageDataLoad._languageDataLoad._languageDb["TRANS_26"];
		string _levelLimite = " Lv10 " + LanguageDataLoad._languageDataLoad._languageDb["TRANS_28"] + ")";
		string _ultimateProduce = LanguageDataLoad._languageDataLoad._languageDb["TRANS_60"];
		string _second = LanguageDataLoad._languageDataLoad._languageDb["TRANS_61"];

		_buildingIcon = BuildingMgr._buildingMgr._buildingIcon[_buildingNum];

		_buildingGetGold = GetGoldCount(_buildingLv);
		_buildingLvUpGold = LevelupGold(_buildingLv);

		if(_buildingLv > 0)
		{	
			_labelBuildingName.text = "Lv." + _buildingLv.ToString() + " ";
			_labelBuildingInfo.text =  _buildingGetGold.ToString("###,#") + " " + _ultimateProduce + " / " + _second;

			_buildingIcon.SetActive(true);

			// The flag stops repeated resets from starting a second income loop.
			if(!_isGoldGetting)
			{				
				_isGoldGetting = true;
				StartCoroutine(GetGold());
			}
		}
		else
		{
			_labelBuildingName.text =  string.Empty;
			_labelBuildingInfo.text = _lacking;

			_buildingIcon.SetActive(false);

			if(_buildingNum > 0)
			{
				// The unlock test reads the previous slot's saved level from preferences, not its
				// live field.
				if(PlayerPrefs.GetInt("BuildingLv" + (_buildingNum -1).ToString()) < 10)
				{
					_slotBg = gameObject.GetComponent<UISprite>();
					_slotBg.color = new Color(.5f, .5f, .5f);
					GetComponent<BoxCollider>().enabled = false;

					_labelBuildingInfo.text =  _lacking + "\n(" + _mustConquest + _levelLimite;
				}
			}
		}

		// The name is appended after the "Lv." prefix, or stands alone when the prefix was
		// cleared.
		_labelBuildingName.text = _labelBuildingName.text + _buildingName;
		_fxGetGoldLabel.text = _buildingGetGold.ToString();
		_labelLvupGoldLabel.text = _buildingLvUpGold.ToString("###,###");
	}
	IEnumerator GetGold()
	{
		SystemMgr._systemMgr.SubmitEventGold(_buildingGetGold);

		GameObject _clone = Instantiate(_fxGetGold);
		_clone.transform.parent = _buildingIcon.transform;
		_clone.transform.localPosition = new Vector3(0f, 0f, 0f);
		_clone.transform.localScale = new Vector3(1f, 1f, 1f);
		_clone.SetActive(true);

		yield return new WaitForSeconds(1f);

		// The coroutine restarts itself, so income runs for the object's life; it reads
		// _buildingGetGold on each pass, so a level-up raises income without a restart.
		StartCoroutine(GetGold());
	}

	long GetGoldCount(int _level)
	{
		long _buff = SystemMgr._systemMgr._allBuffEarnGoldUp;

		long _levelLong = _level;

		// For example, building 2 at level 3 with a buff of 1 earns (3+2)*100*1 = 500 per pass.
		return (_levelLong + _buildingNum) * 100L * _buff;
	}

	long LevelupGold(int _level)
	{
		float _buff = SystemMgr._systemMgr._allBuffLvupGoldDown;

		long _levelLong = _level;

		// For example, building 2 at level 3 with a 0.8 buff costs (3+2+1)*50000*0.8 = 240000; the
		// float product is truncated to long.
		return (long)(((_levelLong + _buildingNum) + 1L) * 50000L * _buff);
	}


	void ClickEnabled()
	{
		_slotBg = gameObject.GetComponent<UISprite>();
		_slotBg.color = new Color(1f, 1f, 1f);
		GetComponent<BoxCollider>().enabled = true;
	}

	void SoundPlayLevelup()
	{
		// GameObject.Find sees only active objects, so a Sound_Levelup object must be active; each
		// level-up plays from its own clone.
		GameObject _soundCallObj = GameObject.Find("Sound_Levelup");
		GameObject _clone = Instantiate(_soundCallObj);
		_clone.GetComponent<SoundCall>().enabled = true;
	}
}
