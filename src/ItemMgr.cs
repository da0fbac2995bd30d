/*
 * Sets up the item screens and applies equipped item buffs. Awake publishes the instance in
 * _itemMgr. Start finds the scene containers and builds ten item slots in a three-column grid,
 * then thirty rare slots in one column. Each slot gets its _itemId before it receives "SlotStart",
 * and item slots write their counts back into _itemCountAll. EquipItemInfo copies the five
 * percentages in _buffCountGroup into GameMgr, lists the non-zero ones on a label and asks GameMgr
 * to recompute buffs.
 */
using UnityEngine;


public class ItemMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, before Start instantiates the slots whose own Awake reads it.
    /// </summary>
    public static ItemMgr _itemMgr;
    public GameObject _rareItemSlotObj;
    public GameObject _itemSlotObj;
    UILabel _labelEquipItemBuff;
    Transform _screenScrollView;
    Transform _screenScrollViewRare;
    public int[] _itemCountAll = new int[12];
    /// <summary>
    /// Index order as EquipItemInfo maps it: 0 earn gold, 1 level-up gold, 2 tap gold, 3 tap
    /// level-up gold, 4 item get time.
    /// </summary>
    public float[] _buffCountGroup = new float[5];


    void Awake()
    {
        _itemMgr = this;
    }

    void Start()
    {
        _screenScrollView = GameObject.Find("ItemGroup").transform;
        _screenScrollViewRare = GameObject.Find("ScreenScrollRare").transform;
        _labelEquipItemBuff = GameObject.Find("Label_EquipItemInfo").GetComponent<UILabel>();
        SetScreenObj();
    }

    void SetScreenObj()
    {
        // Three columns at x -155, 0 and 155, with the row dropping 155 after every third slot.
        // For example, slot 4 lands at (0, 0) and slot 9 at (-155, -310).
        float[] _posX = { -155f, 0, 155f };
        int _tag = 0;
        float _y = 155f;
        for(int i = 0; i < 10; i++)
        {
            GameObject _itemSlot = GameObject.Instantiate(_itemSlotObj);
            // CheatBuyItem looks up these names with GameObject.Find, so they must stay in this
            // form.
            _itemSlot.name = "ItemSlot_" + i.ToString();
            _itemSlot.transform.parent = _screenScrollView;
            _itemSlot.transform.localScale = new Vector3(1f, 1f, 1f);
            _itemSlot.transform.localPosition = new Vector3(_posX[_tag], _y, 1f);
            // _itemId must be set before "SlotStart", because the slot reads it for its prefs key
            // and its _itemCountAll index.
            _itemSlot.GetComponent<ItemState>()._itemId = i;
            _itemSlot.SendMessage("SlotStart");

            _tag++;
            if (_tag == 3)
            {
                _tag = 0;
                _y -= 155f;
            }
        }
        // Sent after all ten slots have filled _itemCountAll.
        RandomItemCall._randomItemCall.SendMessage("SceneMoveUpdate");
        SetRareItem();
    }

    void SetRareItem()
    {
        int _x = 0;
        // One column at x 0, starting at y 420 and stepping down 195, so slot 29 sits at y -5235.
        float _y = 420f;
        for (int i = 0; i < 30; i++)
        {
            GameObject _itemSlot = GameObject.Instantiate(_rareItemSlotObj);
            _itemSlot.name = "RareItemSlot_" + i.ToString();
            _itemSlot.transform.parent = _screenScrollViewRare;
            _itemSlot.transform.localScale = new Vector3(1f, 1f, 1f);
            _itemSlot.transform.localPosition = new Vector3(_x, _y, 1f);
            _itemSlot.GetComponent<RareItemState>()._itemId = i;
            _itemSlot.SendMessage("SlotStart");
            _y -= 195f;
        }
    }

    public void EquipItemInfo() 
    {
        // GameMgr gets the values before AllBuffUpdate at the end, so the recalculation uses the
        // new buffs.
        GameMgr._gameMgr._buffEarnGold = _buffCountGroup[0];
        GameMgr._gameMgr._buffLvupGold = _buffCountGroup[1];
        GameMgr._gameMgr._buffTapGold = _buffCountGroup[2];
        GameMgr._gameMgr._buffTapLvupGold = _buffCountGroup[3];
        GameMgr._gameMgr._buffItemGetTime = _buffCountGroup[4];
        string[] _buffName = new string[5];
        for (int i = 0; i < 5;i++ )
        {
            _buffName[i] = LanguageDataLoad._languageDataLoad._languageDb["TRANS_"+i];
        }
        _labelEquipItemBuff.text = string.Empty;
        // Each listed buff begins with a newline, so the label text starts with one. For example,
        // _buffCountGroup[1] = 5 appends a newline, name 1 and "5%".
        if (_buffCountGroup[0] > 0)
        {
            _labelEquipItemBuff.text += "\n"+ _buffName[0]+ _buffCountGroup[0].ToString() + "%";
        }
        if (_buffCountGroup[1] > 0)
        {
            _labelEquipItemBuff.text += "\n" + _buffName[1] + _buffCountGroup[1].ToString() + "%";
        }
        if (_buffCountGroup[2] > 0)
        {
            _labelEquipItemBuff.text += "\n" + _buffName[2] + _buffCountGroup[2].ToString() + "%";
        }
        if (_buffCountGroup[3] > 0)
        {
            _labelEquipItemBuff.text += "\n" + _buffName[3] + _buffCountGroup[3].ToString() + "%";
        }
        if (_buffCountGroup[4] > 0)
        {
            _labelEquipItemBuff.text += "\n" + _buffName[4] + _buffCountGroup[4].ToString() + "%";
        }
        GameMgr._gameMgr.AllBuffUpdate();

        // When the five values sum to zero, the whole list is replaced by the TRANS_45 text.
        if (_buffCountGroup[0] + _buffCountGroup[1] + _buffCountGroup[2] + _buffCountGroup[3] + _buffCountGroup[4] == 0)
        {
            string _labelText = LanguageDataLoad._languageDataLoad._languageDb["TRANS_45"];   
            _labelEquipItemBuff.text = _labelText;
        }
    }

    void ShowItemGroup()
    {
        // Toggles only between exactly 1500 and 250, and any other y leaves the view where it is.
        if (_screenScrollView.localPosition.y == 1500f)
        {
            _screenScrollView.localPosition = new Vector3(0f, 250f, 0f);
        }
        else if (_screenScrollView.localPosition.y == 250f)
        {
            _screenScrollView.localPosition = new Vector3(0f, 1500f, 0f);
        }
    }

    void CheatBuyItem(int _value)
    {
        // Increments and saves the count, then has the slot reread it through SlotStart.
        int _itemCount = PlayerPrefs.GetInt("Item_" + _value.ToString());
        _itemCount++;
        PlayerPrefs.SetInt("Item_" + _value.ToString(), _itemCount);
        GameObject.Find("ItemSlot_" + _value.ToString()).GetComponent<ItemState>().SendMessage("SlotStart");
        GameMgr._gameMgr.SendMessage("ShowItemAddMessage", "치트로 아이템 획득");
        // Rare slots are found by concatenated names, for example a value of 3 looks up
        // RareItemSlot_3, RareItemSlot_13 and RareItemSlot_23.
        GameObject.Find("RareItemSlot_" + _value.ToString()).SendMessage("ItemGetUpdate");
        GameObject.Find("RareItemSlot_1" + _value.ToString()).SendMessage("ItemGetUpdate");
        GameObject.Find("RareItemSlot_2" + _value.ToString()).SendMessage("ItemGetUpdate");
    }
}
