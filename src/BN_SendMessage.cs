/*
 * On an NGUI OnClick, sends the method name _message to the assigned target object, with no
 * argument.
 */
using UnityEngine;

public class BN_SendMessage : MonoBehaviour {
	
	public GameObject _sendMessageTarget;
	public string _message;
	
	void OnClick () {
		_sendMessageTarget.SendMessage(_message);
	}
}
