/*
 * Routes the Android back key to whichever screen is current. Other code records the current
 * screen by calling one of the GameStateChange setters, which store it in _gameState. Update
 * watches for the Escape key release, on Android only, and GameStateChange sends OnClick to that
 * screen's back button object, so the key takes the same path as a tap on that button. On the main
 * screen the key opens the quit panel instead, and during MiniGamePlay it does nothing.
 */
using UnityEngine;

public class BackKeyMgr : MonoBehaviour 
{
	public enum GameState
	{
		Main,
		Kingdom,
		Equip,
		Achieve,
		Shop,
		Option,
		Quit,
		MiniGame,
		MiniGamePlay,
		Languge,
	}

	

	public GameState _gameState = GameState.Main;

	/// <summary>
	/// Assigned in Awake; each Awake overwrites it, so the setters are reached through whichever
	/// instance woke last.
	/// </summary>
	public static BackKeyMgr _backKeyMgr;

	public GameObject _kingdomBk;
	public GameObject _equipBk;
	public GameObject _achieveBk;
	public GameObject _shopBk;
	public GameObject _optionBk;
	public GameObject _quitBk;
	public GameObject _miniGameBk;
	public GameObject _langugeBk;

	public GameObject _bnCallQuitPanel;

	void Awake()
	{
		_backKeyMgr = this;
	}

	void Start()
	{			
	}

	void Update()
	{
		// Unity reports the Android back button as KeyCode.Escape; GetKeyUp is true once per
		// release.
		if(Input.GetKeyUp(KeyCode.Escape) && 
		   Application.platform == RuntimePlatform.Android)
		{
			GameStateChange();
		}
	}

	void GameStateChange()
	{
		if(_gameState == GameState.Main)
		{
			_bnCallQuitPanel.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Equip)
		{
			_equipBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Kingdom)
		{
			_kingdomBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Achieve)
		{
			_achieveBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Shop)
		{
			_shopBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Option)
		{
			_optionBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.Quit)
		{
			_quitBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.MiniGame)
		{
			_miniGameBk.SendMessage("OnClick");
		}
		else if(_gameState == GameState.MiniGamePlay)
		{

		}
		else if(_gameState == GameState.Languge)
		{
			_langugeBk.SendMessage("OnClick");
		}
	}

	public void GameStateChangeMain()
	{
		_gameState = GameState.Main;
	}

	public void GameStateChangeEuip()
	{
		_gameState = GameState.Equip;
	}

	public void GameStateChangeKingdom()
	{
		_gameState = GameState.Kingdom;
	}

	public void GameStateChangeAchieve()
	{
		_gameState = GameState.Achieve;
	}

	public void GameStateChangeShop()
	{
		_gameState = GameState.Shop;
	}

	public void GameStateChangeOption()
	{
		_gameState = GameState.Option;
	}

	public void GameStateChangeQuit()
	{
		_gameState = GameState.Quit;
	}

	public void GameStateChangeMiniGame()
	{
		_gameState = GameState.MiniGame;
	}

	public void GameStateChangeMiniGamePlay()
	{
		_gameState = GameState.MiniGamePlay;
	}

	public void GameStateChangeLanguge()
	{
		_gameState = GameState.Languge;
	}
}
