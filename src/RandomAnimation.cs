/*
 * Loops an animator between Walk for a random 2 to 3 seconds and Attack for 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimation : MonoBehaviour {
	private Animator _thisAnimator;
	private string _aniA = "Walk";
	private string _aniB = "Attack";	
	
	void Start () {
		_thisAnimator = GetComponent<Animator>();
		StartCoroutine(RandomAniStart());
	}
	
	private IEnumerator RandomAniStart(){
		float _randomTime = Random.Range(2.0f, 3.0f);
		_thisAnimator.Play(_aniA);
		yield return new WaitForSeconds(_randomTime);
		_thisAnimator.Play(_aniB);
		yield return new WaitForSeconds(2.0f);
		// Each cycle starts a fresh coroutine rather than looping inside this one.
		StartCoroutine(RandomAniStart());
	}
}
