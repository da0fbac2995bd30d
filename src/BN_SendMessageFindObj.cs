/*
 * On each click, looks up the target by name and sends it _message; Find returns only active
 * objects.
 */
using UnityEngine;

public class BN_SendMessageFindObj : MonoBehaviour {

	public string _sendMessageTarget;
	public string _message;
	
	void OnClick () {
		GameObject.Find(_sendMessageTarget).SendMessage(_message);
	}
}
