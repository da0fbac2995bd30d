/*
 * When an OnClick message arrives, activates _targetObj if _isOn is set and deactivates it
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BN_ObjSetActive : MonoBehaviour
{
    public GameObject _targetObj;
    public bool _isOn;

    void Start()
    {

    }
    void OnClick()
    {
        if (_isOn)
        {
            _targetObj.SetActive(true);
        }
        else if (!_isOn)
        {
            _targetObj.SetActive(false);
        }
    }
}
