using UnityEngine;

public class AutoMove : MonoBehaviour {
	
	public Vector3 _startPos; // 시작위치
	public Vector3 _endPos; // 도착위치
	public float _speed; // 이동 스피드
	public bool _isStartPosSpawnPos; // 스폰위치가 시작위치
	
	public bool _isEndSendMessage; // 종료 시점에 특정기능에 연결하여 호출.
	public GameObject _sendTarget; // 바뀔 스크립트가 포함된 GO
	public string _sendMessage;	// 바뀔 스크립트에 체크를 요청할 함수
	
	public bool _isEndDestory; // 종료시점에 자기자신을 파괴

	private GameObject _hero;
	float _progress = 0;
	bool _isMove = false;
	
	void Awake () {
		_hero = gameObject;
		
		// Read in Awake, so the spawn position replaces _startPos before movement begins.
		if(_isStartPosSpawnPos){
			_startPos = _hero.transform.localPosition;
		}
	}
	
	void Start () {
		_isMove = true;
	}

	void FixedUpdate () {
		if(_isMove == true){
			// _speed is the fraction of the path covered per second: 0.5 arrives after 2 seconds.
			// Lerp clamps progress above 1.
			_progress += Time.deltaTime * _speed;
			_hero.transform.localPosition = Vector3.Lerp(_startPos, _endPos, _progress);
			if(_progress >= 1){
				_isMove = false;
				EndAction();
			}
		}
	}
	
	
	
	void EndAction () {
		if(_isEndSendMessage){
			_sendTarget.SendMessage(_sendMessage);
		}
		if(_isEndDestory){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Stops movement without calling EndAction.
	/// </summary>
	void StopMove () {
		_isMove = false;
	}
	
	
}
