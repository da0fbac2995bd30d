/*
 * Runs one countdown that survives scene loads and, when it reaches zero, lets the player roll for
 * a random reward: one of ten items or an amount of gold. Awake keeps a single instance alive, and
 * SceneMoveUpdate finds the scene's UI by name. The call icon stays off-screen until
 * FirstResetRandomItemCall has run once; after that, SceneMoveUpdate restarts the icon's cooldown
 * from the time left. FixedUpdate counts _currentTime down and raises _isRandomItemCall at zero.
 * StopRollDice then picks the reward, restarts the countdown through ResetRandomItemCall and hides
 * the reward group. Other classes also call ItemSaveUpdate through the static reference to grant
 * an item.
 */
using UnityEngine;
using System.Collections;

public class RandomItemCall : MonoBehaviour {

	/// <summary>
	/// Set by the surviving instance in Awake; SlotState calls ItemSaveUpdate through it.
	/// </summary>
	public static RandomItemCall _randomItemCall;
	
	/// <summary>
	/// Becomes true when the countdown hits zero, which stops FixedUpdate from counting; both reset
	/// methods clear it again.
	/// </summary>
	public bool _isRandomItemCall;
	
	/// <summary>
	/// Length of one countdown in seconds, taken from GameMgr each time StartRandomItemCall runs.
	/// </summary>
	public float _totalTime;

	public float _currentTime;
	
	private GameObject _fxCestOpen;
	
	private GameObject _randomItemCallGroup;
	private GameObject _randomItemCallIcon;
	private GameObject _bnRandomItemRoll;
	private GameObject _iconItemImgRandom;

	private UISprite _itemImg;
	private UILabel _labelItemName;
	
	private int _itemId;
	private int _itemCount;
	private string _itemName;
	private long _itemGetGold;
	
	/// <summary>
	/// Set by the first FirstResetRandomItemCall and never cleared; SceneMoveUpdate uses it to
	/// choose between hiding the icon and resuming its cooldown.
	/// </summary>
	private bool _isFirstStart;

	void Awake () {
		// A second copy, for example the same object placed in a reloaded scene, removes its own
		// GameObject so the first instance and its countdown are kept.
		if(_randomItemCall != null && _randomItemCall != this){
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(transform.gameObject);
			_randomItemCall = this;
		}
	}

	void Start () {
		SceneMoveUpdate();
	}

	/// <summary>
	/// GameObject.Find returns null for a missing name, and GetComponent on that null throws, so
	/// these objects must exist in the scene when this runs.
	/// </summary>
	void SceneMoveUpdate () {
		_randomItemCallGroup = GameObject.Find("RandomItemCallGroup");
		_randomItemCallIcon = GameObject.Find("Icon_RandomIconCall");
		_itemImg = GameObject.Find("Icon_ItemImg_random").GetComponent<UISprite>();
		_labelItemName = GameObject.Find("Label_ItemName_random").GetComponent<UILabel>();
		_bnRandomItemRoll	=GameObject.Find("Bn_StopRandomItemRoll");
		_iconItemImgRandom = GameObject.Find("Icon_ItemImg_random");
		if(!_isFirstStart){
			_randomItemCallIcon.transform.localPosition = new Vector3(1000f,0f,0f);     // 숨김
		}else{
			// A reloaded scene's icon gets the time left of the countdown that goes on here.
			_randomItemCallIcon.SendMessage("CooltimeRestart",_currentTime);
		}
	}

	/// <summary>
	/// StartCoroutine runs the body up to the first yield at once, so _totalTime and _currentTime
	/// are already set when ResetRandomItemCall or FirstResetRandomItemCall returns.
	/// </summary>
	IEnumerator StartRandomItemCall () {
		_totalTime = GameMgr._gameMgr._randomItemDelayTime;
		_currentTime = _totalTime;
		_randomItemCallIcon.SendMessage("CooltimeRestart",_totalTime);
		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Time.deltaTime inside FixedUpdate gives the fixed timestep, so with a 0.02 s step a 60 s
	/// delay takes 3000 steps.
	/// </summary>
	void FixedUpdate () {
		if(!_isRandomItemCall){
			_currentTime -= Time.deltaTime;
			if(_currentTime <= 0){
				_isRandomItemCall = true;
				_currentTime = 0f;
			}
		}
	}
	
	void ShowRandomItemGroup () {
		_iconItemImgRandom.SendMessage("StartAni");
	}
	
	IEnumerator StopRollDice () {
		int _randomValue  	= GameMgr._gameMgr._systemDataMgr._randomItemValue;
		// Range(int, int) excludes the upper bound, so the item branch has a 1 in _randomValue
		// chance; with 5 the result is 0 to 4 and only 0 gives an item.
		int _random 		= UnityEngine.Random.Range(0,_randomValue);
		
		_iconItemImgRandom.SendMessage("StopAni");
		FxCall();
		yield return new WaitForSeconds(0.2f);

		if(_random == 0){
			_itemId = UnityEngine.Random.Range(0,10);
			CallItemInfo();
			ItemSaveUpdate(_itemId);
		}else if(_random > 0){
			CallGoldInfo();
			GameMgr._gameMgr.SubmitEventGold(_itemGetGold);
		}
		// The roll button stays hidden while the result shows; ClosedRandomItemGroup turns it back
		// on.
		_bnRandomItemRoll.SetActive(false);
		GameMgr._gameMgr.SendMessage("SoundPlayClear");
		// The countdown restarts 1 s after the result appears, and the group hides 1.5 s later.
		yield return new WaitForSeconds(1f);
		ResetRandomItemCall();
		yield return new WaitForSeconds(1.5f);
		ClosedRandomItemGroup();
	}


	/// <summary>
	/// Copies the name and count from the ItemState on ItemSlot_&lt;id&gt; and shows the matching
	/// item icon.
	/// </summary>
	void CallItemInfo () {
		GameObject 	_slot 	= GameObject.Find("ItemSlot_"+_itemId.ToString());
		ItemState 	_state 	= _slot.GetComponent<ItemState>();
		_itemName			= _state._itemName;
		_itemCount			= _state._itemCount;
		
		_itemImg.spriteName = "Icon_Item_"+_itemId.ToString();
		_labelItemName.text = _itemName;
	}
	
	void CallGoldInfo () {
		_itemName			= "GOLD";
		_itemCount			= 1;
		
		_itemImg.spriteName = "icon_gold";
		_itemGetGold		= GameMgr._gameMgr.RandomItemGetGold();	
		string GETGOLD_STR	= LanguageDataLoad._languageDataLoad._languageDb["TRANS_101"];
		// The "###,###" format adds group separators, so 12500 is shown as "12,500".
		_labelItemName.text = _itemGetGold.ToString("###,###")+" "+GETGOLD_STR;
	}
	

	/// <summary>
	/// Reads the saved count under "Item_&lt;id&gt;" (0 when the key is missing) and adds one.
	/// Refreshes the item slot, grants a level and raises the total item count, which it saves and
	/// checks against achievement 2. Then it shows the pickup message and refreshes the related
	/// rare slots.
	/// </summary>
	public void ItemSaveUpdate (int _value) {
		int _count			= PlayerPrefs.GetInt("Item_"+_value.ToString());
		_count				+= 1;
		PlayerPrefs.SetInt("Item_"+_value.ToString(),_count);
		
		GameObject _slot 	= GameObject.Find("ItemSlot_"+_value.ToString());
		ItemState _state	= _slot.GetComponent<ItemState>();
		_slot.SendMessage("SlotStart");

		GameMgr._gameMgr.MyLevelUp(1);
		
		GameMgr._gameMgr._getItemTotalCount++;
		PlayerPrefs.SetInt("GetItemTotalCount",GameMgr._gameMgr._getItemTotalCount);
		AchieveMgr._achieveMgr.CheckAchieveData(2,GameMgr._gameMgr._getItemTotalCount);
		
		_itemName = _state._itemName;
		string GET_TRANS = LanguageDataLoad._languageDataLoad._languageDb["TRANS_100"];
		GameMgr._gameMgr.SendMessage("ShowItemAddMessage","["+_itemName+"] "+GET_TRANS);
		
		GameObject.Find("RareItemSlot_"+_value.ToString()).SendMessage("ItemGetUpdate");
		// The "1" and "2" prefixes reach the second and third rare slots for the same item, e.g. item 3
		// also refreshes RareItemSlot_13 and RareItemSlot_23.
		GameObject.Find("RareItemSlot_1"+_value.ToString()).SendMessage("ItemGetUpdate");
		GameObject.Find("RareItemSlot_2"+_value.ToString()).SendMessage("ItemGetUpdate");
	}
	
	public void ResetRandomItemCall () {
		_currentTime = _totalTime;
		_isRandomItemCall = false;
		
		StartCoroutine(StartRandomItemCall());
	}

	/// <summary>
	/// Only the first call takes effect; it also moves the icon from its hidden spot at x=1000 to
	/// the origin.
	/// </summary>
	public void FirstResetRandomItemCall () {
		if(!_isFirstStart){
			_isFirstStart = true;
			_currentTime = _totalTime;
			_isRandomItemCall = false;
		
			StartCoroutine(StartRandomItemCall());
			
			_randomItemCallIcon.transform.localPosition = new Vector3(0f,0f,0f);
		}
	}
	
	void ClosedRandomItemGroup () {
		_randomItemCallGroup.transform.localPosition = new Vector3(-1500f,0f,0f);	// 뒤로 숨김.
		// Clearing the label and showing the button again leaves the group ready for the next
		// roll.
		_labelItemName.text 						= "";
		_bnRandomItemRoll							.SetActive(true);
	}
	
	void FxCall () {
		// The effect prefab is entry 0 of the ObjectLink array; the clone is parented to the item
		// image at unit scale so it plays over the icon.
		_fxCestOpen			= GameObject.Find("ObjectLink").GetComponent<ObjectLink>()._object[0];
		GameObject _clone	= Instantiate(_fxCestOpen);
		_clone				.transform.parent 		= _itemImg.transform;
		_clone				.transform.localScale 	= new Vector3(1f,1f,1f);
		_clone				.transform.localPosition= new Vector3(0f,0f,0f);
		_clone				.SetActive(true);
	}
}
