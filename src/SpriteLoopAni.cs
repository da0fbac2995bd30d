/*
 * Cycles a UISprite through _spriteNameGroup, one name every _delayTime seconds, for as long as
 * _doAni stays true.
 */
using UnityEngine;
using System.Collections;

public class SpriteLoopAni : MonoBehaviour {

	public UISprite	_targetSprite;
	
	public float	_delayTime;
	
	public bool		_doAni;
	
	public string[]	_spriteNameGroup;
	

	void Start () {
	}
	
	IEnumerator LoopAni () {
		int i = 0;
		for(i = 0; i < _spriteNameGroup.Length;){
			if(_doAni){
				_targetSprite.spriteName = _spriteNameGroup[i];
				yield return new WaitForSeconds(_delayTime);
				if (i == _spriteNameGroup.Length){
					i = 0;
				}
			}
			++i;
		}
		if(_doAni){
			StartCoroutine(LoopAni());
		}
	}
	
	void StartAni () { 
		_doAni = true;
		StopAllCoroutines();
		StartCoroutine(LoopAni());
	}
	
	/// <summary>
	/// The flag is checked after each wait, so the sprite last shown stays on screen.
	/// </summary>
	void StopAni () { 
		_doAni = false;
	}
	
	void ShowResultSprite (int _value) {
		_targetSprite.spriteName = _spriteNameGroup[_value];
	}

}
