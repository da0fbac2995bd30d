/*
 * Keeps two store page addresses, and OpenRatingPage opens the rating page for rateUrl through
 * AndroidNativeUtility.
 */
using UnityEngine;

public class AppLinkMgr : MonoBehaviour {

	public string rateUrl = "market://details?id=com.ralrorio.herocraft"; // 현재 앱스토어에 등록된 게임의 id값
	public string rateUrlB = "market://details?id=com.ralrorio.dungeonofkingdoms";	
	void Start () {
	
	}
	
    void OpenRatingPage(){
		AndroidNativeUtility.OpenAppRatingPage(rateUrl);
    }
}
