/*
 * When a collider enters the trigger, sends _message to _messageTarget; with _isDestroy set, it
 * also stops and later removes the entering object.
 */
using UnityEngine;
using System.Collections;

public class TriggerSendMessage : MonoBehaviour
{
    public GameObject _messageTarget;
    public string _message;

    public bool _isDestroy;
    public float _delayDestroyTime;

    void Start()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        _messageTarget.SendMessage(_message);

        if(_isDestroy)
        {
            StartCoroutine(DelayDestroy(other));
        }

    }

    IEnumerator DelayDestroy(Collider other)
    {
        other.SendMessage("StopMove");

        yield return new WaitForSeconds(_delayDestroyTime);

        // Moves the object far from its local origin for one second before destroying it.
        other.gameObject.transform.localPosition = new Vector3(0, 1000, 1000);

        yield return new WaitForSeconds(1.0f);

        Destroy(other.gameObject);

    }
}
