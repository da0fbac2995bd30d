/*
 * At start, sets the first child camera to a 9:16 portrait aspect ratio (0.5625).
 */
using UnityEngine;

public class Camera_Resolution : MonoBehaviour
{
	void Start()
	{
		Camera _cameraCom = gameObject.GetComponentInChildren<Camera>();
		_cameraCom.aspect = 0.5625f;
	}
}
