/*
 * Sets up the five conquest slots. On a first run, detected by the missing InstallConquest key,
 * FirstDataCreat saves level 0 for slots 0 and 1, level -1 for slots 2 to 4, and a count of "0"
 * for all five. Start then clones the template slot five times, 0.1 seconds apart. Each clone is
 * given its saved level and count, its icon and icon label, and is told to refresh.
 * SubmitDelayTimeCount waits one second, then forwards an elapsed amount to every slot.
 */
using UnityEngine;
using System.Collections;

public class ConquestMgr : MonoBehaviour 
{
	public static ConquestMgr _conquestMgr;

	public ConquestState[] _conquestAll;

	GameObject _conquestSlotOrizin;
	Transform _panelConquest;

	public GameObject[] _conquestIcon;

	public UILabel[] _conquestIconLabel;

	void Awake()
	{
		_conquestMgr = this;
	}

	void Start () 
	{
		if(!PlayerPrefs.HasKey("InstallConquest"))
		{
			FirstDataCreat();
		}

		// Five entries replace any array assigned in the inspector.
		_conquestAll = new ConquestState[5];

		_conquestSlotOrizin = GameObject.Find("ConquestSlotOrizin");
		_panelConquest = GameObject.Find("Panel_Conquest").transform;

		StartCoroutine(CallAllConquesState());
	}

	IEnumerator CallAllConquesState()
	{
		float _y = 370f;

		for (int _i = 0; _i < 5; _i++)
		{
			GameObject _clone = Instantiate(_conquestSlotOrizin);

			_conquestAll[_i] = _clone.GetComponent<ConquestState>();

			_conquestAll[_i].name = "Conquest" + _i.ToString();
			_conquestAll[_i].transform.parent = _panelConquest;
			_conquestAll[_i].transform.localScale = new Vector3(1f, 1f, 1f);
			_conquestAll[_i].transform.localPosition = new Vector3(0f, _y, 1f);
			_conquestAll[_i]._conquestNum = _i;
			_conquestAll[_i]._conquestLv = PlayerPrefs.GetInt("ConquestLv" + _i.ToString());
			// long.Parse throws on a missing or non-numeric string; FirstDataCreat's "0" keeps
			// this working on a fresh install.
			_conquestAll[_i]._conquestContryCount = long.Parse(PlayerPrefs.GetString("ConquestContryCount" + _i.ToString()));
			_conquestAll[_i]._labelConquestContryCountB = _conquestIconLabel[_i];
			_conquestAll[_i]._conquestIcon = _conquestIcon[_i];
			// The icon starts hidden; the slot's StateReset shows it again once its level is above
			// zero.
			_conquestIcon[_i].gameObject.SetActive(false);

			_conquestAll[_i].SendMessage("StateReset");

			// Rows fall at 370, 175, -20, -215 and -410.
			_y -= 195f;

			yield return new WaitForSeconds(0.1f);
		}
	}


	IEnumerator SubmitDelayTimeCount(float _delayTime)
	{
		yield return new WaitForSeconds(1f);

		// Amounts below 1 are dropped here, and each slot checks the same limit again.
		if(_delayTime >= 1f)
		{
			for (int _i = 0; _i < _conquestAll.Length; _i++)
			{
				_conquestAll[_i].SendMessage("SubmitDelayTimeCount", _delayTime);
			}
		}
	}

	void FirstDataCreat()
	{
		for(int _i = 0; _i < 5; _i++)
		{
			if(_i < 2)
			{
				PlayerPrefs.SetInt("ConquestLv" + _i.ToString(), 0);
			}
			else
			{
				PlayerPrefs.SetInt("ConquestLv" + _i.ToString(), -1);
			}
		}

		for(int _i = 0; _i < 5; _i++)
		{
			PlayerPrefs.SetString("ConquestContryCount" + _i.ToString(), "0");
		}

		// Written last, so the defaults above are rewritten on each run until this key exists.
		PlayerPrefs.SetString("InstallConquest", "1");
	}
}
