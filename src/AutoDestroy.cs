/*
 * Destroys its own GameObject _delayTime seconds after Start, counted in scaled game time.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
	public float _delayTime;
	 
	void Start () {
		StartCoroutine(AutoDestroyStart());
	}
	
	IEnumerator AutoDestroyStart(){
		yield return new WaitForSeconds(_delayTime);
		Destroy(gameObject);
	}
}
