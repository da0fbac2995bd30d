/*
 * Each time its object is enabled, waits _delayTime seconds, optionally sends _message to
 * _messageTarget, then deactivates _disableTarget. Disabling the object first stops the pending
 * wait.
 */
using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour {
	public GameObject _disableTarget;
	public float _delayTime;
	public bool _doSendMessage;
	public GameObject _messageTarget;
	public string _message;
	
	void OnEnable(){
		StartCoroutine(AutoDisableStart());
	}
	
	IEnumerator AutoDisableStart(){
		yield return new WaitForSeconds(_delayTime);
		if(_doSendMessage){
			_messageTarget.SendMessage(_message);
		}
		
		_disableTarget.SetActive(false);
	}
}
