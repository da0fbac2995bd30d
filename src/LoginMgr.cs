/*
 * Spawns a random hero model at start. Once _onSystemData is true, GoNextScene enables one of two
 * PreLoading components: the intro on the first run, the main scene afterwards.
 */
using UnityEngine;

public class LoginMgr : MonoBehaviour {
	public static LoginMgr _loginMgr;
	public GameObject _preLoadingIntro;
	public GameObject _preLoadingMain;
	public bool _onSystemData;

	void Awake () {
		_loginMgr = this;
		_onSystemData = false;	
	}
	
	void Start () {
		HeroObjCopy();
	}
	
	public void GoNextScene(){
		if(_onSystemData){
			// GetInt returns 0 when the key is missing, so the first call shows the intro and
			// stores 1 so that later calls go to main.
			if(PlayerPrefs.GetInt("ShowIntro") == 0){
				PlayerPrefs.SetInt("ShowIntro", 1);				
				GoIntro();
			}else{
				GoMain();
			}
			
		}
	}
	
	private void GoMain(){
		_preLoadingMain.GetComponent<PreLoading>().enabled = true;
	}
	
	private void GoIntro(){
		_preLoadingIntro.GetComponent<PreLoading>().enabled = true;
	}
	
	private void HeroObjCopy(){
		// The integer Range excludes its upper bound and gives 0 to 8, so the linked array needs
		// at least nine entries.
		int _randomValue = Random.Range(0, 9);
		ObjectLink _objectLink = GameObject.Find("HeroObjLink").GetComponent<ObjectLink>();
		GameObject _heroObj = Instantiate (_objectLink._object[_randomValue]);
		_heroObj.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		_heroObj.transform.localPosition = new Vector3(0, 0.05f, 0);

		Debug.Log("KKK");
	}
}
