/*
 * Sets its UILabel text from the shared dictionary by _textId at start and on every
 * language-change event, and unsubscribes when destroyed.
 */
using UnityEngine;

public class LanguageMgr : MonoBehaviour {
	public string _textId;
	
	private UILabel _uiLabel;
	// Use this for initialization
	void Start () {
		_uiLabel = gameObject.GetComponent<UILabel>();

		LanguageDataLoad._languageChange += new LanguageDataLoad.LanguageChange(ChangeLanguage);

		ChangeLanguage();
	}

	void OnDestroy () {
		LanguageDataLoad._languageChange -= new LanguageDataLoad.LanguageChange(ChangeLanguage);
	}
	
	private void ChangeLanguage(){
		_uiLabel.text = LanguageDataLoad._languageDataLoad._languageDb[_textId];
	}
}
