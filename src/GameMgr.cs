/*
 * GameMgr is the scene's single game manager: it holds the player's level, gold and ruby, loads
 * them from PlayerPrefs in Awake and writes them back after every change. Gold is split across two
 * longs, a low part below 10^15 and a count of whole 10^15 units, and BigNumberAdd,
 * BigNumberSubtract and CanGoldSpend carry or borrow between them. Cost and reward formulas
 * combine SystemDataMgr balance values, the selected map and buff percentages, and the purchased
 * buffs are rebuilt from saved levels by PurchaseBuffInfoCall. Start builds the 99 dungeon slots
 * over many frames, and AllBuffUpdate pushes buff changes to tap gold, labels and each slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameMgr : MonoBehaviour
{
	/// <summary>
	/// Static instance set in Awake so other scripts can reach this manager without a lookup.
	/// </summary>
	public static GameMgr _gameMgr;

	public int _currentOpenSlotPopup;

	public GameObject _screenObj;

	public GameObject _fxTapGoldLabel;
	public GameObject _fxTapGold;
	public GameObject _labelTapLvUpGold;
	public GameObject _fxLvup;

	public Color[] _mapColor;

	public ObjectLink _heroObjLink;
	public ObjectLink _monsterObjLink;

	/// <summary>
	/// Local x positions of the three slot columns, indexed by the column counter in SetScreenObj.
	/// </summary>
	float[] _xGroup = {-224, 0, 224};

	public float _randomItemDelayTime;

	//버프
	public float _buffEarnGold;
	public float _buffLvupGold;
	public float _buffTapGold;
	public float _buffTapLvupGold;
	public float _buffItemGetTime;




	public int _purchaseBuffLv_0;
	public int _purchaseBuffLv_1;
	public int _purchaseBuffLv_2;
	public int _purchaseBuffLv_3;
	public int _purchaseBuffLv_4;
	/// <summary>
	/// Percentages derived from the five purchase levels in PurchaseBuffInfoCall; each is added to
	/// the matching _buff field wherever a buff is applied.
	/// </summary>
	public float _purchaseBuffEarnGold;
	public float _purchaseBuffLvupGold;
	public float _purchaseBuffTapGold;
	public float _purchaseBuffTapLvupGold;
	public float _purchaseBuffItemGetTime;



	public SystemDataMgr _systemDataMgr;
	GameObject _goldLessMessageGroup;
	GameObject _tapBoxGroup;
	Transform _screenScrollView;

	//빅넘버
	long _limitGold = 9000000000000000000;
	/// <summary>
	/// 10^15, the boundary between the low gold part and one unit of _myGoldB.
	/// </summary>
	long _cutNumber = 1000000000000000;
	/// <summary>
	/// Fifteen zero digits with group separators, so the low part is zero-padded when a high part
	/// is shown. For example, _myGoldB 2 and _myGold 5 display as 2,000,000,000,000,005.
	/// </summary>
	string _formatString = "000,000,000,000,000";
	public long _myLevel;
	/// <summary>
	/// _myGold normally holds the part below _cutNumber, and _myGoldB counts whole _cutNumber units
	/// on top of it.
	/// </summary>
	public long _myGold;
	public long _myRuby;
	public long _myGoldB; //빅넘버 저장공간 별도의 저장공간 이유는 근래 문자열 형변환의 문제 - 스마트폰 0,0을 표시하지 못함







	//캐릭터 라벨
	UILabel _labelMyLevel;
	UILabel _labelMyGold;
	UILabel _labelMyRuby;

	//탭골드 관련
	int _tapLv;
	/// <summary>
	/// Cached by TapGoldInfoUpdate; SubmitTapGold adds _tapGold, and TapLvUp checks and spends
	/// _tapLvUpGold.
	/// </summary>
	long _tapGold;
	long _tapLvUpGold;

	public bool _rateIt;


	//기타
 	public int _openDungeonCount;
	public int _getItemTotalCount;
	public int _helpCount;

	//라벨
	UILabel _labelAssetAddMessage;
	UILabel _labelDelayTimeGold;

	//사운드
	SoundDataAssetLink _soundDataAssetLink;
	AudioSource _audio;

	/// <summary>
	/// Set in DungeonInfoCall during Start and read by the slot-creation coroutine and the slot,
	/// dig and level-up cost formulas.
	/// </summary>
	int _selectMap;
	
	void Awake ()
	{
		
		// The SystemDataMgr lookup must come before TapGoldInfoUpdate below, which reads balance
		// values from it.
		_gameMgr = this;
        _systemDataMgr = GameObject.Find("SystemDataMgr").GetComponent<SystemDataMgr>();

		_openDungeonCount = PlayerPrefs.GetInt("OpenDungeonCount");
		_getItemTotalCount = PlayerPrefs.GetInt("GetItemTotalCount");
		// Not loaded from PlayerPrefs, so it starts at zero on every run.
		_helpCount = 0;

		//캐릭터 정보
		_myLevel = long.Parse(PlayerPrefs.GetString("MyLevel"));
		_myGold = long.Parse(PlayerPrefs.GetString("MyGold"));
		_myGoldB = long.Parse(PlayerPrefs.GetString("MyGoldB"));
		_myRuby = long.Parse(PlayerPrefs.GetString("MyRuby"));
		_labelMyLevel = GameObject.Find("Label_MyLevel").GetComponent<UILabel>();
		_labelMyLevel.text = "Lv."+_myLevel.ToString("###,###");
		
		_labelMyGold = GameObject.Find("Label_MyGold").GetComponent<UILabel>();
		MyGoldToTextLabel();

		_labelMyRuby = GameObject.Find("Label_MyRuby").GetComponent<UILabel>();
		_labelMyRuby.text = _myRuby.ToString("###,###");
		// The "###,###" format gives an empty string for zero, so zero is written out explicitly.
		if(_myRuby == 0)
		{
			_labelMyRuby.text = "0";
		}

 		//탭골드 관련
		TapGoldInfoUpdate();

		//골드 부족 메시지 그룹
		_goldLessMessageGroup = GameObject.Find("GoldLessMessageGroup");
		_tapBoxGroup = GameObject.Find("TapBoxGroup");


		//보상팝업 관련 라벨
		_labelAssetAddMessage = GameObject.Find("Label_AssetAddMessage").GetComponent<UILabel>();
		_labelDelayTimeGold = GameObject.Find("Label_DelayTimeGold").GetComponent<UILabel>();


		//뽑기 상자 시간 계산
		_randomItemDelayTime = RandomItemDelayTime(_buffItemGetTime, _purchaseBuffItemGetTime);

		//버프
        PurchaseBuffInfoCall();


		//사운드
		_soundDataAssetLink = GameObject.Find("SoundDataAssetLink").GetComponent<SoundDataAssetLink>();
		_audio = GetComponent<AudioSource>();

	}

	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
 		DungeonInfoCall();

		//슬롯 스크린 생성부분
		_screenScrollView = GameObject.Find("ScreenScrollView").transform;
		
		// Runs after DungeonInfoCall so every slot receives the loaded map id.
		StartCoroutine( SetScreenObj() );
		

		//사운드
		BgmCall();

		//튜토리얼
		ShowTutorial();
	}

	/// <summary>
	/// Creates slots 1 to 99 in rows of three, waiting 0.01 s after each one. Tracing: slots 1 to 3
	/// sit at y 360 with x -224, 0 and 224, then the column wraps and slot 4 lands at (-224, 110).
	/// Item equipment and random item setup run only after the last slot exists.
	/// </summary>
	IEnumerator SetScreenObj()
	{

		int _x = 0;
		float _y = 360;
 		//던젼 슬롯 초기 생성
		for(int _i = 1; _i < 100; _i++)
		{
 			GameObject _clone = Instantiate(_screenObj);
			_clone.name = "Slot_" + _i.ToString();
			_clone.transform.parent = _screenScrollView;
			_clone.transform.localScale = new Vector3(1,1,1);
			_clone.transform.localPosition = new Vector3( _xGroup[_x], _y ,1);
			// Ids are assigned before SlotStart is sent so the slot can use them when it starts.
			_clone.GetComponent<SlotState>()._mapId = _selectMap;
			_clone.GetComponent<SlotState>()._slotId = _i;
			_clone.SendMessage("SlotStart");

 			_x +=1;
			if(_x == 3)
			{
				_x = 0;
				_y -= 250f;
			}

			yield return new WaitForSeconds(.01f);
		}
		ItemMgr._itemMgr.EquipItemInfo();
		RandomItemCall._randomItemCall.FirstResetRandomItemCall();

	}
	public void SubmitEventGold(long _value){

		BigNumberAdd(_value);
		PlayerPrefs.SetString("MyGold", _myGold.ToString());
		PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();
	}
	public void SubmitTapGold(){

		BigNumberAdd(_tapGold);
		PlayerPrefs.SetString("MyGold", _myGold.ToString());
		PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
        MyGoldToTextLabel();
	}
	/// <summary>
	/// Offline or delay reward. Delays under 3 seconds give nothing. Otherwise each of the five
	/// MapState_0 to MapState_4 objects adds delay × its dig gold × 5. For example, 10 s with 2
	/// gold per map gives 100 per map, 500 in total.
	/// </summary>
	public void SubmitDelayTimeGold(float _delayTime)
	{
		if(_delayTime >= 3)
		{
			long _allGold = 0;
			for(int _i = 0; _i < 5; _i++)
			{
				long _mapGetGold = GameObject.Find("MapState_"+ _i.ToString()).GetComponent<MapState>()._mapGetGold;
				_allGold += (long)(_delayTime * _mapGetGold * 5);
			}
			BigNumberAdd(_allGold);
			PlayerPrefs.SetString("MyGold", _myGold.ToString());
			PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());
			MyGoldToTextLabel();

 			StartCoroutine( ShowDelayTimeGoldMessage(_allGold.ToString("###,###")) );
 		}
	}
	/// <summary>
	/// Does no affordability check itself; TapLvUp calls CanGoldSpend first.
	/// </summary>
	public void SpendGold(long _value){

		BigNumberSubtract(_value);
        MyGoldToTextLabel();
		
		PlayerPrefs.SetString("MyGold", _myGold.ToString());
		PlayerPrefs.SetString("MyGoldB", _myGoldB.ToString());

	}

	public void SubmitEventRuby(int _value){

		_myRuby += _value;
		// Rubies share the same cap as the gold high part.
		if(_myRuby > _limitGold) _myRuby = _limitGold;
		PlayerPrefs.SetString("MyRuby", _myRuby.ToString());
		_labelMyRuby.text = _myRuby.ToString("###,###");
		if(_myRuby == 0)
		{
			_labelMyRuby.text = "0";
		}
	}
	/// <summary>
	/// No floor here; the shop and buff callers compare the cost with _myRuby before calling.
	/// </summary>
	public void SpendRuby(long _value){
		_myRuby -= _value;
		PlayerPrefs.SetString("MyRuby", _myRuby.ToString());
		_labelMyRuby.text = _myRuby.ToString("###,###");
		if(_myRuby == 0)
		{
			_labelMyRuby.text = "0";
		}
	}

	/// <summary>
	/// With no high part it shows the plain low part. Otherwise it writes the high part, a comma,
	/// and the low part padded to fifteen digits. If _myGoldB is negative, neither branch runs and
	/// the label is emptied.
	/// </summary>
	void MyGoldToTextLabel(){
		
		string _stringGold = string.Empty; //문자변환용 바구니
		if(_myGoldB == 0){
			_stringGold = _myGold.ToString("###,###");
			if(_myGold == 0) _stringGold = "0";
		}
		else if(_myGoldB > 0){
			_stringGold += _myGoldB.ToString("###,###") + ","; //빅넘버 앞쪽 숫자
			_stringGold += _myGold.ToString(_formatString);	//빅넘버 뒷쪽 숫자			
		}
		_labelMyGold.text = _stringGold;
 	}

	/// <summary>
	/// Adds one tap of gold, then clones the tap effect under the same parent and places it at the
	/// pointer's world position seen through Camera_UI_2.
	/// </summary>
	void TapGold(){
		SubmitTapGold();
		GameObject _obj = Instantiate(_fxTapGold);
		_obj.transform.parent = _fxTapGold.transform.parent;
		_obj.transform.localScale = new Vector3(1,1,1);
		Camera _camera = GameObject.Find("Camera_UI_2").GetComponent<Camera>();
		Vector3 _mouse = _camera.ScreenToWorldPoint(Input.mousePosition);
		_obj.transform.position = _mouse;
		_obj.SetActive(true);
	}
	void TapLvUp()
	{
		if(CanGoldSpend(_tapLvUpGold)) {
 			SpendGold(_tapLvUpGold);
			// The new level is saved before TapGoldInfoUpdate because that method rereads TapLv
			// from PlayerPrefs; in the other order, the costs would be recomputed for the old
			// level.
			PlayerPrefs.SetInt("TapLv",_tapLv + 1);
			TapGoldInfoUpdate();
			MyLevelUp(1);
			FxObjCopyShow(_fxLvup,_fxLvup.transform.parent.gameObject);
			SoundPlayLevelup();
		}
		else {
			StartCoroutine( ShowGoldLessMessage() );
		}
	}

	/// <summary>
	/// Tap gold is level × digit count of the level × balance value, raised by the tap buff
	/// percent. Example: level 25, value 3 gives 25 × 2 × 3 = 150, and a 20% buff adds 30 to make
	/// 180. Level 0 gives 0 gold and a 0 cost.
	/// </summary>
	void TapGoldInfoUpdate()
	{
		//탭 직접 획득 골드 값 계산
		//기본식 : 탭레벨 x ( 탭레벨의 자리수 x 탭 골드 밸런스 값 )


		_tapLv = PlayerPrefs.GetInt("TapLv");

		long _tapGoldValue = _systemDataMgr._tapGoldValue;
		int _levelNumber = _tapLv.ToString().Length;
		_tapGold = _tapLv * _levelNumber * _tapGoldValue;
		
		//버프 골드 적용
		long _tapBuffGold = (long)( _tapGold * ((_buffTapGold + _purchaseBuffTapGold) * 0.01f) );
		_tapGold = _tapGold + _tapBuffGold;

		
		long _tapLvupGoldValue = _systemDataMgr._tapLvupGoldValue;
		// Casting to long before cubing keeps the cube in 64-bit. Example: level 10, value 2 gives
		// 2000, and a 5% buff lowers it to 1900.
		_tapLvUpGold =  ((long)_tapLv * _tapLv * _tapLv) * _tapLvupGoldValue;

		long _tapBuffLvup = (long)( _tapLvUpGold * ((_buffTapLvupGold + _purchaseBuffTapLvupGold) *0.01f) );
		_tapLvUpGold = _tapLvUpGold - _tapBuffLvup;

		GameObject.Find("Label_TapLvUpGold").GetComponent<UILabel>().text = _tapLvUpGold.ToString("###,###");
		GameObject.Find("Label_TapLv").GetComponent<UILabel>().text = "Tap_Lv." +_tapLv.ToString("###,###");		
		GameObject.Find("Label_TapInfo").GetComponent<UILabel>().text = _tapGold.ToString() + " Gold/tap";
		_fxTapGoldLabel.GetComponent<UILabel>().text = _tapGold.ToString();
	}
	void DungeonInfoCall()
	{
		// Map 0 reads language key TRANS_15, map 1 reads TRANS_16, and so on.
		_selectMap = PlayerPrefs.GetInt("SeleteMap");
		string _dungeonName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + (_selectMap + 15).ToString()];
		GameObject.Find("Label_DungeonName").GetComponent<UILabel>().text = _dungeonName;
		
	}
	/// <summary>
	/// Adds while keeping the low part below _cutNumber. Small value: 9e14 + 2e14 carries one unit
	/// into _myGoldB and leaves 1e14. Large value 2.5e15 onto 9e14: two units go to _myGoldB, the
	/// low part becomes 1.4e15, then one more unit is carried, leaving 4e14.
	/// </summary>
	void BigNumberAdd(long _value)
	{
		if(_myGold + _value > _cutNumber)
		{
			if(_cutNumber >= _value)
			{
				_myGoldB += (_myGold + _value) / _cutNumber;
 				_myGold = (_myGold + _value) % _cutNumber;
			}
			else
			{
				_myGoldB += _value / _cutNumber;
				_myGold += _value % _cutNumber;
			
				if(_myGold >= _cutNumber) {
				_myGoldB ++;
				_myGold = _myGold - _cutNumber;
				}
			}
		}
		else
		{
 			_myGold += _value;
		}
 
		if(_myGoldB > _limitGold) _myGoldB = _limitGold; //_myGoldB 리미트
	}

	/// <summary>
	/// Borrows from _myGoldB when the low part is too small. Example: _myGoldB 2, _myGold 1e14,
	/// value 3e14 gives _myGoldB 1 and _myGold 8e14. Nothing here stops _myGoldB going below zero,
	/// so callers check CanGoldSpend first.
	/// </summary>
	void BigNumberSubtract(long _value){

		if(_myGold < _value)
		{
			if(_cutNumber >= _value)
			{
				_myGoldB --;
				_myGold += _cutNumber - _value;
			}
			else
			{
				_myGoldB -= _value / _cutNumber;
				_myGold -= _value % _cutNumber;


				if(_myGold < 0) {
				_myGoldB --;
				_myGold = _cutNumber + _myGold;
				}
			}
		}
		else
		{
			_myGold -= _value;
		}

	}
	/// <summary>
	/// Price is slot id squared × 10^(map+1) × balance value. Example: slot 3 on map 0 with value 5
	/// gives 9 × 10 × 5 = 450.
	/// </summary>
	public long SlotOpenGoldCount(int _slotId)
	{
		long _valueD = _systemDataMgr._slotOpenGoldValue; //슬롯 오픈 밸런스 값
		long _mapValue = (long)Mathf.Pow(10, _selectMap + 1); //지역의 가치
		return (_slotId * _slotId) * _mapValue * _valueD;
	}
	/// <summary>
	/// Gold per dig is level × dig balance × (map factor ^ selected map), plus the earn buff
	/// percent. Example: level 4, balance 10, factor 3, map 2 gives 40 × 9 = 360, and a 50% buff
	/// makes 540.
	/// </summary>
	public long UnitDigGold(int _lv)
	{
		
		//기본 획득값은 슬롯레벨에 비례함 
		//슬롯 * 밸런스값 * (버프)%

		long _value = 0;
		long _valueD = _systemDataMgr._digGoldValue; //기본 채굴 골드값 밸런스
		_value = _lv * _valueD;


		long _valueMapValue = _systemDataMgr._digGoldValueOfMap; //던전간 골드량 차이
		long _mapOfDungeonValue = (long)Mathf.Pow(_valueMapValue, _selectMap); //던젼별 골드 격차
		if(_mapOfDungeonValue == 0) _mapOfDungeonValue = 1; //던젼간 값의 변화가 0이 되는 현상을 1로 수정
		_value = _value * _mapOfDungeonValue;

		//버프 골드 적용
		long _buffEarnGold = (long)( _value * ((this._buffEarnGold + _purchaseBuffEarnGold) *0.01f) );
		_value = _value + _buffEarnGold;		

		
		return _value;
	}
	/// <summary>
	/// Same formula as UnitDigGold, but the map exponent comes from the argument instead of the
	/// selected map.
	/// </summary>
	public long UnitDigGoldMapId(int _lv, int _mapId)
	{
		
		//기본 획득값은 슬롯레벨에 비례함 
		//슬롯 * 밸런스값 * (버프)%

		long _value = 0;
		long _valueD = _systemDataMgr._digGoldValue; //기본 채굴 골드값 밸런스
		_value = _lv * _valueD;


		long _valueMapValue = _systemDataMgr._digGoldValueOfMap; //던전간 골드량 차이
		long _mapOfDungeonValue = (long)Mathf.Pow(_valueMapValue, _mapId); //던젼별 골드 격차
		if(_mapOfDungeonValue == 0) _mapOfDungeonValue = 1; //던젼간 값의 변화가 0이 되는 현상을 1로 수정
		_value = _value * _mapOfDungeonValue;

		//버프 골드 적용
		long _buffEarnGold = (long)( _value * ((this._buffEarnGold + _purchaseBuffEarnGold) *0.01f) );
		_value = _value + _buffEarnGold;		

		
		return _value;
	}
	
	/// <summary>
	/// Base price by level: 3 at level 1, 20 at level 2, doubling from 40 at level 3 to 81920 at
	/// level 14, then 43 × level³ (145125 at level 15). The base is multiplied by the map factor
	/// and balance value, and the level-up buff then takes a percentage off. Level 0 falls into the
	/// cubic case and costs 0.
	/// </summary>
	public long LevelupGoldCount(int _lv)
	{
		//레벨업 구간별 기본 가격 
		long _lvLong = _lv;
		long _value = 0;

		long _valueMapValue = _systemDataMgr._lvupGoldValueOfMap; //던전간 골드량 차이
		long _mapOfDungeonValue = (long)Mathf.Pow(_valueMapValue, _selectMap); //던젼별 골드 격차
		if(_mapOfDungeonValue == 0) _mapOfDungeonValue = 1; //던젼간 값의 변화가 0이 되는 현상을 1로 수정

		if(_lv == 1){
			_value = 3;
		}
		else if(_lv == 2){
			_value = 20;
		}
		else if(_lv > 2 && _lv <= 14){
			_value = (long)(20 * Mathf.Pow(2, _lvLong-2));
		}
		else
		{
			_value = _lvLong * _lvLong * _lvLong * 43;
		}


		//레벨업 밸런스 값


		long _valueD = _systemDataMgr._lvupGoldValue;


 		_value = _value * _mapOfDungeonValue * _valueD;

		//버프 골드 적용
		long _buffLvupGold = (long)( _value * ((this._buffLvupGold + _purchaseBuffLvupGold) *0.01f) );
		_value = _value - _buffLvupGold;

		return _value;
	}

	/// <summary>
	/// (map+1) × balance × 10^(map+1). Example: map 1 with value 5 gives 2 × 5 × 100 = 1000.
	/// </summary>
	public long MapUnlockGold(int _mapId)
	{
		float _mapValue = Mathf.Pow(10, (_mapId+1));
		long _valueD = _systemDataMgr._mapUnlockValue;
		return (_mapId + 1) * _valueD * (long)_mapValue;
	}

	/// <summary>
	/// Reduces the base delay by the summed percentages. Example: base 300 with 10% total gives
	/// 270, and a total of 100% gives 0.
	/// </summary>
	public float RandomItemDelayTime(float _value, float _valueB)
	{
		//밸런스값 * 버프값
		float _delayTime = _systemDataMgr._randomItemDelayTimeValue;		
		float _buff = _delayTime * (_value + _valueB) * 0.01f;
		_delayTime -= _buff;
		return _delayTime;
	}

	public long RandomItemGetGold()
	{
 		//기본가격 = 내레벨 * 밸런스
 		//몇%적용
		long _value = 0;
		long _valueD = _systemDataMgr._randomGoldValue;
		_value = _myLevel * _valueD;
		// The integer overload excludes the upper bound, so the bonus is 1 to 9 percent. Example:
		// level 50 × value 10 = 500, and a roll of 4 adds 20.
		float _rng = Random.Range(1,10);
		_value += (long)(_value * _rng * 0.01f);
		return _value;
	}
	public long HelpGetGoldValue()
	{
		return _systemDataMgr._helpRewardGoldValue;
	}



	/// <summary>
	/// For values up to one unit, any high part at all is enough, because one _myGoldB unit is at
	/// least _cutNumber. Example for larger values: value 2.3e15 with _myGoldB 2 and _myGold 4e14
	/// gives a quotient of 2, equal to the high part, and a remainder of 3e14, which fits.
	/// </summary>
	public bool CanGoldSpend(long _value){
		bool _result = false;
		if(_value <= _cutNumber)
		{
			if(_myGoldB > 0 || _myGold >= _value)
			{
				_result = true;
			}
			else
			{
				_result = false;
			}
		}
		else
		{
			// _quotient is the number of whole 10^15 units in _value. Having more units than needed
			// always suffices, and having the same number means the remainders must be compared.
			long _quotient = (_value / _cutNumber);
			if(_quotient < _myGoldB)
			{
				_result = true;
			}
			else if (_quotient == _myGoldB)
			{
				// Because _quotient * _cutNumber is at most _value here, this modulo gives the same
				// result as _value % _cutNumber.
				long _remainder = (_value % (_quotient * _cutNumber));
				if(_remainder <= _myGold)
				{
					_result = true;
				}
				else
				{
 					_result = false;
				}
			}
			else
			{
				_result = false;
			}
		}
		return _result;
	}

	public void MyLevelUp(int _value)
	{
		_myLevel += _value;
		PlayerPrefs.SetString("MyLevel", _myLevel.ToString());
		_labelMyLevel.text = "Lv."+_myLevel.ToString("###,###");
		// Achievement progress is only reported below 10010, where the level fits the int the
		// check takes.
		if(_myLevel < 10010) AchieveMgr._achieveMgr.CheckAchieveData(0, (int)_myLevel);


		//레이팅팝업
		if(!_rateIt && _myLevel > 109){
			GameObject.Find("RatePopupMgr").SendMessage("OpenRatePopup");
		}
	}

	/// <summary>
	/// Saved buff levels are reloaded first, so the delay time, labels, tap gold and slots all use
	/// the new percentages. It needs all 99 slots from SetScreenObj to exist, because each one is
	/// looked up by name.
	/// </summary>
	public void AllBuffUpdate()
	{
		PurchaseBuffInfoCall();
		_randomItemDelayTime = RandomItemDelayTime(_buffItemGetTime, _purchaseBuffItemGetTime); 




		LabelBuffInfoInput();
		TapGoldInfoUpdate();
		for(int _i = 1; _i < 100; _i++)
		{
			GameObject.Find("Slot_" + _i.ToString()).SendMessage("UnitDigGoldInfoUpdate");
		}

		

	}






 

	/// <summary>
	/// Earn gold and tap gold buffs give 10% per level; the level-up discount, tap level-up
	/// discount and item time buffs give 1% per level.
	/// </summary>
	void PurchaseBuffInfoCall()
	{
		_purchaseBuffLv_0 = PlayerPrefs.GetInt("PurchaseBuff_0");
		_purchaseBuffLv_1 = PlayerPrefs.GetInt("PurchaseBuff_1");
		_purchaseBuffLv_2 = PlayerPrefs.GetInt("PurchaseBuff_2");
		_purchaseBuffLv_3 = PlayerPrefs.GetInt("PurchaseBuff_3");
		_purchaseBuffLv_4 = PlayerPrefs.GetInt("PurchaseBuff_4");
		_purchaseBuffEarnGold = _purchaseBuffLv_0 * 10;
		_purchaseBuffLvupGold = _purchaseBuffLv_1 * 1;
		_purchaseBuffTapGold = _purchaseBuffLv_2 * 10;
		_purchaseBuffTapLvupGold = _purchaseBuffLv_3 * 1;
		_purchaseBuffItemGetTime = _purchaseBuffLv_4 * 1;
 
		BuffUiInfo();
	}

	/// <summary>
	/// Builds one line per buff whose combined percent is above zero, using language keys TRANS_0
	/// to TRANS_4 as prefixes; the last line has no trailing newline.
	/// </summary>
	public void LabelBuffInfoInput()
	{
 		string[] _dataText = new string[5];
		for(int _i=0; _i < 5;_i++)
		{		
			_dataText[_i] = (LanguageDataLoad._languageDataLoad._languageDb["TRANS_" + _i.ToString()]);
		}

		UILabel _buffInfo = GameObject.Find("Label_BuffInfo").GetComponent<UILabel>();

		_buffInfo.text = string.Empty;
		float _buffEarnGold = this._buffEarnGold + _purchaseBuffEarnGold;
		if(_buffEarnGold > 0) _buffInfo.text += "★" + _dataText[0]  + _buffEarnGold.ToString() + "%\n";

		float _buffLvupGold = this._buffLvupGold + _purchaseBuffLvupGold;
		if(_buffLvupGold > 0) _buffInfo.text += "★" + _dataText[1] + _buffLvupGold.ToString() + "%\n";

		float _buffTapGold = this._buffTapGold + _purchaseBuffTapGold;
		if(_buffTapGold > 0) _buffInfo.text += "★" + _dataText[2] + _buffTapGold.ToString() + "%\n";

		float _buffTapLvupGold = this._buffTapLvupGold + _purchaseBuffTapLvupGold;
		if(_buffTapLvupGold > 0) _buffInfo.text += "★" + _dataText[3] + _buffTapLvupGold.ToString() + "%\n";

		float _buffItemGetTime = this._buffItemGetTime + _purchaseBuffItemGetTime;
		if(_buffItemGetTime > 0) _buffInfo.text += "★" + _dataText[4] + _buffItemGetTime.ToString() + "%"; //뽑기 상자 획득* 시간감소
	}




	//버프창연결
	
	void BuyGoldA()
	{
		//돈
		long _rubySpendGold = 5;

		//재화
		long _goldValue = 500000;
		// Trades 5 rubies for 500,000 gold, then sends OnClick to Bn_ShopClose to close the shop
		// and shows the gain. BuyGoldB does the same for 20 rubies and 10,000,000 gold.
		if( _rubySpendGold <= _myRuby )
		{
			SpendRuby(_rubySpendGold);
			SubmitEventGold(_goldValue);
			GameObject.Find("Bn_ShopClose").SendMessage("OnClick");

			string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_55"];
			StartCoroutine( ShowAssetAddMessage(_what, _goldValue) );
			SoundPlayClear();
		}
		else
		{
			StartCoroutine( ShowGoldLessMessage() );
		}
	}

	void BuyGoldB()
	{
		long _rubySpendGold = 20;
		long _goldValue = 10000000;
		if( _rubySpendGold <= _myRuby )
		{
			SpendRuby(_rubySpendGold);
			SubmitEventGold(_goldValue);
			GameObject.Find("Bn_ShopClose").SendMessage("OnClick");

			string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_55"];
			StartCoroutine( ShowAssetAddMessage(_what, _goldValue) );
			SoundPlayClear();
		}
		else
		{
			StartCoroutine( ShowGoldLessMessage() );
		}
	}
	
	/// <summary>
	/// Adds rubies directly with no spend check in this method; BuyRubyB and BuyFreeRuby follow the
	/// same steps with 1500 and 1.
	/// </summary>
	void BuyRubyA(){
		int _rubyValue = 100;
		SubmitEventRuby(_rubyValue);
		GameObject.Find("Bn_ShopClose").SendMessage("OnClick");

		string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
		StartCoroutine( ShowAssetAddMessage(_what, _rubyValue) );
		SoundPlayClear();
	}

	void BuyRubyB(){
		int _rubyValue = 1500;
		SubmitEventRuby(_rubyValue);
		GameObject.Find("Bn_ShopClose").SendMessage("OnClick");

		string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
		StartCoroutine( ShowAssetAddMessage(_what, _rubyValue) );
		SoundPlayClear();
	}

	void BuyFreeRuby()
	{
		int _rubyValue = 1;
		SubmitEventRuby(_rubyValue);
		GameObject.Find("Bn_ShopClose").SendMessage("OnClick");
 		string _what = LanguageDataLoad._languageDataLoad._languageDb["TRANS_56"];
		StartCoroutine( ShowAssetAddMessage(_what, _rubyValue) );
		SoundPlayClear();
	}

	void BuffUpEarnGoldUp()
	{
		// Capped at level 10. The cost is looked up for the current level, so level 0 costs 50.
		if(_purchaseBuffLv_0 < 10){
			//비용계산
			int _cost = PurchaseBuffNeedRuby(_purchaseBuffLv_0);
			if(_myRuby >= _cost){
				SpendRuby(_cost);
				_purchaseBuffLv_0++;
 				PlayerPrefs.SetInt("PurchaseBuff_0", _purchaseBuffLv_0);
				// The paired tap gold level is raised and saved before AllBuffUpdate reloads every
				// level from PlayerPrefs, so both increases take effect together.
				BuffUpTapGoldUp();
				AllBuffUpdate();
				string _buffText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"] + " " +LanguageDataLoad._languageDataLoad._languageDb["TRANS_43"] + " " + _purchaseBuffEarnGold + "%";
				StartCoroutine( ShowItemAddMessage(_buffText) );
				SoundPlayClear();
			}
			else{
				StartCoroutine( ShowGoldLessMessage() );
			}
		}
	}
	void BuffUpLvupGoldDown()
	{
		if(_purchaseBuffLv_1 < 10){
			//비용계산
			int _cost = PurchaseBuffNeedRuby(_purchaseBuffLv_1);
			if(_myRuby >= _cost){
				SpendRuby(_cost);
				_purchaseBuffLv_1++;
 				PlayerPrefs.SetInt("PurchaseBuff_1", _purchaseBuffLv_1);
				// Level-up discount purchases also raise the tap level-up discount level, in the
				// same order as the earn gold purchase.
				BuffUpTapLvupGoldDown();
				AllBuffUpdate();
				string _buffText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_41"] + " " + _purchaseBuffLvupGold + "%";
				StartCoroutine( ShowItemAddMessage(_buffText) );
				SoundPlayClear();
			}
			else{
				StartCoroutine( ShowGoldLessMessage() );
			}
		}
	}

	void BuffUpTapGoldUp()
	{
		// Has no cap of its own; it rises only together with the earn gold buff.
		_purchaseBuffLv_2 ++;
		PlayerPrefs.SetInt("PurchaseBuff_2", _purchaseBuffLv_2);
	}

	void BuffUpTapLvupGoldDown()
	{
		_purchaseBuffLv_3 ++;
		PlayerPrefs.SetInt("PurchaseBuff_3", _purchaseBuffLv_3);
	}
	void BuffUpRandomItemTime()
	{
		if(_purchaseBuffLv_4 < 10){
			//비용계산
			int _cost = PurchaseBuffNeedRuby(_purchaseBuffLv_4);
			if(_myRuby >= _cost){
				SpendRuby(_cost);
				_purchaseBuffLv_4++;
 				PlayerPrefs.SetInt("PurchaseBuff_4", _purchaseBuffLv_4);
				AllBuffUpdate();
				string _buffText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_4"] + " " + _purchaseBuffItemGetTime + "%";
				StartCoroutine( ShowItemAddMessage(_buffText) );
				SoundPlayClear();
			}
			else{
				StartCoroutine( ShowGoldLessMessage() );
			}
		}
	}


	/// <summary>
	/// Returns the price of the next level. Current level 0 costs 50, and current level 9 costs
	/// 5000. A current level of 10 or more matches no branch and returns 0, but the buy methods
	/// only call this below 10.
	/// </summary>
	int PurchaseBuffNeedRuby(int _lv)
	{
		int _value = 0;
		_lv ++;
		if(_lv == 1)
		{
			 _value = 50;
		}
		else if(_lv==2)
		{
			_value = 100;		
		}
		else if(_lv==3)
		{
			_value = 200;
		}
		else if(_lv==4)
		{
			_value = 500;
		}
		else if(_lv==5)
		{
			_value = 1000;
		}
		else if(_lv==6)
		{
			_value = 1500;
		}
		else if(_lv==7)
		{
			_value = 2000;
		}
		else if(_lv==8)
		{
			_value = 3000;
		}
		else if(_lv==9)
		{
			_value = 4000;
		}
		else if(_lv==10)
		{
			_value = 5000;
		}
		return _value;
	}



	void BuffUiInfo()
	{
		string _earnGold = LanguageDataLoad._languageDataLoad._languageDb["TRANS_39"];
		string _up = LanguageDataLoad._languageDataLoad._languageDb["TRANS_43"];
		
		string _lvupGold = LanguageDataLoad._languageDataLoad._languageDb["TRANS_44"];
		string _down = LanguageDataLoad._languageDataLoad._languageDb["TRANS_40"];
		
		string _itemGetTime = LanguageDataLoad._languageDataLoad._languageDb["TRANS_4"];

		UILabel _labelEarnGoldText = GameObject.Find("Label_BuyBuffEarnGoldUpGold").GetComponent<UILabel>();
 		UILabel _labelLvupGoldText = GameObject.Find("Label_BuyBuffLvupGoldDownGold").GetComponent<UILabel>();
		UILabel _labelEarnGoldInfo = GameObject.Find("Label_BuyBuffEarnGoldUpInfo").GetComponent<UILabel>();
 		UILabel _labelLvupGoldInfo = GameObject.Find("Label_BuyBuffLvupGoldDownInfo").GetComponent<UILabel>();
		UILabel _labelItemDelayTimeText = GameObject.Find("Label_BuyBuffChestBoxTime").GetComponent<UILabel>();
 		UILabel _labelItemDelayTimeInfo = GameObject.Find("Label_BuyBuffChestBoxTimeInfo").GetComponent<UILabel>();

		// Below the cap, the shop shows the next price and the next percentage (current + 10 for
		// earn gold, + 1 for the others). At 10 or above, it shows MAX and the current percentage.
		if(_purchaseBuffLv_0 < 10)
		{
			_labelEarnGoldText.text = PurchaseBuffNeedRuby(_purchaseBuffLv_0).ToString();
			string _value = (_purchaseBuffEarnGold + 10).ToString();
			_labelEarnGoldInfo.text = _earnGold + " " + _value + "% " + _up;

		}

		if(_purchaseBuffLv_0 >= 10){
			_labelEarnGoldText.text = "MAX";
			string _value = (_purchaseBuffEarnGold).ToString();
			_labelEarnGoldInfo.text = _earnGold + " " + _value + "% " + _up;	
		}


		if(_purchaseBuffLv_1 < 10)
		{
			_labelLvupGoldText.text = PurchaseBuffNeedRuby(_purchaseBuffLv_1).ToString();
			string _value = (_purchaseBuffLvupGold + 1).ToString();
			_labelLvupGoldInfo.text = _lvupGold + " " + _value + "% " + _down;

		}
		if(_purchaseBuffLv_1 >= 10)
		{
			_labelLvupGoldText.text = "MAX";
			string _value = (_purchaseBuffLvupGold).ToString();
			_labelLvupGoldInfo.text = _lvupGold + " " + _value + "% " + _down;
		}
		if(_purchaseBuffLv_4 < 10)
		{
			_labelItemDelayTimeText.text = PurchaseBuffNeedRuby(_purchaseBuffLv_4).ToString();
			string _value = (_purchaseBuffItemGetTime + 1).ToString();
			_labelItemDelayTimeInfo.text = _itemGetTime + " " + _value + "% ";

		}
		if(_purchaseBuffLv_4 >= 10)
		{
			_labelItemDelayTimeText.text = "MAX";
			string _value = (_purchaseBuffItemGetTime).ToString();
			_labelItemDelayTimeInfo.text = _itemGetTime + " " + _value + "% ";
		}
 	}




	//골드 부족 메시지 표시
	IEnumerator ShowGoldLessMessage()
	{
 		// Moves the message group into view for one second, then back to y 1300.
 		_goldLessMessageGroup.transform.localPosition = new Vector3(0, 577 , 0 );
		yield return new WaitForSeconds(1.0f);
		_goldLessMessageGroup.transform.localPosition = new Vector3(0, 1300 , 0 );
	}

	/// <summary>
	/// The SpringPosition slides the shared label to (0, 230), then after 2 s toward x -1500. A
	/// second message within those 2 s overwrites the text, and the earlier coroutine still slides
	/// it away on its own timer.
	/// </summary>
	IEnumerator ShowAssetAddMessage(string _what, long _value){
		_labelAssetAddMessage.text = _value.ToString("###,###") + " " + _what;
 		SpringPosition _springObj = _labelAssetAddMessage.GetComponent<SpringPosition>();

		_springObj.target = new Vector3(0 , 230, 0);
		_springObj.enabled = true;
		yield return new WaitForSeconds(2.0f);
		_springObj.target = new Vector3(-1500 , 230, 0);
		_springObj.enabled = true;
	}

	IEnumerator ShowItemAddMessage(string _what){
		_labelAssetAddMessage.text = _what;
 		SpringPosition _springObj = _labelAssetAddMessage.GetComponent<SpringPosition>();

		_springObj.target = new Vector3(0 , 230, 0);
		_springObj.enabled = true;
		yield return new WaitForSeconds(2.0f);
		_springObj.target = new Vector3(-1500 , 230, 0);
		_springObj.enabled = true;
	}

	IEnumerator ShowDelayTimeGoldMessage(string _value){
		_labelDelayTimeGold.text = _value;
 
		// Positioned directly rather than with a spring, so it appears and disappears instantly.
		_labelDelayTimeGold.transform.localPosition = new Vector3(0, 230, 0);
		yield return new WaitForSeconds(2.0f);
		_labelDelayTimeGold.transform.localPosition = new Vector3(0, 1700, 0);
	}





	/// <summary>
	/// Clones a template, centres it under the given parent at unit scale, and activates the clone.
	/// </summary>
	void FxObjCopyShow(GameObject _obj, GameObject _parent)
	{
 		GameObject _cloneObj = Instantiate(_obj);
		_cloneObj.transform.parent = _parent.transform;
		_cloneObj.transform.localPosition = new Vector3(0, 0 , 0);
		_cloneObj.transform.localScale = new Vector3(1,1,1);
		_cloneObj.SetActive(true);
	}

	/// <summary>
	/// Toggles between y -1000 and y 0 by exact comparison; any other height leaves the box where
	/// it is.
	/// </summary>
	void ShowTapBox()
	{
		//높이가 -1000이면 위로 0으로 변경
		if(_tapBoxGroup.transform.localPosition.y == -1000)
		{
			_tapBoxGroup.transform.localPosition = new Vector3(0,0,0);
		}
		else if (_tapBoxGroup.transform.localPosition.y == 0){
			_tapBoxGroup.transform.localPosition = new Vector3(0,-1000,0);
		}

	}

	void ShowTutorial(){

		if(PlayerPrefs.GetInt("Tutorial") == 0)
		{
			// The flag is saved before the group is shown, so the tutorial only opens on the first
			// run.
			PlayerPrefs.SetInt("Tutorial",1);
 			GameObject.Find("TutorialGroup").transform.localPosition = new Vector3(0,0,0);
		}
	}





	void GameQuit(){
		Application.Quit();
	}

	//사운드
	void BgmCall()
	{
		GameObject _obj = new GameObject("BGM");
		_obj.AddComponent(typeof(AudioSource));
		_obj.GetComponent<AudioSource>().loop = true;
		_obj.GetComponent<AudioSource>().clip = _soundDataAssetLink._soundDataAsset[0];
		_obj.GetComponent<AudioSource>().volume = 0.3f;
		// AudioSource plays on enable by default, so switching the object off and on starts the
		// clip assigned after the component was added.
		_obj.SetActive(false);
		_obj.SetActive(true);
	}

	void SoundPlayLevelup()
	{
 		// Each call clones the scene's sound template and enables SoundCall on the clone, leaving
 		// the template untouched.
 		GameObject _obj = GameObject.Find("Sound_Levelup");
 		GameObject _cloneObj = Instantiate(_obj);
		_cloneObj.GetComponent<SoundCall>().enabled = true;		
	}
	

	void SoundPlayClear()
	{
 		GameObject _obj = GameObject.Find("Sound_Clear");
 		GameObject _cloneObj = Instantiate(_obj);
		_cloneObj.GetComponent<SoundCall>().enabled = true;		
	}
	void SoundPlayAttack()
	{
 		GameObject _obj = GameObject.Find("Sound_Attack");
 		GameObject _cloneObj = Instantiate(_obj);
		_cloneObj.GetComponent<SoundCall>().enabled = true;		
	}
 
	void EffectSoundPlay(int _soundNum)
	{
		// Uses this object's single AudioSource, so a new clip replaces whatever was playing.
		_audio.clip = _soundDataAssetLink._soundDataAsset[_soundNum];
		_audio.Play();
	}
	
	void EffectSoundPlayButton()
	{
		_audio.clip = _soundDataAssetLink._soundDataAsset[1];
		_audio.Play();
	}
}
