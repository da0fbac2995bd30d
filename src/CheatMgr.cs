/*
 * Holds private debug methods, reachable by SendMessage, that grant gold or ruby or write
 * near-maximum values straight into saved preferences. The values written only take effect once
 * other code reads those keys again.
 */
using UnityEngine;

public class CheatMgr : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void CheatAddGold()
	{
		SystemMgr._systemMgr.SubmitEventGold(1000000000000000L);
	}

	void CheatAddRuby()
	{
		SystemMgr._systemMgr.SubmitEventRuby(30);
	}

	void CheatMaxUserLevel()
	{
		PlayerPrefs.SetString("MyLevelLong", "3000");
	}

	void CheatMaxLevel()
	{
		PlayerPrefs.SetString("MyLevel", "699");
		PlayerPrefs.SetString("MyLevelLong", "699");
		PlayerPrefs.SetString("MyGold", "1");
		PlayerPrefs.SetString("MyGoldB", "0");
		PlayerPrefs.SetString("MyRuby", "1");

		PlayerPrefs.SetInt("UnitCriRate", 99998);
		PlayerPrefs.SetInt("BuffLvupGoldDown", 6);

		for(int _a = 0; _a < 7; _a++) 
		{
			PlayerPrefs.SetInt("KingdomLv" + _a.ToString(), 99999998);
		}

		for(int _a = 0; _a < 7; _a++) 
		{
			// 99999998 is one below BuildingState's level cap, so a single level-up reaches the
			// cap.
			PlayerPrefs.SetInt("BuildingLv" +  _a.ToString(), 99999998);
		}
	}
}
