using UnityEngine;

public class MapMgr : MonoBehaviour
{
	public MapMgr()
	{
	}
	public static MapMgr _mapMgr;
	void Awake()
	{
		// Last MapMgr to wake overwrites any earlier shared instance.
		_mapMgr = this;
	}
	void Start()
	{

	}
}
