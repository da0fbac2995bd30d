/*
 * Moves the object back and forth along x between _minX and _maxX at _speed, pausing for
 * _pauseTime at each end. It can also play one animator state at start.
 */
using UnityEngine;

public class MoveLoop : MonoBehaviour {
	public float _maxX;
	public float _minX;
	public float _speed;
	public bool _isAnimation;
	public string _aniName;
	public float _pauseTime;
	
	private bool _moveUp;
	private bool _moveDown;
	private bool _movePause;
	private float _waitTime;

	// Use this for initialization
	void Start () {
		_moveUp = true;
		if(_isAnimation){
			gameObject.GetComponent<Animator>().Play(_aniName);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(_moveUp && !_movePause){
			transform.Translate (Vector3.right * Time.deltaTime * _speed);
			// The direction flags flip on arrival, but _movePause holds all motion until _waitTime
			// counts down to zero.
			if(transform.localPosition.x >= _maxX){
				_moveUp = false;
				_moveDown = true;
				_waitTime = _pauseTime;
				_movePause = true;
			}
		}
		
		if(_moveDown && !_movePause){
			transform.Translate(Vector3.left * Time.deltaTime * _speed);
			if(transform.localPosition.x <= _minX){
				_moveUp = true;
				_moveDown = false;
				_waitTime = _pauseTime;
				_movePause = true;
			}
		}
		
		if(_movePause){
			_waitTime -= Time.deltaTime;
			if(_waitTime <= 0){
				_movePause = false;
			}
		}
		
		
	}
}
