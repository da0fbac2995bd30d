/*
 * Publishes the last MapMgr to run Awake through a static field.
 */
using UnityEngine;

public class MapMgr : MonoBehaviour
{
	public static MapMgr _mapMgr;
	void Awake()
	{
		_mapMgr = this;
	}
	void Start()
	{

	}
}
