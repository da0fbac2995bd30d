using UnityEngine;

/// <summary>
/// A button that charges from empty to full at _speed per second and can be tapped only when full:
/// its BoxCollider is off while it charges. _labelTime shows the seconds left to charge, or the
/// time left of a running skill.
/// </summary>
public class CooltimeButton : MonoBehaviour {
	public float _speed;
	public UILabel _labelTime;

	private float _charge;
	private bool _isCharging;

	void Start () {
		CooltimeRestart();
	}

	void Update () {
		if(_isCharging){
			_charge += _speed * Time.deltaTime;
			if(_charge >= 1f){
				_charge = 1f;
				_isCharging = false;
				GetComponent<BoxCollider>().enabled = true;
				_labelTime.text = "";
			}else if(_speed > 0f){
				_labelTime.text = ((int)((1f - _charge) / _speed) + 1).ToString();
			}
		}
	}

	void ButtonDisable () {
		_isCharging = false;
		GetComponent<BoxCollider>().enabled = false;
	}

	void SkillDuringTimeUpdate (float _time) {
		_labelTime.text = _time.ToString("f1");
	}

	void CooltimeRestart () {
		_charge = 0f;
		_isCharging = true;
		GetComponent<BoxCollider>().enabled = false;
	}

	// The countdown length in seconds sets the charge speed.
	void CooltimeRestart (float _time) {
		_speed = 1f / _time;
		CooltimeRestart();
	}
}
