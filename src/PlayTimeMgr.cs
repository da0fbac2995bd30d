/*
 * Tracks time spent away from the app. The current time is saved to LastPlayTime on focus loss and
 * every minute. On focus gain, the minutes since that save go to the game, system and conquest
 * managers before the time is saved again.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayTimeMgr : MonoBehaviour {

	private float _delayTime;
	private float _chargeTime;
	
	void Start () {
		// Called directly so the away time is also applied when the scene starts.
		OnApplicationFocus(true);
		StartCoroutine(PlayTimeSave());
	}
	
	void OnApplicationFocus(bool focusStatus){
		if(focusStatus){
			CountSystemTimeDelay();
			Debug.Log("Focus");
		}else if(!focusStatus){
			SaveCurrentSystemTime();
			Debug.Log("Not Focus");
		}
	}
	
	public void CountSystemTimeDelay(){
		string _saveStringDate = PlayerPrefs.GetString("LastPlayTime");
		DateTime _lastDate = Convert.ToDateTime(_saveStringDate);
		DateTime systemDate = DateTime.Now;
		_delayTime = (float)(systemDate - _lastDate).TotalMinutes;
		// Caps away time at 48 hours, 2880 minutes; a 3000-minute gap gives 2880.
		if(_delayTime > 48 * 60){
			_delayTime = 48 * 60;
		}
		Debug.Log("delayTime is " + _delayTime.ToString());
		GameMgr._gameMgr.SubmitDelayTimeGold(_delayTime);	
		SystemMgr._systemMgr.SubmitDelayTimeGold(_delayTime);
		ConquestMgr._conquestMgr.SendMessage("SubmitDelayTimeCount", _delayTime);
		SaveCurrentSystemTime();
	}
	
	public void SaveCurrentSystemTime(){
		string _systemDate = DateTime.Now.ToString();
		PlayerPrefs.SetString("LastPlayTime", _systemDate);
	}
	
	private IEnumerator PlayTimeSave(){
		yield return new WaitForSeconds(5);
		for(int _timeSave =0; _timeSave < 100; _timeSave++){
			yield return new WaitForSeconds(60);
			SaveCurrentSystemTime();
			// Resetting to 0, after which the loop increment gives 1, keeps the loop running for
			// as long as the object lives.
			if(_timeSave == 99){
				_timeSave = 0;
			}
		}
	}
}
