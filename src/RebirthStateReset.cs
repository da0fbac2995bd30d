/*
 * Resets saved progress to starting values after a rebirth, then enables the PreLoading component
 * to move on.
 */
using UnityEngine;
using System;

public class RebirthStateReset : MonoBehaviour {
	public GameObject _preLoading;

	void Start () {
	RebirthGoStateReset ()	;
	}
	
	private void RebirthGoStateReset(){
		PlayerPrefs.SetString("MyLevel", "1");
		PlayerPrefs.SetString("MyLevelLong", "1");
		PlayerPrefs.SetString("MyGold", "1");
		PlayerPrefs.SetString("MyGoldB", "0");
		PlayerPrefs.SetInt("UnitCount", 1);
		PlayerPrefs.SetInt("UnitDigGold", 1);
		PlayerPrefs.SetInt("UnitSpeed", 1);
		PlayerPrefs.SetInt("UnitDigTime", 1);
		PlayerPrefs.SetInt("UnitCriRate", 1);
		PlayerPrefs.SetInt("HomeLevel", 1);
		PlayerPrefs.SetInt("FeverCharge", 1);
		PlayerPrefs.SetInt("SkillCooltime", 1);
		// Saving the current time makes the next away-time check start from now.
		PlayerPrefs.SetString("LastPlayTime", System.DateTime.Now.ToString());
		for(int i=0; i<7; i++){
			PlayerPrefs.SetInt("KingdomLv"+i.ToString(), 0);
		}
		for(int i=0; i<7; i++){
			PlayerPrefs.SetInt("BuildingLv"+i.ToString(), 0);
		}
		for(int i=0; i<7; i++){
			PlayerPrefs.SetInt("AchieveA"+i.ToString(), 0);
		}
		for(int i=0; i<7; i++){
			PlayerPrefs.SetInt("AchieveB"+i.ToString(), 0);
		}
		for(int i=0; i<7; i++){
			PlayerPrefs.SetInt("AchieveC"+i.ToString(), 0);
		}
		// Conquest slots 0 and 1 always reset to 0. Slots 2 to 4 reset to 0 unless they hold a
		// negative value, which becomes -1.
		for(int i=0; i<5; i++){
			if(i < 2){
				PlayerPrefs.SetInt("ConquestLv"+i.ToString(), 0);
			}else{
				int _savedScore = PlayerPrefs.GetInt("ConquestLv"+i.ToString());
				if(_savedScore >= 0){
					PlayerPrefs.SetInt("ConquestLv"+i.ToString(), 0);
				}else if(_savedScore < 0){
					PlayerPrefs.SetInt("ConquestLv"+i.ToString(), -1);
				}
			}
		}
		for(int i=0; i<5; i++){
			PlayerPrefs.SetString("ConquestContryCount"+i.ToString(), "0");
		}
		// Enabling the component starts its delayed scene load.
		_preLoading.GetComponent<PreLoading>().enabled = true;		
	}
}
