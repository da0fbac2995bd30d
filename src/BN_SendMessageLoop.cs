using System.Collections;
using UnityEngine;

public class BN_SendMessageLoop : MonoBehaviour
{
	public GameObject _sendMessageTarget;
	public string _message;

	bool _pressToggle;

	bool _isFirst;

	public float _firstDelay = 1f;
	public float _loopDelay = .3f;

	void Start()
	{
		_pressToggle = false;
	}

	/// <summary>
	/// Toggles on each press event: the first starts the repeat loop, the next stops it; the loop
	/// itself checks _pressToggle before re-arming, and a new press first stops a loop still waiting.
	/// </summary>
	void OnPress()
	{
		if (_pressToggle)
		{
			_pressToggle = false;
			_isFirst = false;
		}
		else if (_pressToggle == false)
		{
			_pressToggle = true;
			_isFirst = true;
			StopAllCoroutines();
			StartCoroutine(CallSendMessage());
		}
	}
	
	/// <summary>
	/// Sends once, waits 0.1s plus _firstDelay on the first pass (1.3s by default) or _loopDelay
	/// after (0.4s), then restarts itself while still toggled on.
	/// </summary>
	IEnumerator CallSendMessage()
	{
		_sendMessageTarget.SendMessage(_message);

		yield return new WaitForSeconds(0.1f);

		if (_pressToggle)
		{
			if (!_isFirst)
			{
				yield return new WaitForSeconds(_loopDelay);
			}
			else if (_isFirst)
			{
				_isFirst = false;
				yield return new WaitForSeconds(_firstDelay);
			}

			if(_pressToggle)
			{
				StartCoroutine(CallSendMessage());
			}
		}
	}
}
