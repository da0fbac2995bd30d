/*
 * Waits _delayTime seconds, then loads _sceneName asynchronously. As a Start coroutine it runs
 * when the component is first enabled, which is how other managers trigger it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PreLoading : MonoBehaviour {
	public string _sceneName;
	public float _delayTime;
	AsyncOperation async;

	IEnumerator Start(){
		yield return new WaitForSeconds(_delayTime);
		async = SceneManager.LoadSceneAsync(_sceneName);
		yield return async;
		Debug.Log (_sceneName);
	}
}
