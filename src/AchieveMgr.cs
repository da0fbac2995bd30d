/*
 * Builds and runs a three-tab achievement panel. Groups A (player level), B and C each get seven
 * slot buttons cloned from one template. Each slot's state is kept in a PlayerPrefs key such as
 * AchieveA3: 0 means not reached, 1 means reached with the reward claimable, and 99 means the
 * reward was taken. Awake finds the scene objects. Start then loads the localized text and the
 * thresholds and rewards from GameMgr._gameMgr._systemDataMgr, creates the slots and paints each
 * one from its stored state. CheckAchieveData promotes slots whose threshold a counter has
 * reached. GetAhieveReward takes the number written to a slot's BN_SendMessageWithInt._value,
 * submits the gold, marks the slot 99 and repaints its group.
 */
using UnityEngine;
using System;

public class AchieveMgr : MonoBehaviour {
	/// <summary>
	/// Single instance handle, assigned in Awake so other scripts can reach the manager; a second
	/// AchieveMgr would overwrite it.
	/// </summary>
	public static AchieveMgr _achieveMgr;
	
	// ====== 업적 슬롯 생성 =======//
	public GameObject[] _groupAchieveAll; 
	
	// ====== 업적 플레이버튼 그룹 =======//
	public GameObject[] _bnAchieveAGroup;  
	public GameObject[] _bnAchieveBGroup; 
	public GameObject[] _bnAchieveCGroup; 
	
	// ====== 업적 탭버튼 그룹 =======//
	public GameObject[] _bnSelectAchieveGroup; 
	
	// ====== 업적 슬롯오리진 =======//
	GameObject _bnAchieveOrigin;
	
	/// <summary>
	/// Localized labels, all filled in InitialAchieveData from the language table; they must be
	/// loaded before AchieveBnSlotCreate, which builds the slot titles from them.
	/// </summary>
	private string _buildingName;
	private string _kingdomName;
	private string _getReward;
	private string _rewardComplete;
	private string _notCompleted;
	private string _playerLevel;
	private string _complet;
	private string _build;
	private string _purchase;
	
	private string _dungeonOpened;
	private string _actionTimes;
	private string _itemGet;
	
	// ====== 가이드에 표시될 업적의 기준수치 읽어들이기 =======//
	private int[] _guideAchieveA = new int[7]; 
	private int[] _guideAchieveB = new int[7]; 
	private int[] _guideAchieveC = new int[7]; 
	
	// ====== 각각 업적의 보상 =======//
	private long[] _rewardAchieveA = new long[7]; 
	private long[] _rewardAchieveB = new long[7]; 
	private long[] _rewardAchieveC = new long[7]; 

	void Awake(){
		_achieveMgr = this;
		
		// ========= 업적등장 슬롯 생성 =========//
		
		_groupAchieveAll = new GameObject[3]; 
		
		// These lookups go by object name and only find active scene objects, so the template, the
		// three groups and the three tabs must exist and be active when Awake runs.
		_bnAchieveOrigin = GameObject.Find("AchieveSlotOrigin");
		_groupAchieveAll[0] = GameObject.Find ("Group_Achieve_A");
		_groupAchieveAll[1] = GameObject.Find ("Group_Achieve_B");
		_groupAchieveAll[2] = GameObject.Find ("Group_Achieve_C");
		
		_bnSelectAchieveGroup = new GameObject[3];
		_bnSelectAchieveGroup[0] = GameObject.Find ("Bn_TabMove_A");
		_bnSelectAchieveGroup[1] = GameObject.Find ("Bn_TabMove_B");
		_bnSelectAchieveGroup[2] = GameObject.Find ("Bn_TabMove_C");
		
		// Only the arrays are allocated here; AchieveBnSlotCreate fills all seven entries of each,
		// and every other method indexes them, so it must run first.
		_bnAchieveAGroup = new GameObject[7]; 
		_bnAchieveBGroup = new GameObject[7];
		_bnAchieveCGroup = new GameObject[7];
		
	}

	void Start () {
		InitialAchieveData ();
	}
	
	/// <summary>
	/// Returns true at most once per day. It compares today's month/day text with the RecDate pref;
	/// when they differ, including when nothing is stored yet, it saves today and reports true. The
	/// year is not part of the text, so if the last save was on 3/5, a check on 3/5 of a later year
	/// returns false.
	/// </summary>
	public bool DateTimeCheck()
	{
		string format = "M/d";
		string value = System.DateTime.Now.ToString(format);
		bool _todayCheck = false;
	
		string _recValue = PlayerPrefs.GetString("RecDate");     
        
        if (_recValue != value)
        {
        	_todayCheck = true;
        	TodaySave();
		}
		return _todayCheck;
	}
	
	/// <summary>
	/// Writes the same M/d form that DateTimeCheck compares against.
	/// </summary>
	void TodaySave()
	{
		string format = "M/d";
		string value = System.DateTime.Now.ToString(format);
		PlayerPrefs.SetString("RecDate", value);
	}
	
	// ========= 사건 발생함과 동시에 업적내역 확인시작. 숫자 변경되면 호출 ========//
	public void CheckAchieveData(int _what, int _value){
		
		if(_what == 0){ // 플레이어 레벨
		
			// Walks all seven slots from the highest index down and touches only those whose
			// threshold _value has reached; slots still above it keep whatever they show. Example:
			// with thresholds 1, 5, 10, ... and _value 7, slots 0 and 1 are processed and slots 2
			// to 6 are left alone.
			for(int i=6; i>-1; i--){
				if(_value >= _guideAchieveA[i]){ // 처리후에 AchieveMgr에서 다시 처리, 한번 처리된건 PlayerPref에서 불러와야함
					// State key per slot; a missing key reads as 0.
					int _check = PlayerPrefs.GetInt("AchieveA" + i.ToString());
					
					UILabel _addText = _bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
					// The indicator at _object[3] is shown first and hidden again only for a
					// claimed (99) slot.
					_bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true);
					
					// First time this threshold is met: persist 1 so the reward stays claimable
					// across sessions, and make the button clickable and full white. The local
					// _check stays 0, so the next block does not run a second time.
					if(_check == 0){
						PlayerPrefs.SetInt("AchieveA" + i.ToString(), 1);
						_addText.text = _getReward;
						
						_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					if(_check == 1){
						_addText.text = _getReward;
						_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					// Already claimed: clicks are disabled and the slot is dimmed to 0.7 grey.
					if(_check == 99){
						_addText.text = _rewardComplete;
						_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = false;
						_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
						_bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
					}
				}	
			}
		}else if(_what == 1){ // 플레이버튼에서 액션 횟수 체크
		
			// Same state handling as group A, applied to group B's slots, thresholds and AchieveB
			// keys.
			for(int i=6; i>-1; i--){
				if(_value >= _guideAchieveB[i]){
					int _check = PlayerPrefs.GetInt("AchieveB" + i.ToString());
					
					UILabel _addText = _bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
					_bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true);
					
					if(_check == 0){
						PlayerPrefs.SetInt("AchieveB" + i.ToString(), 1);
						_addText.text = _getReward;
						_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					if(_check == 1){
						_addText.text = _getReward;
						_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					if(_check == 99){
						_addText.text = _rewardComplete;
						_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = false;
						_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
						_bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
					}
				}	
			}
		}else if(_what == 2){ // 업적 아이템 획득
		
			// Same state handling again, for group C and the AchieveC keys.
			for(int i=6; i>-1; i--){
				if(_value >= _guideAchieveC[i]){
					int _check = PlayerPrefs.GetInt("AchieveC" + i.ToString());
					
					UILabel _addText = _bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
					_bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true);
					
					if(_check == 0){
						PlayerPrefs.SetInt("AchieveC" + i.ToString(), 1);
						_addText.text = _getReward;
						_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					if(_check == 1){
						_addText.text = _getReward;
						_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = true;
						_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					if(_check == 99){
						_addText.text = _rewardComplete;
						_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = false;
						_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
						_bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
					}
				}	
			}
		}
	}
	
	/// <summary>
	/// The hundreds digit of _what picks the group and the remainder picks the slot. For example,
	/// 203 pays _rewardAchieveB[3] and writes 99 to AchieveB3. After submitting the gold and
	/// marking the slot claimed, it reruns CheckAchieveData for that group so the slot repaints as
	/// claimed. Numbers outside the three ranges only play the sound.
	/// </summary>
	void GetAhieveReward(int _what){
	
		long _rewardGold = AchieveRewardGold(_what);

		if(_what>=100 && _what<199){ // 플레이어 레벨
			GameMgr._gameMgr.SubmitEventGold(_rewardGold); // 획득 골드 서버에 보냄

			PlayerPrefs.SetInt("AchieveA"+(_what-100).ToString(), 99); // 완료상태 99로 저장함 1 ~99는 보상받을 수 있음
			Debug.Log("AchieveA"+(_what-100).ToString());
			
			// The level is cast to int for the check, and the group A refresh is skipped at 100000
			// and above.
			if(GameMgr._gameMgr._myLevel <100000){
				CheckAchieveData(0, (int)GameMgr._gameMgr._myLevel); // 업적들을 한번 검사해본다
			}
		}else if(_what>=200 && _what<299){ // 플레이 버튼을 눌러서 액션한 횟수 통계
			GameMgr._gameMgr.SubmitEventGold(_rewardGold); // 획득 골드 서버에 보냄

			PlayerPrefs.SetInt("AchieveB"+(_what-200).ToString(), 99);
			Debug.Log("AchieveB"+(_what-200).ToString());
			CheckAchieveData(1, GameMgr._gameMgr._openDungeonCount);
		}else if(_what>=300 && _what<399){ // 특정아이템을 얻은 횟수 통계
			GameMgr._gameMgr.SubmitEventGold(_rewardGold); // 획득 골드 서버에 보냄

			PlayerPrefs.SetInt("AchieveC"+(_what-300).ToString(), 99);
			Debug.Log("AchieveC"+(_what-300).ToString());
			CheckAchieveData(2, GameMgr._gameMgr._getItemTotalCount);
		}
		
		// The sound message is sent on every call, whichever branch ran.
		GameMgr._gameMgr.SendMessage("SoundPlayClear");
	}
	
	/// <summary>
	/// Maps an achievement number to its reward. Only offsets 0 to 6 within the 100, 200 or 300
	/// range are valid, since each array holds seven entries; numbers outside all three ranges
	/// yield 0.
	/// </summary>
	long AchieveRewardGold(int _what){ // 보상 골드를 확인합니다
		long _reward = 0;
		
		if(_what>=100 && _what<199){ // 플레이어 레벨
			_reward = _rewardAchieveA[_what-100];
		}
		if(_what>=200 && _what<299){ // 액션 횟수
			_reward = _rewardAchieveB[_what-200];
		}
		if(_what>=300 && _what<399){ // 아이템 획득
			_reward = _rewardAchieveC[_what-300];
		}

		return _reward;
	}
	
	/// <summary>
	/// Runs once from Start, so the GameMgr and LanguageDataLoad instances are expected to be set
	/// by then. Order matters: text and thresholds are read before AchieveBnSlotCreate builds
	/// titles from them, and the slots must exist before the state loops below touch them.
	/// </summary>
	void InitialAchieveData(){
		
		// ====== 언어셋 =======//
		
		_getReward = LanguageDataLoad._languageDataLoad._languageDb["TRANS_31"];
		_rewardComplete = LanguageDataLoad._languageDataLoad._languageDb["TRANS_30"];
		_notCompleted = LanguageDataLoad._languageDataLoad._languageDb["TRANS_29"];
		
		_playerLevel = LanguageDataLoad._languageDataLoad._languageDb["TRANS_22"];
		_complet = LanguageDataLoad._languageDataLoad._languageDb["TRANS_23"];
		_build = LanguageDataLoad._languageDataLoad._languageDb["TRANS_24"];
		_purchase = LanguageDataLoad._languageDataLoad._languageDb["TRANS_25"];
		
		_dungeonOpened = LanguageDataLoad._languageDataLoad._languageDb["TRANS_145"];
		_actionTimes = LanguageDataLoad._languageDataLoad._languageDb["TRANS_146"];
		_itemGet = LanguageDataLoad._languageDataLoad._languageDb["TRANS_147"];

		// Values are copied element by element into this manager's own seven-entry arrays.
		for(int i=0; i<7; i++){
			_guideAchieveA[i] = GameMgr._gameMgr._systemDataMgr._guideAchieveA[i];
		}
		for(int j=0; j<7; j++){
			_guideAchieveB[j] = GameMgr._gameMgr._systemDataMgr._guideAchieveB[j];
		}
		for(int k=0; k<7; k++){
			_guideAchieveC[k] = GameMgr._gameMgr._systemDataMgr._guideAchieveC[k];
		}

		for(int l=0; l<7; l++){
			_rewardAchieveA[l] = GameMgr._gameMgr._systemDataMgr._rewardAchieveA[l];
		}
		for(int m=0; m<7; m++){
			_rewardAchieveB[m] = GameMgr._gameMgr._systemDataMgr._rewardAchieveB[m];
		}
		for(int n=0; n<7; n++){
			_rewardAchieveC[n] = GameMgr._gameMgr._systemDataMgr._rewardAchieveC[n];
		}

		AchieveBnSlotCreate();
		
		// MyLevel is stored as a string pref and must hold integer text; int.Parse throws
		// FormatException otherwise.
		int _nowLevel = int.Parse(PlayerPrefs.GetString("MyLevel"));
		
		// 업적 상태 등록(완료 O / 완료 X / 보상받음)
		for(int i=6; i>-1; i--){
			
			// Group A is re-derived from the saved level, so a slot reached since the last session
			// is promoted from 0 to 1 here; groups B and C below are painted only from their
			// stored state.
			UILabel _addText = _bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
			_bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true); // 보상받기 안내문 일단 출력
			
			if(_nowLevel >= _guideAchieveA[i]){// 조건 달성
				int _check = PlayerPrefs.GetInt("AchieveA" + i.ToString());
				
				if(_check == 1){
					
					_addText.text = _getReward;
					_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = true;
					_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
				}
				if(_check == 99){
					_addText.text = _rewardComplete;
					_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = false;
					_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
					_bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
				}
				if(_check == 0){
					PlayerPrefs.SetInt("AchieveA" + i.ToString(), 1);
					_addText.text = _getReward;
					_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = true;
					_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
				}
				
			}else if(_nowLevel < _guideAchieveA[i]){// 조건 미달성
				
				// Below the threshold the slot reads not completed, cannot be clicked and is
				// dimmed to 0.4 grey, darker than the 0.7 of a claimed slot.
				_addText.text = _notCompleted;
				_bnAchieveAGroup[i].GetComponent<BoxCollider>().enabled = false;
				_bnAchieveAGroup[i].GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
				_bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
			}
			
			_bnAchieveAGroup[i].GetComponent<BN_SendMessageWithInt>()._value = 100+i; // 업적번호 알림, _getAhieveReward업적번호에 전송됨. 업적100번부터 시작
			
			UILabel _rewardGold = _bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[2].GetComponent<UILabel>();
			// The grouping format shows 15000 as 15,000 in a comma-grouping culture, while a
			// reward of 0 prints as an empty string.
			_rewardGold.text = AchieveRewardGold(100+i).ToString("####,###");
		}
		// ==== 업적등급 2 =====
		for(int i=6; i>-1; i--){
			
			// Group B relies on its stored state alone: a slot shows claimable only if
			// CheckAchieveData already wrote 1 for it.
			int _check = PlayerPrefs.GetInt("AchieveB" + i.ToString());
			
			UILabel _addText = _bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
			_bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true); // 보상받기 안내문 일단 출력
			
			if(_check == 1){ // 보상받을 수 있음
			
				_addText.text = _getReward;
				_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = true;
				_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
			}
			if(_check == 99){ // 이미 보상을 받은 상태
				_addText.text = _rewardComplete;
				_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = false;
				_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
				_bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
			}
			
			if(_check == 0){ // 조건 미달성 상태
				_addText.text = _notCompleted;
				_bnAchieveBGroup[i].GetComponent<BoxCollider>().enabled = false;
				_bnAchieveBGroup[i].GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
				_bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
			}
			
			_bnAchieveBGroup[i].GetComponent<BN_SendMessageWithInt>()._value = 200+i; // 업적번호 알림, _getAhieveReward업적번호에 전송됨. 업적200번부터 시작
			
			UILabel _rewardGold = _bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[2].GetComponent<UILabel>();
			_rewardGold.text = AchieveRewardGold(200+i).ToString("####,###");
		}
		// ==== 업적등급 3 =====
		for(int i=6; i>-1; i--){
			
			// Group C follows the same stored-state rules as group B.
			int _check = PlayerPrefs.GetInt("AchieveC" + i.ToString());
			
			UILabel _addText = _bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[1].GetComponent<UILabel>();
			_bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (true); // 보상받기 안내문 일단 출력
			
			if(_check == 1){ // 보상받을 수 있음
			
				_addText.text = _getReward;
				_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = true;
				_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
			}
			if(_check == 99){ // 이미 보상을 받은 상태
				_addText.text = _rewardComplete;
				_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = false;
				_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f);
				_bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
			}
			
			if(_check == 0){ // 조건 미달성 상태
				_addText.text = _notCompleted;
				_bnAchieveCGroup[i].GetComponent<BoxCollider>().enabled = false;
				_bnAchieveCGroup[i].GetComponent<UISprite>().color = new Color(0.4f, 0.4f, 0.4f);
				_bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[3].SetActive (false);
			}
			
			_bnAchieveCGroup[i].GetComponent<BN_SendMessageWithInt>()._value = 300+i; // 업적번호 알림, _getAhieveReward업적번호에 전송됨. 업적300번부터 시작
			
			UILabel _rewardGold = _bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[2].GetComponent<UILabel>();
			_rewardGold.text = AchieveRewardGold(300+i).ToString("####,###");
		}
		
		//업적등장슬롯 초기화
		ClickShowAchieveGroup(0);
	}
	
	// ========== 슬롯을 그룹별로 분류함 ==========//
	void ClickShowAchieveGroup(int _what){
	
		// _what must be 0, 1 or 2. Every group is hidden and every tab sprite set to depth 1; then
		// only the chosen group is shown and its tab raised to depth 3 so it draws over the
		// others. InitialAchieveData opens the panel on group A this way.
		for(int i=0; i<3; i++){
			_groupAchieveAll[i].SetActive (false);
			_bnSelectAchieveGroup[i].GetComponent<UISprite>().depth = 1;
		}
		_groupAchieveAll[_what].SetActive (true);
		_bnSelectAchieveGroup[_what].GetComponent<UISprite>().depth = 3;
	}

	// ========== 슬롯 생성 시작 ==========//
	void AchieveBnSlotCreate(){
		
		// Slot names become AchieveA0 through AchieveC6, matching the PlayerPrefs keys that hold
		// their state.
		string[] _groupDataName = new string[3]{"AchieveA", "AchieveB", "AchieveC"};
		// Each group starts at local y 325 and steps down 125 per slot, so the seven slots sit at
		// 325, 200, 75, -50, -175, -300 and -425.
		float _addY = 325f; // 초기값 혹은 다음값 할당
		
		// ================= 그룹A 슬롯 생성 ===================//
		
		for(int i=0; i < 7; i++){
			// Each slot is a clone of the AchieveSlotOrigin template. Its ObjectLink._object
			// entries are used as 0 title, 1 status text, 2 reward amount and 3 the indicator
			// toggled by state.
			_bnAchieveAGroup[i] = GameObject.Instantiate(_bnAchieveOrigin);
			_bnAchieveAGroup[i].name = _groupDataName[0] + i.ToString();
			// Assigning parent directly keeps the world transform, which is why scale and local
			// position are reset right after.
			_bnAchieveAGroup[i].transform.parent = _groupAchieveAll[0].transform;
			_bnAchieveAGroup[i].transform.localScale = new Vector3(1f, 1f, 1f);
			_bnAchieveAGroup[i].transform.localPosition = new Vector3(0f, _addY, 1f);

			// 제목과 연결
			UILabel _titleText = _bnAchieveAGroup[i].GetComponent<ObjectLink>()._object[0].GetComponent<UILabel>();
			// For example, a threshold of 10 gives the level text, then LV.10, then the completion
			// word.
			_titleText.text = _playerLevel + " LV."+ _guideAchieveA[i].ToString() + " " + _complet;

			_addY -= 125f; // 다음 Y좌표 계산
		}
		_addY = 325f; // 초기값 혹은 다음값 할당
		for(int i=0; i < 7; i++){
			_bnAchieveBGroup[i] = GameObject.Instantiate(_bnAchieveOrigin);
			_bnAchieveBGroup[i].name = _groupDataName[1] + i.ToString();	
			_bnAchieveBGroup[i].transform.parent = _groupAchieveAll[1].transform;
			_bnAchieveBGroup[i].transform.localScale = new Vector3(1f, 1f, 1f);
			_bnAchieveBGroup[i].transform.localPosition = new Vector3(0f, _addY, 1f);

			UILabel _titleText = _bnAchieveBGroup[i].GetComponent<ObjectLink>()._object[0].GetComponent<UILabel>();
			// Group B and C titles put the threshold directly before _actionTimes with no space
			// between them.
			_titleText.text = _dungeonOpened + " " + _guideAchieveB[i].ToString() + _actionTimes + " " + _complet;

			_addY -= 125f;
		}
		_addY = 325f;
		for(int i=0; i < 7; i++){
			_bnAchieveCGroup[i] = GameObject.Instantiate(_bnAchieveOrigin);
			_bnAchieveCGroup[i].name = _groupDataName[2] + i.ToString();	
			_bnAchieveCGroup[i].transform.parent = _groupAchieveAll[2].transform;
			_bnAchieveCGroup[i].transform.localScale = new Vector3(1f, 1f, 1f);
			_bnAchieveCGroup[i].transform.localPosition = new Vector3(0f, _addY, 1f);

			UILabel _titleText = _bnAchieveCGroup[i].GetComponent<ObjectLink>()._object[0].GetComponent<UILabel>();
			_titleText.text = _itemGet + " " + _guideAchieveC[i].ToString() + _actionTimes + " " + _complet;

			_addY -= 125f;
		}
	}
}
