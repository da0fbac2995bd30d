/*
 * Holds an inspector-set array of objects; LoginMgr instantiates a random entry from it.
 */
using UnityEngine;

public class ObjectLink : MonoBehaviour {
	public GameObject[] _object;
}
