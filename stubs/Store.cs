// Stand-in for the app store's billing: a ruby-pack button asks it, and it answers unpaid, so the
// pack's handler is not reached from play. Only a test's own call (Store.PayNextPurchase) makes
// it pay, once.
using UnityEngine;

public class Store : MonoBehaviour
{
	static bool _payNext;

	public GameObject _sendMessageTarget;
	public string _message;
	public string _productId;

	public static void PayNextPurchase() { _payNext = true; }

	void OnClick()
	{
		if (!_payNext)
		{
			Debug.Log("Store: purchase of " + _productId + " not paid");
			return;
		}
		_payNext = false;
		_sendMessageTarget.SendMessage(_message);
	}
}
