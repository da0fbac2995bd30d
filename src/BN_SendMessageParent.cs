/*
 * On click, sends _message to the parent when _depth is 1, the grandparent when 2, otherwise
 * nothing.
 */
using UnityEngine;

public class BN_SendMessageParent : MonoBehaviour
{
    public string _message;
    public int _depth;

    void OnClick()
    {
        if(_depth == 1)
            transform.parent.SendMessage(_message);
        else if (_depth == 2)
            transform.parent.transform.parent.SendMessage(_message);
    }
}
