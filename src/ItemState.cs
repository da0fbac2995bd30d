/*
 * Shows one item slot. SlotStart loads its saved count, name and icon and records the count in
 * ItemMgr's _itemCountAll, and ItemAdd increments and saves the count before refreshing through
 * SlotStart.
 */
using UnityEngine;


public class ItemState : MonoBehaviour 
{
    public UISprite _itemImg;
    public UILabel _labelItemName;
    public UILabel _labelItemCount;
    public int _itemId;
    public int _itemCount;
    public string _itemName;
    ItemMgr _itemMgr;

    void Awake()
    {
        _itemMgr = ItemMgr._itemMgr;
    }
    
    void Start()
    {
    }

    void SlotStart()
    {
        _itemCount = PlayerPrefs.GetInt("Item_" + _itemId.ToString());
        // 이름 불러오기
        _itemName = LanguageDataLoad._languageDataLoad._languageDb["TRANS_"+(_itemId+105)];
        _labelItemName.text = _itemName;
        _labelItemCount.text = _itemCount.ToString();
        _itemImg.spriteName = "Icon_Item_" + _itemId.ToString();
        _itemMgr._itemCountAll[_itemId] = _itemCount;
    }

    void ItemAdd()
    {
        _itemCount++;
        PlayerPrefs.SetInt("Item_" + _itemId.ToString(), _itemCount);
        SlotStart();
    }
}
