/*
 * Builds the building list at start. It hides every building icon, then clones a template slot
 * seven times under the building panel, one clone every 0.2 seconds. Each clone gets its index and
 * the level saved under "BuildingLv" plus that index, and is then told to refresh itself.
 */
using UnityEngine;
using System.Collections;

public class BuildingMgr : MonoBehaviour 
{
	public static BuildingMgr _buildingMgr;

	public BuildingState[] _buildingAll;

	public GameObject[] _buildingIcon;

	GameObject _buildingSlotOrizin;
	Transform _panelBuilding;

	void Awake()
	{
		_buildingMgr = this;
	}

	void Start () 
	{
		AllIconHide();

		_buildingSlotOrizin = GameObject.Find("BuildingSlotOrizin");
		_panelBuilding = GameObject.Find("Panel_Building").transform;

		StartCoroutine(CallAllBuildingState());
	}

	IEnumerator CallAllBuildingState()
	{
		float _y = 390f;

		// _buildingAll must already hold seven entries, because the loop fills it without
		// allocating it.
		for (int _i = 0; _i < 7; _i++)
		{
			GameObject _clone = Instantiate(_buildingSlotOrizin);

			_buildingAll[_i] = _clone.GetComponent<BuildingState>();

			_buildingAll[_i].name = "Building" + _i.ToString();
			_buildingAll[_i].transform.parent = _panelBuilding;
			_buildingAll[_i].transform.localScale = new Vector3(1f, 1f, 1f);
			_buildingAll[_i].transform.localPosition = new Vector3(0f, _y, 1f);
			_buildingAll[_i]._buildingNum = _i;
			_buildingAll[_i]._buildingLv = PlayerPrefs.GetInt("BuildingLv" + _i.ToString());


			_buildingAll[_i].SendMessage("StateReset");

			// Rows are 140 apart: 390, 250, 110 and so on, down to -450 for the seventh.
			_y -= 140f;

			yield return new WaitForSeconds(0.2f);
		}
	}

	void AllIconHide()
	{
		for(int a = 0; a < _buildingIcon.Length; a++)
		{
			_buildingIcon[a].gameObject.SetActive(false);
		}
	}
}
