/*
 * Runs one dungeon slot on a map. Its level is saved as "Map_<map>_SlotLv_<slot>": a negative
 * level means locked, 0 means it can be opened for gold, and a positive level means active.
 * SlotStart redraws the slot from that value, and the first time the slot is active it starts
 * looping coroutines for gold income, help calls and the hero/monster animation. SlotOpen and LvUp
 * spend gold, save the new level and run SlotStart again. Reaching level 5 unlocks the next slot
 * by writing 0 for it. GameMgr._currentOpenSlotPopup tracks which slot's popup is open, so only
 * one is open at a time.
 */
using UnityEngine;
using System.Collections;

public class SlotState : MonoBehaviour {

	public GameObject _screenGroup;
	
	public GameObject _labelLvUpGold;
	public GameObject _labelEarnGold;
	
	public GameObject _fxGoldLabel;
	
	

	public GameObject _mapBg;
	public GameObject _mapBgOutline;
	
	public UILabel _labelSlotNum;
	public UILabel _labelLv;
	
	
	public GameObject _groupSlotOpen;
	public GameObject _groupSlotLvUp;
	
	public GameObject _iconLockDis;
	public GameObject _iconLockEn;

	public GameObject _fxLvup;
	public GameObject _fxOpen;


	public int			_mapId;				// 던전 ID
	public int			_slotId;				// 슬롯 ID
	public int			_slotLv;				// 슬롯 Lv
	public long			_unitDigGold;			// 1초간 파는 양
	public long			_lvUpGold;			// 슬롯 레벨업 비용
	
	/// <summary>
	/// Starts the income and animation coroutines only once per component, even though SlotStart
	/// runs again on every level change.
	/// </summary>
	private bool		_isEarnGold;
	
	private GameMgr		_gameMgr;
	
	public GameObject	_groupHeroHelp;
	public GameObject	_groupThanksHero;
	
	/// <summary>
	/// True from the start of a help roll until the roll fails or ThankYouHero answers it, so help
	/// coroutines never overlap for one slot.
	/// </summary>
	public bool			_isHelpCall;
	
	/// <summary>
	/// Entries 0 and 1 are the parents for the hero and the monster; SetHero and SetMonster replace
	/// entries 2 and 3 with the spawned animators.
	/// </summary>
	public Animator[]	_objAni;
	
	/// <summary>
	/// The level a slot must reach before the next slot unlocks.
	/// </summary>
	private int			_canOpenNextDunLv = 5;

	void Awake () {
		_gameMgr		= GameMgr._gameMgr;
	}

	void Start () {
		_labelSlotNum.text	= _slotId.ToString();
		_isHelpCall			= false;
	}
	
	void SlotStart () {
		// A missing key reads as 0, so a slot with no saved level counts as openable.
		_slotLv				= PlayerPrefs.GetInt("Map_"+_mapId.ToString()+"_SlotLv_"+_slotId.ToString());
		_labelLv.text		= "";
		
		_unitDigGold		= _gameMgr.UnitDigGold(_slotLv);		// 1초간 파는 양

		_mapBg.GetComponent<UISprite>().spriteName	= "DungeonBg_"+_mapId.ToString();
		
		if(_slotLv > 0){		// ------------ 슬롯 오픈
			MapSignSetting();
			
			// The level-up cost is the cost for the current level plus this slot's opening cost.
			_lvUpGold	= _gameMgr.LevelupGoldCount(_slotLv) + _gameMgr.SlotOpenGoldCount(_slotId);
			_labelLvUpGold		.GetComponent<UILabel>().text	= _lvUpGold.ToString("###,###");
			
			_screenGroup	.SetActive(true);
			_labelSlotNum	.transform	.parent	.gameObject.SetActive(true);
			// Level 1200 is shown as "Lv.1,200"; the "###,###" format groups digits.
			_labelLv		.text		= "Lv."+_slotLv.ToString("###,###");
			_labelLv		.gameObject.SetActive(true);

			if(!_isEarnGold){
				_isEarnGold = true;
				StartCoroutine(EarnGold());
				SetHero();
				SetMonster();
				StartCoroutine(RandomHeroAni());
			}
			
			_mapBg			.GetComponent<UISprite>().color = new Color(1f,1f,1f);
			_iconLockDis	.SetActive(false);
			_iconLockEn		.SetActive(false);
			_labelLvUpGold	.SetActive(true);
		}else if(_slotLv == 0){	// ------------ 오픈 안 한 슬롯
			_lvUpGold			= _gameMgr.SlotOpenGoldCount(_slotId);	// 슬롯 오픈 비용
			_labelLvUpGold.GetComponent<UILabel>().text		= _lvUpGold.ToString("###,###");
			_screenGroup.SetActive(false);
			_labelSlotNum.transform.parent.gameObject.SetActive(true);
			_labelLv.gameObject.SetActive(false);
			_iconLockDis.SetActive(false);
			_iconLockEn	.SetActive(true);
			_labelLvUpGold.SetActive(true);
		}else if(_slotLv < 0){	// ------------ 잠긴 슬롯
			// A locked slot checks Slot_<id-1>. If that slot has reached level 5, this one is
			// saved as 0 and SlotStart runs again, this time taking the openable branch.
			SlotState _stateSlot = GameObject.Find("Slot_"+(_slotId-1).ToString()).GetComponent<SlotState>();
			if(_stateSlot._slotLv < _canOpenNextDunLv){
				_screenGroup	.SetActive(false);
				_iconLockDis	.SetActive(true);
				_labelLvUpGold	.SetActive(false);
			}else if(_stateSlot._slotLv >= _canOpenNextDunLv){
				PlayerPrefs.SetInt("Map_"+_mapId.ToString()+"_SlotLv_"+_slotId.ToString(),0);
				SlotStart();
			}


		}
		
		_labelEarnGold.GetComponent<UILabel>().text	= _unitDigGold.ToString();



	}
	
	// 레벨업이나 장비 착용 했을 때 보상량 증가를 인터페이스에 표시
	void UnitDigGoldInfoUpdate () {
		_unitDigGold		= _gameMgr.UnitDigGold(_slotLv);		// 1초간 파는 양
		_labelEarnGold.GetComponent<UILabel>().text	= _unitDigGold.ToString();
		
		if(_slotLv > 0){
			_lvUpGold		= _gameMgr.LevelupGoldCount(_slotLv) + _gameMgr.SlotOpenGoldCount(_slotId);
			_labelLvUpGold	.GetComponent<UILabel>().text	= _lvUpGold.ToString("###,###");
		}else if(_slotLv == 0){
			_lvUpGold		= _gameMgr.SlotOpenGoldCount(_slotId);	// 슬롯 오픈 비용
			_labelLvUpGold.GetComponent<UILabel>().text		= _lvUpGold.ToString("###,###");
		}
	}
	
	/// <summary>
	/// Each pass waits 2.5 to 3 s, adds one second's dig gold, spawns a floating label and tries a
	/// help call. It then starts a new copy of itself, so the chain keeps running as long as the
	/// object runs coroutines.
	/// </summary>
	IEnumerator EarnGold () {
		float _randomTime 		= UnityEngine.Random.Range(2.5f,3f);
		yield return new WaitForSeconds(_randomTime);
		_gameMgr.SubmitEventGold(_unitDigGold);
		
		GameObject _clone		= Instantiate(_fxGoldLabel);
		_clone					.transform.parent 			= this.transform;
		_clone					.transform.localScale		= new Vector3(1f,1f,1f);
		_clone					.transform.localPosition	= new Vector3(0f,10f,0f);
		_clone					.SetActive(true);
		
		StartCoroutine(RandomCallHelp());
		
		StartCoroutine(EarnGold());
	}
	
	void MapSignSetting () {
		UISprite _signBg 	= _labelSlotNum.transform.parent.GetComponent<UISprite>();
		// The sign colour index is the level divided by 10 and truncated, capped at 9: level 37
		// gives 3 and level 150 gives 9, so _mapColor needs at least 10 entries.
		int _signCount		= (int)(_slotLv*0.1f);
		if(_signCount < 10){
			_signBg.color	= _gameMgr._mapColor[_signCount];
		}else if(_signCount >= 10){
			_signBg.color	= _gameMgr._mapColor[9];
		}
	}
	
	void SlotOpen () {
		// For an openable slot, _lvUpGold holds the opening cost set by SlotStart.
		if(_gameMgr.CanGoldSpend(_lvUpGold)){
			_gameMgr.SpendGold(_lvUpGold);
			PlayerPrefs.SetInt("Map_"+_mapId.ToString()+"_SlotLv_"+_slotId.ToString(),1);
			SlotStart();
			_gameMgr.MyLevelUp(2);
			
			GameMgr._gameMgr._openDungeonCount++;
			PlayerPrefs.SetInt("OpenDungeonCount",GameMgr._gameMgr._openDungeonCount);
			AchieveMgr._achieveMgr.CheckAchieveData(1,GameMgr._gameMgr._openDungeonCount);
			
			// The level is now 1, so ShowSlotPopup opens the level-up popup in place of the open
			// popup just hidden.
			_groupSlotOpen.SetActive(false);
			ShowSlotPopup();
			
			GameObject.Find("MapState_"+_mapId.ToString()).SendMessage("MapInfoCallSimplyMapOpen");
			
			FxObjCopyShow(_fxOpen,this.gameObject);
			
			GameMgr._gameMgr.SendMessage("SoundPlayLevelup");
		}else{
			_gameMgr.SendMessage("ShowGoldLessMessage");
		}
	}
	
	void LvUp () {
		if(_gameMgr.CanGoldSpend(_lvUpGold)){
			_gameMgr.SpendGold(_lvUpGold);
			int _addValue = _slotLv + 1;
			PlayerPrefs.SetInt("Map_"+_mapId.ToString()+"_SlotLv_"+_slotId.ToString(),_addValue);
			SlotStart();
			
			// The next slot is unlocked only when the new level is exactly 5, so this happens
			// once; slot 99 has no next slot.
			if(_slotId < 99 && _addValue == _canOpenNextDunLv){
				PlayerPrefs.SetInt("Map_"+_mapId.ToString()+"_SlotLv_"+(_slotId+1).ToString(),0);
				GameObject.Find("Slot_"+(_slotId+1).ToString()).SendMessage("SlotStart");
			}
			_gameMgr.MyLevelUp(1);
			
			GameObject.Find("MapState_"+_mapId.ToString()).SendMessage("MapInfoCallSimplyLvup",_slotLv);
			
			FxObjCopyShow(_fxLvup,this.gameObject);
			
			GameMgr._gameMgr.SendMessage("SoundPlayLevelup");
		}else{
			_gameMgr.SendMessage("ShowGoldLessMessage");
		}
	}
	
	void ShowSlotPopup () {
		// 0 means no popup is open; any other open slot's popup is closed first.
		if(_gameMgr._currentOpenSlotPopup > 0){
			GameObject.Find("Slot_"+_gameMgr._currentOpenSlotPopup.ToString()).SendMessage("CloseSlotPopup");
		}
		
		if(_slotLv < 0){
			
		}else if(_slotLv == 0){
			_mapBgOutline	.SetActive(true);
			_groupSlotOpen.SetActive(true);
			_gameMgr._currentOpenSlotPopup = _slotId;
		}else if(_slotLv > 0){
			_mapBgOutline	.SetActive(true);
			_groupSlotLvUp.SetActive(true);
			_gameMgr._currentOpenSlotPopup = _slotId;
		}
	}
	
	void CloseSlotPopup () {
		_mapBgOutline	.SetActive(false);
		_groupSlotOpen.SetActive(false);
		_groupSlotLvUp.SetActive(false);
		_gameMgr._currentOpenSlotPopup = 0;
		
	}
	
	IEnumerator RandomCallHelp () { 
		// The call waits 4 to 6 s, since the int Range excludes 7, then has a 1 in _helpCallRate
		// chance. The global limit is checked again because other slots may have raised _helpCount
		// during the wait.
		if(_isHelpCall == false && GameMgr._gameMgr._helpCount < GameMgr._gameMgr._systemDataMgr._helpMaxCount){
			_isHelpCall = true;
			int _randomTime = Random.Range(4,7);
			yield return new WaitForSeconds(_randomTime);
			if(_isHelpCall == true){
				int _randomValue 		= GameMgr._gameMgr._systemDataMgr._helpCallRate;
				int _random 			= UnityEngine.Random.Range(0,_randomValue);
				if(_random == 0 && GameMgr._gameMgr._helpCount < GameMgr._gameMgr._systemDataMgr._helpMaxCount){
					_groupHeroHelp.SetActive(true);
					GameMgr._gameMgr._helpCount++;
				}else{
					_isHelpCall = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Frees this slot for new help calls and releases one count of the global help limit.
	/// </summary>
	void ThankYouHero () {
		_isHelpCall = false;
		GameMgr._gameMgr._helpCount--;
		
		_groupHeroHelp.SetActive(false);
		_groupThanksHero.SetActive(true);
		int _randomMaxValue 	= GameMgr._gameMgr._systemDataMgr._helpRewardItemValue;
		int _random 			= UnityEngine.Random.Range(0,_randomMaxValue);	//	리턴되는 랜덤값이 0이면 '아이템획득' else 골드 보상
		if(_random > 0){
			// Gold reward is one second's dig gold times the help multiplier, for example 40 × 30
			// = 1200.
			long _helpEarnGoldValue	= GameMgr._gameMgr.HelpGetGoldValue();
			long _helpGetGoldCount 	= _unitDigGold * _helpEarnGoldValue;
			_gameMgr.SubmitEventGold(_helpGetGoldCount);
			_labelEarnGold.GetComponent<UILabel>().text	= _helpGetGoldCount.ToString();
			
			GameObject _clone		= Instantiate(_fxGoldLabel);
			_clone					.transform.parent 			= this.transform;
			_clone					.transform.localScale		= new Vector3(1.5f,1.5f,1f);
			_clone					.transform.localPosition	= new Vector3(0f,10f,0f);
			_clone					.SetActive(true);
			_labelEarnGold.GetComponent<UILabel>().text	= _unitDigGold.ToString();
		}else if(_random == 0){
			// Grants item 0 to 9 through the shared ItemSaveUpdate, which also saves the item and
			// shows its message.
			int _randomItemValue 	= UnityEngine.Random.Range(0,10);
			RandomItemCall._randomItemCall.ItemSaveUpdate(_randomItemValue);
			GameMgr._gameMgr.SendMessage("SoundPlayClear");
		}
	}
	
	void FxObjCopyShow (GameObject _obj, GameObject _parent) {
		GameObject _clone		= Instantiate(_obj);
		_clone					.transform.parent 			= _parent.transform;
		_clone					.transform.localPosition	= new Vector3(0f,0f,0f);
		_clone					.transform.localScale		= new Vector3(1f,1f,1f);
		_clone					.SetActive(true);
	}
	
	/// <summary>
	/// Plays two attack rounds 2 to 3 s apart. It then destroys the spawned monster, plays the
	/// appear animation 1 s later, spawns a new monster and starts over.
	/// </summary>
	IEnumerator RandomHeroAni () {
		float _randomTime = UnityEngine.Random.Range(2f,3f);
		yield return new WaitForSeconds(_randomTime);
		_objAni[0].Play("HeroAni_Attack");
		_objAni[1].Play("HeroAni_Hit");
		_objAni[2].Play("Attack");
		_objAni[3].Play("Walk");
		
		_randomTime = UnityEngine.Random.Range(2f,3f);
		yield return new WaitForSeconds(_randomTime);
		_objAni[0].Play("HeroAni_Attack");
		_objAni[1].Play("HeroAni_Hit");
		_objAni[2].Play("Attack");
		_objAni[3].Play("Walk");
		
		yield return new WaitForSeconds(1f);
		_objAni[3].gameObject.SetActive(false);
		Destroy(_objAni[3].gameObject);
		yield return new WaitForSeconds(1f);
		_objAni[1].Play("HeroAni_AppearMon");
		SetMonster();
		StartCoroutine(RandomHeroAni());
	}
	
	/// <summary>
	/// Picks one hero prefab at random and places it under _objAni[0] at a fixed offset and scale.
	/// </summary>
	void SetHero () {
		int _random 			= Random.Range(0,_gameMgr._heroObjLink._object.Length);
		GameObject _newHero		= Instantiate(_gameMgr._heroObjLink._object[_random]);
		_newHero				.transform.parent 			= _objAni[0].gameObject.transform;
		_newHero				.transform.localPosition	= new Vector3(-60f,-15f,-1f);
		_newHero				.transform.localScale		= new Vector3(70f,70f,1f);
		_objAni[2]				= _newHero.GetComponent<Animator>();
	}
	
	/// <summary>
	/// The monster pool widens as the level rises. With 10 prefabs, level 1 uses only index 9,
	/// levels 2 to 4 use 8 to 9, levels 5 to 9 use 7 to 9, levels 10 to 14 use 6 to 9, and level 15
	/// and up use all.
	/// </summary>
	void SetMonster () {
		int _max 		= _gameMgr._monsterObjLink._object.Length;
		int _value 		= 0;
		if(_slotLv == 1){
			_value 		= _max-1;
		}
		if(_slotLv >		1 && _slotLv < 5){
			_value 		= _max-2;
		}
		if(_slotLv >=		5 && _slotLv < 10){
			_value 		= _max-3;
		}
		if(_slotLv >=		10 && _slotLv < 15){
			_value 		= _max-4;
		}
		if(_slotLv >=		15){
			_value 		= 0;
		}
		
		int _random 	= Random.Range(_value,_max);
		
		GameObject _newMons	= Instantiate(_gameMgr._monsterObjLink._object[_random]);
		_newMons		.transform.parent 			= _objAni[1].gameObject.transform;
		_newMons		.transform.localPosition	= new Vector3(-60f,-15f,0f);
		_newMons		.transform.localScale		= new Vector3(70f,70f,1f);
		_objAni[3]		= _newMons.GetComponent<Animator>();
		_objAni[3].gameObject.SetActive(true);
	}

}
