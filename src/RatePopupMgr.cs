/*
 * Shows and hides a rating panel by moving its SpringPosition target, and copies the RateIt
 * preference into GameMgr._rateIt at start.
 */
using UnityEngine;

public class RatePopupMgr : MonoBehaviour {
	public GameObject panelRatePopup;
	public string rateUrl = "market://details?id=com.ralrorio.heromanager";

	void Start () {
		// A missing key is created as 0, so a new install starts with _rateIt false.
		if(!PlayerPrefs.HasKey("RateIt")){
			PlayerPrefs.SetInt("RateIt", 0);
		}
		
		if(PlayerPrefs.GetInt("RateIt") == 0){
			GameMgr._gameMgr._rateIt = false;
		}
		
		if(PlayerPrefs.GetInt("RateIt") == 1){
			GameMgr._gameMgr._rateIt = true;			
		}
	}
	
	private void OpenRatePopup(){
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(0, 0, 0);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
		// Marks the popup as shown as soon as it opens, before the player chooses.
		GameMgr._gameMgr._rateIt = true;
		PlayerPrefs.SetInt("RateIt", 1);
	}
	
	private void OpenRatingPage(){
		// Sliding the panel to x -1500 moves it out of view; both choices close it the same way.
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(-1500, 0, 0);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
		AndroidNativeUtility.OpenAppRatingPage(rateUrl);				
	}
	
	private void NoThanks(){
		panelRatePopup.GetComponent<SpringPosition>().target = new Vector3(-1500, 0, 0);
		panelRatePopup.GetComponent<SpringPosition>().enabled = true;
	}
}
