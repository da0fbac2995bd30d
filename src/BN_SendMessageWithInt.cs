/*
 * Each click sends the named message, carrying _value as its argument, to the target object.
 */
using UnityEngine;

public class BN_SendMessageWithInt : MonoBehaviour
{
	public GameObject _sendMessageTarget;
	public string _message;
	public int _value;

	void OnClick()
	{
		_sendMessageTarget.SendMessage(_message, _value);
	}
}
