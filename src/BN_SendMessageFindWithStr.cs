/*
 * On each click, finds the target by name and calls its method named _message, passing the _value
 * string as the argument.
 */
using UnityEngine;

public class BN_SendMessageFindWithStr : MonoBehaviour {

	public string _sendMessageTargetName;
	public string _message;
	public string _value;
	
	void OnClick () {
		GameObject _sendMessageTarget = GameObject.Find(_sendMessageTargetName); 
		_sendMessageTarget.SendMessage(_message, _value);
	}
}
