/*
 * Drives one conquest slot, whose level falls into three cases. Below zero the slot is unbought,
 * and a click spends _buySlotRuby ruby to set it to 0; otherwise a click spends the fixed level-up
 * gold and raises the level by one. StateReset reloads the level from preferences, chooses labels,
 * colours and icons for the case, shows one hero per level up to five, and starts GetCount once
 * the level is above zero. GetCount adds the level to the saved country count every 60 seconds,
 * and SubmitDelayTimeCount adds level times the whole delay in one step; both cap the count and
 * save it as a string.
 */
using UnityEngine;
using System.Collections;

public class ConquestState : MonoBehaviour 
{
	public int _conquestNum;
	public int _conquestLv;
	public long _conquestContryCount;
	public long _conquestGetCount;
	public long _conquestLvUpGold;

	public UILabel _labelConquestName;
	public UILabel _labelConquestInfo;
	public UILabel _labelLvupGoldLabel;

	public UILabel _labelConquestContryCountA;
	public UILabel _labelConquestContryCountB;

	public GameObject _rubyIcon;

	string _conquestName;

	public GameObject[] _conquestHero;

	public GameObject _conquestIcon;

	bool _isCountGetting;

	UISprite _slotBg;

	long _lvUpGold = 1000000000000000L;

	int _stateMaxLevel = 99999999;
	long _conquestCountMax = 99999999999999999L;

	int _buySlotRuby = 30;

	void Start()
	{
	
	}

	void OnClick()
	{
		if(_conquestLv < 0)
		{
			if(SystemMgr._systemMgr._myRuby >= _buySlotRuby)
			{
				SystemMgr._systemMgr.SpendRuby(_buySlotRuby);

				// Only the preference changes here; StateReset reloads _conquestLv from it, which
				// is how the purchase takes effect.
				PlayerPrefs.SetInt("ConquestLv" + _conquestNum.ToString(), 0);
				
				StateReset();

				Debug.Log("Conquest SLot Bought!!");
			}
			else
			{
				SystemMgr._systemMgr.SendMessage("ShowGoldLessMessage");
				Debug.Log("Not enought Ruby!!");
			}
		}
		else if(_conquestLv < _stateMaxLevel)
		{	
			if(SystemMgr._systemMgr.CanGoldSpend(_conquestLvUpGold))
			{
				SystemMgr._systemMgr.SpendGold(_conquestLvUpGold);

				_conquestLv++;

				PlayerPrefs.SetInt("ConquestLv" + _conquestNum.ToString(), _conquestLv);
				
				StateReset();

				SystemMgr._systemMgr.MyLevelUp(5);

				SoundPlayLevelup();
			}
			else
			{
				SystemMgr._systemMgr.SendMessage("ShowGoldLessMessage");
				Debug.Log("Not enought Gold!!");
			}
		}
	}

	void StateReset()
	{
		// This overwrites the value ConquestMgr assigned, so the saved level always decides the
		// display.
		_conquestLv = PlayerPrefs.GetInt("ConquestLv" + _conquestNum.ToString());

		_conquestName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (63 + _conquestNum).ToString()];
		string _countryName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (14 + _conquestNum).ToString()];
		string _lacking = LanguageDataLoad._languageDataLoad._languageDb["TRANS_27"];
		string _levelLimite = " Lv10 " + LanguageDataLoad._languageDataLoad._languageDb["TRANS_28"] + ")";
		string _conquestCountry = LanguageDataLoad._languageDataLoad._languageDb["TRANS_71"];
		string _second = LanguageDataLoad._languageDataLoad._languageDb["TRANS_69"];
		string _conquestLack = LanguageDataLoad._languageDataLoad._languageDb["TRANS_72"];

		_conquestIcon = ConquestMgr._conquestMgr._conquestIcon[_conquestNum];
		

		// Every level costs the same, because LevelupGold ignores its argument.
		_conquestLvUpGold = LevelupGold(_conquestLv);

		_labelConquestName.text = _conquestName;
		_rubyIcon.SetActive(false);

		// Income equals the level, so a level-3 slot shows and gains 3 per period.
		_conquestGetCount = _conquestLv;

		if(_conquestLv > 0)
		{
			_labelConquestInfo.text =  _conquestGetCount.ToString() + " " + _conquestCountry + "/" + _second;

			_conquestIcon.SetActive(true);

			_slotBg = gameObject.GetComponent<UISprite>();
			_slotBg.color = new Color(1f, 1f, 1f);

			_labelLvupGoldLabel.text = _conquestLvUpGold.ToString("###,###");

			// The flag stops repeated resets, such as one per level-up, from starting extra
			// counting loops.
			if(!_isCountGetting)
			{				
				_isCountGetting = true;
				StartCoroutine(GetCount());
			}
		}
		else if(_conquestLv == 0)
		{
			_labelConquestInfo.text = _conquestLack;

			_slotBg = gameObject.GetComponent<UISprite>();
			_slotBg.color = new Color(1f, 1f, 1f);

			_labelLvupGoldLabel.text = _conquestLvUpGold.ToString("###,###");
		}
		else if(_conquestLv < 0)
		{
			_conquestIcon.SetActive(false);

			_slotBg = gameObject.GetComponent<UISprite>();
			_slotBg.color = new Color(.7f, .7f, .7f);

			_labelConquestInfo.text = _lacking;
			_labelLvupGoldLabel.text = string.Empty;

			_rubyIcon.SetActive(true);
		}

		_labelConquestContryCountA.text = _conquestContryCount.ToString("###,###");

		_labelConquestContryCountB.text = _conquestContryCount.ToString("###,###");

		// The "###,###" format prints nothing for zero, so zero is written out explicitly.
		if(_conquestContryCount == 0L)
		{
			_labelConquestContryCountA.text = "0";
			_labelConquestContryCountB.text = "0";
		}

		// Heroes are only switched on, never off: level 3 shows heroes 0 to 2, and level 5 or more
		// shows all five, so _conquestHero needs five entries.
		for(int _i = 0; _i < 5; _i++)
		{
			if(_i <= _conquestLv - 1)
			{
				_conquestHero[_i].SetActive(true);
			}
		}
	}

	IEnumerator GetCount()
	{
		yield return new WaitForSeconds(60);

		_conquestContryCount += _conquestLv;

		// Clamped after adding, so the saved value never exceeds _conquestCountMax.
		if(_conquestContryCount > _conquestCountMax)
		{
			_conquestContryCount = _conquestCountMax;
		}

		// Stored as a string because PlayerPrefs has no long setter; ConquestMgr reads it back
		// with long.Parse.
		PlayerPrefs.SetString("ConquestContryCount" + _conquestNum.ToString(), _conquestContryCount.ToString());
		
		_labelConquestContryCountA.text = _conquestContryCount.ToString("###,###");

		_labelConquestContryCountB.text = _conquestContryCount.ToString("###,###");
		
		if(_conquestContryCount == 0L)
		{
			_labelConquestContryCountA.text = "0";
			_labelConquestContryCountB.text = "0";
		}

		// Restarting itself keeps the loop alive for the object's life, and it adds the current
		// level on each pass.
		StartCoroutine(GetCount());
	}

	void SubmitDelayTimeCount(float _delayTime)
	{
		if(_conquestLv > 0 && _delayTime >= 1f)
		{
			// _delayTime is in minutes (PlayTimeMgr), so offline gain is level times whole minutes,
			// the live loop's rate. Example: level 2, 30.7 minutes gives 60.
			_conquestContryCount += _conquestLv * (long)_delayTime;

			// With a positive level and a delay of at least 1, the count always grows by at least
			// 1, so the zero-label case never arises here.
			if(_conquestContryCount > _conquestCountMax)
			{
				_conquestContryCount = _conquestCountMax;
			}
			
			PlayerPrefs.SetString("ConquestContryCount" + _conquestNum.ToString(), _conquestContryCount.ToString());
			
			_labelConquestContryCountA.text = _conquestContryCount.ToString("###,###");
			
			_labelConquestContryCountB.text = _conquestContryCount.ToString("###,###");
		}
	}

	long LevelupGold(int _level)
	{
		// Returns the fixed _lvUpGold whatever the level.
		return _lvUpGold;
	}


	/// <summary>
	/// Restores full colour and the collider, undoing a greyed-out look.
	/// </summary>
	void ClickEnabled()
	{
		_slotBg = gameObject.GetComponent<UISprite>();
		_slotBg.color = new Color(1f, 1f, 1f);
		GetComponent<BoxCollider>().enabled = true;
	}

	void SoundPlayLevelup()
	{
		// Each level-up clones the active Sound_Levelup object and enables SoundCall on the clone.
		GameObject _soundCallObj = GameObject.Find("Sound_Levelup");
		GameObject _clone = Instantiate(_soundCallObj);
		_clone.GetComponent<SoundCall>().enabled = true;
	}
}
