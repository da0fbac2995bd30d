/*
 * Shows a Unity Ads video when its object is clicked. Only when the viewer watches to the end does
 * it send BuyFreeRuby to GameMgr; skipped or failed views just log.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsGetGold : MonoBehaviour {
	public string zoneID;

	// Initialize the Ads listeners and service:
	void Awake () {
        // Initialization happens in Awake, and only on platforms Unity Ads supports.
        if (Advertisement.isSupported) { // If runtime platform is supported...
            Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID"); // ...initialize.
        }
        else {
            Debug.Log ("Platform not supported");
        }
	}
	
	void Start () {
	
	}
    
    void OnClick () {
   		Debug.Log("Mouse Down");
    	ShowAd(); 
    }
	
	public void ShowAd(){
		// An empty zoneID is turned into null, which makes isReady and Show use the default
		// placement.
		if (string.IsNullOrEmpty(zoneID)) {
			zoneID = null;
		}
		
        // Check if the Ad is ready.
        if (Advertisement.isReady (zoneID)) {
            // Output setup.
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultWithReward;
            // pause = true pauses the game while the ad plays.
            options.pause = true;
            
            //player the Ad.
            Advertisement.Show (zoneID, options);
        } else {
            Debug.LogWarning (string.Format ("Unable to show ad. The ad placement zone ({0}) is not ready.", (zoneID == null ? "default" : zoneID)));
        }
	}


    // reward the player after ad view
    void HandleShowResultWithReward (ShowResult result) {
        switch (result) {
        case ShowResult.Finished:
            Debug.Log ("The ad was successfully shown. Granting the user a reward...");
			GameMgr._gameMgr.SendMessage("BuyFreeRuby");
            break;

        case ShowResult.Skipped:
            Debug.Log ("The ad was skipped before reaching the end.");
            break;

        case ShowResult.Failed:
            Debug.LogError ("The ad failed to be shown.");
            break;
        }
    }
}
