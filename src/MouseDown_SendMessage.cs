/*
 * Sends the configured message name to the target object when this object's collider is clicked.
 */
using UnityEngine;

public class MouseDown_SendMessage : MonoBehaviour {
	public GameObject _sendMessageTarget;
	public string _message;
	
	void OnMouseDown(){
		_sendMessageTarget.SendMessage(_message);
	}
}
