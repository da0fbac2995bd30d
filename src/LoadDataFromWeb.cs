/*
 * Downloads a text file with WWW, giving up after timeOut seconds, and reports the result to the
 * object named InstallMgr through SendMessage. It sends NotReadStateData on timeout or unexpected
 * content, otherwise CheckStateDataVersion for the version file or NewStateDateSave for the data
 * file.
 */
using UnityEngine;
using System.Collections;

public class LoadDataFromWeb : MonoBehaviour {
	public string _versionPath = "https://data.example/s/LoadData_HMV.txt?dl=1";
	public string _dataPath = "https://data.example/s/LoadData_HMD.txt?dl=1";
	public float timeOut = 3.0f;
	
	private string _dataText;
	private string _loadLog;
	
	void Start () {

	}

	private void StartCheckDataVersion(){
		StartCoroutine(DataLoadTimeOut(_versionPath, 0));
	}

	private void ReadStateDataFromWeb(){
		StartCoroutine(DataLoadTimeOut(_dataPath, 1));
	}
	
	private IEnumerator DataLoadTimeOut(string _path, int _what){
		WWW www = new WWW(_path);
		
		float timer = 0.0f;
		bool failed = false;
		
		while (!www.isDone){
			// timer adds each frame's deltaTime, so with timeOut 3 the download fails on the first
			// frame after more than three seconds have passed.
			if (timer > timeOut){
				failed = true;
				break;
			}
			timer += Time.deltaTime;
			
			yield return null;
		}
		
		if (failed){
			Debug.Log(www.error);
			Debug.Log("다운로드 실패");
			www.Dispose();
			_loadLog = "다운로드 실패";
			GameObject.Find("InstallMgr").SendMessage("NotReadStateData");
		}
		else{
			_dataText = www.text;
			www.Dispose();
			int _checkValue = _dataText.IndexOf("?xml");
			// Accepts only text where "?xml" starts at index 1, as in a body beginning with
			// "<?xml".
			if(_checkValue == 1){
				Debug.Log("다운로드 성공");
				_loadLog = _dataText;
				if(_what == 0){
					GameObject.Find("InstallMgr").SendMessage("CheckStateDataVersion", _dataText);
				}else if(_what == 1){
					GameObject.Find("InstallMgr").SendMessage("NewStateDateSave", _dataText);
				}
			}else{
				Debug.Log("파일 없음. 다운로드 실패");
				_loadLog = "파일 없음. 다운로드 실패";
				GameObject.Find("InstallMgr").SendMessage("NotReadStateData");	
			}
		}
	}
}
