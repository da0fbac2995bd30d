/*
 * Keeps one persistent instance that loads translated strings from an XML text asset into a
 * key-to-text dictionary for one language. Awake takes the language from the saved preference or
 * from the device language, and falls back to English when that name is not in the supported list.
 * It then fills _languageDb, which label components and managers read by keys such as "TRANS_32".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class LanguageDataLoad : MonoBehaviour {
	public delegate void LanguageChange();
	/// <summary>
	/// Subscribers such as label components refresh their text when this event is raised.
	/// </summary>
	public static event LanguageChange _languageChange;

	public Dictionary<string, string> _languageDb = new Dictionary<string, string>();
	private List<string> _languageKind = new List<string>{"English", "Korean", "Japanese", "Spanish", "Italian", "German", "French", "Portuguese", "ChineseTraditional", "Russian", "Finnish", "Czech"};
	public TextAsset LanguageData;
	public int _lastTextIdNum;
	private string _currentLanguage;
	public static LanguageDataLoad _languageDataLoad;

	
	void Awake(){
		// A second copy in a later scene destroys itself, so the first instance and its dictionary
		// persist across scene loads.
		if(_languageDataLoad != null && _languageDataLoad !=this){
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(transform.gameObject);
			_languageDataLoad = this;

			if(PlayerPrefs.HasKey("CurrentLanguage")){
				_currentLanguage = PlayerPrefs.GetString("CurrentLanguage");
			}
			else{
				_currentLanguage = Application.systemLanguage.ToString();
				IsLanguageSupport();
			}
			IsLanguageSupport();
			// Incremented so the read loop also includes the id equal to the inspector value: 40
			// becomes 41, which reads TRANS_0 through TRANS_40.
			_lastTextIdNum ++;
			LanguageDataRead(LanguageData, _currentLanguage);
		}
	}
	
	void Start () {

	}
	
	/// <summary>
	/// Selects /rows/TRANS_i for each i below _lastTextIdNum and stores the attribute named after
	/// the language. Dictionary.Add throws on a key already present, so each key must appear once
	/// in the XML and be loaded once into this dictionary.
	/// </summary>
	public void LanguageDataRead(TextAsset _languageData, string _languageId) {
		XmlDocument _xmlData = new XmlDocument();
		_xmlData.LoadXml(_languageData.text);
		for(int i=0; i<_lastTextIdNum; i++){
			string _descPath = "/rows/TRANS_"+i.ToString();

			XmlNodeList _languageNote = _xmlData.SelectNodes(_descPath);
			foreach (XmlNode _data in _languageNote){
				_languageDb.Add("TRANS_"+i.ToString(), _data.Attributes[_languageId].Value);
				
			}
		}
	}

	/// <summary>
	/// Resets _currentLanguage to English when it matches none of the names in _languageKind; the
	/// comparison is exact, against names as SystemLanguage.ToString produces them.
	/// </summary>
	private void IsLanguageSupport(){
		bool _isLanguageSupport = false;
		for(int i=0; i<_languageKind.Count; i++){
			if(_currentLanguage == _languageKind[i]){
				_isLanguageSupport = true;
			}
		}
		if(_isLanguageSupport == false){
			_currentLanguage = "English";
		}
	}
	
	/// <summary>
	/// Maps a short code to a language name and saves it. It changes neither the dictionary nor
	/// _currentLanguage, so the choice applies when Awake next reads the preference. Unknown codes
	/// save nothing.
	/// </summary>
	private void ChangeLanguage(string _cord){
		Debug.Log(_cord);
		switch(_cord){
			case "en":
				PlayerPrefs.SetString("CurrentLanguage", "English");				
				break;
			case "kr":
				PlayerPrefs.SetString("CurrentLanguage", "Korean");
				break;
			case "jp":
				PlayerPrefs.SetString("CurrentLanguage", "Japanese");				
				break;
			case "es":
				PlayerPrefs.SetString("CurrentLanguage", "Spanish");
				break;
			case "it":
				PlayerPrefs.SetString("CurrentLanguage", "Italian");
				break;
			case "de" :
				PlayerPrefs.SetString("CurrentLanguage", "German");
				break;
			case "fr" :
				PlayerPrefs.SetString("CurrentLanguage", "French");
				break;
			case "pt" :
				PlayerPrefs.SetString("CurrentLanguage", "Portuguese");				
				break;
			case "ch" :
				PlayerPrefs.SetString("CurrentLanguage", "ChineseTraditional");
				break;
			case "ru" :
				PlayerPrefs.SetString("CurrentLanguage", "Russian");
				break;
			case "fi" :
				PlayerPrefs.SetString("CurrentLanguage", "Finnish");
				break;
			case "cz" :
				PlayerPrefs.SetString("CurrentLanguage", "Czech");
				break;
		}
	}
}
