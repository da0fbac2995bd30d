/*
 * Runs one rare-item slot: it parses that item's data row, shows the item's name, buff percentages
 * and icon, and then marks the item as owned or shows its crafting requirement. Ownership is saved
 * as "RareItemGet_<id>". Once the item is owned, the slot adds its five buff values into ItemMgr's
 * totals a single time, guarded by _isPushBuffData. ItemGetUpdate, which other components reach
 * through SendMessage, compares the required item's current count with _questItemCount to enable
 * crafting. MakeItem spends those items, saves ownership and refreshes all 30 rare slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class RareItemState : MonoBehaviour {

	public UISprite 	_itemImg;
	public UISprite 	_questItemImg;
	public UILabel		_labelItemName;
	public UILabel		_labelItemInfo;
	public UILabel		_labelQuestItemInfo;
	public GameObject	_bnMakeItem;
	public int			_itemId;
	public int			_itemCount;
	public string		_itemName;
	
	public int			_questItemId;
	public int			_questItemCount;
	
	private ItemMgr		_itemMgr;
	
	/// <summary>
	/// Five buff percentages, read from fields 0 to 4 of the data row.
	/// </summary>
	public float[]		_buffCountGroup = new float[5];
	
	private bool		_canMakeItem;
	
	/// <summary>
	/// Keeps the buffs from being added to ItemMgr more than once, however often SlotStart or
	/// ItemGetUpdate run on this component.
	/// </summary>
	private bool		_isPushBuffData;
	
	void Awake () {
		_itemMgr = ItemMgr._itemMgr;
	}

	void Start () {
	}

	void SlotStart () {
		// The row is split on '_': fields 0 to 4 are buffs, 6 is the required item id and 7 is its
		// count; field 5 is not read here. For example, "10_0_0_5_0_0_3_20" gives buffs 10 and 5
		// and needs 20 of item 3.
		string[] _readText			= GameMgr._gameMgr._systemDataMgr._rareItemState[_itemId].Split('_');
		
		
		
		for(int i = 0; i < 5; i++){
			_buffCountGroup[i] 		= float.Parse(_readText[i]);
		}

		_questItemId				= int.Parse(_readText[6]);
		_questItemCount				= int.Parse(_readText[7]);

		// GetInt returns 0 for a missing key, so the item counts as not owned until MakeItem
		// writes 1.
		_itemCount					= PlayerPrefs.GetInt("RareItemGet_"+_itemId.ToString());
		
		Dictionary<string,string> _langDb 		= LanguageDataLoad._languageDataLoad._languageDb;
		string _transKey 						= "TRANS_";
		// The name key is offset by 115, so item 2 reads "TRANS_117".
		_itemName									= _langDb[_transKey+(_itemId+115).ToString()];
		_labelItemName.text							= _itemName;
		
		
		_labelItemInfo.text			= "";
		string[] _buffName 			= new string[5];
		for(int i = 0; i < 5; i++){
			_buffName[i]			= LanguageDataLoad._languageDataLoad._languageDb["TRANS_"+i];
		}
		// Only positive buffs are listed, each on its own line as the buff name followed by the
		// value and "%".
		if(_buffCountGroup[0] > 0){
			_labelItemInfo.text		+= "\n"+_buffName[0]+_buffCountGroup[0].ToString()+"%";
		}
		if(_buffCountGroup[1] > 0){
			_labelItemInfo.text		+= "\n"+_buffName[1]+_buffCountGroup[1].ToString()+"%";
		}
		if(_buffCountGroup[2] > 0){
			_labelItemInfo.text		+= "\n"+_buffName[2]+_buffCountGroup[2].ToString()+"%";
		}
		if(_buffCountGroup[3] > 0){
			_labelItemInfo.text		+= "\n"+_buffName[3]+_buffCountGroup[3].ToString()+"%";
		}
		if(_buffCountGroup[4] > 0){
			_labelItemInfo.text		+= "\n"+_buffName[4]+_buffCountGroup[4].ToString()+"%";
		}
				
		_itemImg.spriteName	= "Icon_RareItem_"+_itemId.ToString();
		
		
		// An owned item adds its buffs once, hides the crafting UI and sets its EquipItem_<id>
		// icon to full white; an unowned item falls through to the requirement check.
		if(_itemCount > 0){
			if(!_isPushBuffData){
				_itemMgr._buffCountGroup[0] += _buffCountGroup[0];
				_itemMgr._buffCountGroup[1] += _buffCountGroup[1];
				_itemMgr._buffCountGroup[2] += _buffCountGroup[2];
				_itemMgr._buffCountGroup[3] += _buffCountGroup[3];
				_itemMgr._buffCountGroup[4] += _buffCountGroup[4];
				_isPushBuffData		= true;
			}
			_questItemImg	.gameObject.SetActive(false);
			_labelQuestItemInfo.gameObject.SetActive(false);
			_bnMakeItem.SetActive(false);
			GameObject.Find("EquipItem_"+_itemId.ToString()).GetComponent<UISprite>().color = new Color(1f,1f,1f);
		}else if(_itemCount == 0){
			ItemGetUpdate();
		}
	}

	/// <summary>
	/// Shows held versus needed for the required item, for example "12/20", using the count on
	/// ItemSlot_&lt;questId&gt;.
	/// </summary>
	void ItemGetUpdate () {
		GameObject _clone = GameObject.Find("ItemSlot_"+_questItemId.ToString());
		ItemState _stateItem	= _clone.GetComponent<ItemState>();
		int _getItemCount 		= _stateItem._itemCount;
		
		_questItemImg	.spriteName	= "Icon_Item_"+_questItemId.ToString();
		_labelQuestItemInfo.text	= _getItemCount.ToString()+"/"+_questItemCount.ToString();
		
		if(_itemCount > 0){
			if(!_isPushBuffData){
				_itemMgr._buffCountGroup[0] += _buffCountGroup[0];
				_itemMgr._buffCountGroup[1] += _buffCountGroup[1];
				_itemMgr._buffCountGroup[2] += _buffCountGroup[2];
				_itemMgr._buffCountGroup[3] += _buffCountGroup[3];
				_itemMgr._buffCountGroup[4] += _buffCountGroup[4];
				_isPushBuffData		= true;
			}
			_questItemImg	.gameObject.SetActive(false);
			_labelQuestItemInfo.gameObject.SetActive(false);
			_bnMakeItem		.SetActive(false);
		}else if(_itemCount <= 0){
			// With enough items the button is shown at full colour and crafting is allowed.
			// Otherwise it is dimmed to half grey and crafting is blocked, and its active state is
			// left as it was.
			if(_stateItem._itemCount >= _questItemCount){
				_bnMakeItem.SetActive(true);
				_bnMakeItem.GetComponent<UISprite>().color	= new Color(1f,1f,1f);
				_canMakeItem	= true;
			}else if(_stateItem._itemCount < _questItemCount){
				_bnMakeItem.GetComponent<UISprite>().color	= new Color(0.5f,0.5f,0.5f);
				_canMakeItem	= false;
			}
		}
	}
	
	void MakeItem () {
		// _canMakeItem comes from the last ItemGetUpdate, so crafting depends on that check having
		// run.
		if(_canMakeItem == true){
			_itemCount		= 1;
			PlayerPrefs.SetInt("RareItemGet_"+_itemId.ToString(), _itemCount);
			
			// Ownership is saved before SlotStart so that SlotStart takes the owned branch and
			// applies the buffs.
			SlotStart();
			// 퀘스트 아이템 차감
			GameObject _clone = GameObject.Find("ItemSlot_"+_questItemId.ToString());
			ItemState _stateItem	= _clone.GetComponent<ItemState>();
			int _getItemCount 		= _stateItem._itemCount; 
			// With 23 held and 20 needed, 3 is saved, and SlotStart makes the item slot reload it.
			_getItemCount 			-= _questItemCount;
			PlayerPrefs.SetInt("Item_"+_questItemId.ToString(), _getItemCount);
			_clone.SendMessage("SlotStart");
			
			// All 30 rare slots are refreshed because several recipes can share the same required
			// item.
			for(int i = 0; i < 30; i++){
				GameObject.Find("RareItemSlot_"+i.ToString()).SendMessage("ItemGetUpdate");
			}
			_itemMgr.EquipItemInfo();
			
			GameMgr._gameMgr.SendMessage("SoundPlayClear");
		}
	}
	
	void EquipItem () {
		// Only owned items can be equipped; the id is saved under "EquipRareItem" and every rare
		// slot is refreshed.
		if(_itemCount > 0){
			PlayerPrefs.SetInt("EquipRareItem",_itemId);
			_itemMgr.EquipItemInfo();
			
			for(int i = 0; i < 30; i++){
				GameObject.Find("RareItemSlot_"+i.ToString()).SendMessage("ItemGetUpdate");
			}
		}
	}
}
