/*
 * Runs the rebirth screen. It reads the stored rebirth level, computes the player level needed for
 * the next rebirth, and enables the rebirth button once that level is reached. It also shows
 * rebirth info text and prestige icons, and on rebirth stores the next level and loads the Rebirth
 * scene.
 */
using UnityEngine;

public class RebirthMgr : MonoBehaviour {
	public static RebirthMgr _rebirthMgr;
	public int _rebirthLv;
	public UILabel _labelRebirthInfo;
	public UILabel _labelNextRebirthInfo;
	public UISprite _rebirthBn;
	public UISprite[] _prestigeIcon;
	public UILabel _labelCanRebirthLv;
	private int _canRebirthLv;
	
	void Awake () {
		_rebirthMgr = this;
		_rebirthLv = PlayerPrefs.GetInt("RebirthLv");
		IconAllHide();
		// The required level grows by 300 per rebirth: level 0 needs 200 and level 2 needs 800.
		_canRebirthLv = 200 + _rebirthLv * 300;
	}
	
	void Start () {
		_labelCanRebirthLv.text = _canRebirthLv.ToString();
	}
	
	private void CanRebirthCheck(){
		if(SystemMgr._systemMgr._myLevel >= _canRebirthLv){
			// Past rebirth level 20, the button and its level label are hidden instead.
			if(_rebirthLv <= 20){
				_rebirthBn.GetComponent<BoxCollider>().enabled = true;
				_rebirthBn.color = new Color (0.4f, 0.7f, 0.35f);
			}else{
				_rebirthBn.gameObject.SetActive(false);
				_labelCanRebirthLv.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// _info is split at '_' into current and next text, so it must contain at least one
	/// underscore.
	/// </summary>
	private void CallRebirthInfo(string _info){
		string _leftMessage = _info.Split('_')[0];
		string _rightMessage = _info.Split('_')[1];
		
		// At rebirth level 0 or 1, the left text is replaced with localized text that shows 0.
		if(_rebirthLv <= 1){
			string _rebirthLvText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_32"];
			string _totalText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_38"];
			string _equalText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_34"];
			
			_leftMessage = _rebirthLvText + " : " + 0 + "\n" + _totalText + " " + _equalText;
		}
		_labelRebirthInfo.text = _leftMessage;
		_labelNextRebirthInfo.text = _rightMessage;
		
		// Shows one icon fewer than the rebirth level: level 3 shows icons 0 and 1.
		for(int i=0; i<_rebirthLv-1; i++){
			_prestigeIcon[i].gameObject.SetActive(true);
		}
	}
	
	private void RebirthGo(){
		if(SystemMgr._systemMgr._myLevel >= _canRebirthLv){
			PlayerPrefs.SetInt("RebirthLv", _rebirthLv+1);
			Application.LoadLevel("Rebirth");
		}
	}
	
	private void IconAllHide(){
		for(int i=0; i<_prestigeIcon.Length; i++){	
			_prestigeIcon[i].gameObject.SetActive(false);
		}
	}

}
