/*
 * Runs a short reaction minigame. GameStart hides the buttons, sets _onGame and starts
 * MonsterSpawn, which keeps cloning an inactive monster template at the left or right edge.
 * MonsterDeath counts kills while _onGame is set. HeroDeath clears _onGame, removes the monsters,
 * shows the reward and calls GameReset. _onGame is the shared switch that ends the spawn loop and
 * stops kill counting. The best kill count is kept in PlayerPrefs under "MiniGame_0".
 */
using System.Collections;
using UnityEngine;

public class MiniGame : MonoBehaviour
{
    public bool _onGame;
    public GameObject _heroBox;
    public GameObject _monsterBox;
    public GameObject _bnStart;
    public GameObject _bnClose;
    public GameObject _rewardGroup;
    public GameObject _iconGold;
    public GameObject _fxPosition;
    public GameObject _fxHighScore;
    public GameObject _fxHitLabel;
    public GameObject _fxHeroDeth;
    public Animator _heroAni;
    public UILabel _labelMonDeathCount;
    public UILabel _labelBestScore;


    int _highScore;
    int _monDeathCount;

    void Start()
    {
        GameReset();
    }

    void GameReset()
    {
        _highScore = PlayerPrefs.GetInt("MiniGame_0");
        BestScoreLabelUpdate();
        _fxHighScore.SetActive(false);
        _rewardGroup.SetActive(false);
        _bnClose.SetActive(true);
        _bnStart.SetActive(true);
        _heroBox.SetActive(true);
        _monDeathCount = 0;
        MonDeathCountLableUpdate();
    }

    void GameStart()
    {
        _bnClose.SetActive(false);
        _bnStart.SetActive(false);
        _onGame = true;
        // BackKeyMgr is told about the play state here, and HeroDeath later sends
        // "GameStateChangeMiniGame" to switch it back.
        BackKeyMgr._backKeyMgr.SendMessage("GameStateChangeMiniGamePlay");
        StartCoroutine(MonsterSpawn());
    }

    IEnumerator MonsterSpawn()
    {
        // When _onGame is false the coroutine ends without starting another, which stops the loop.
        // The second check keeps a death during the wait from spawning a monster.
        if (_onGame)
        {
            yield return new WaitForSeconds(MonsterSpawnDelayTime());
            if (_onGame)
            {
                GameObject _clone = Instantiate(_monsterBox);
                _clone.transform.parent = _monsterBox.transform.parent;
                // Integer Random.Range(0, 2) yields 0 or 1: 0 spawns at x -500 facing normally, 1
                // at x 500 mirrored.
                int _randomDir = Random.Range(0, 2);
                if (_randomDir == 0)
                {
                    _clone.transform.localScale = new Vector3(1f, 1f, 1f);
                    _clone.transform.localPosition = new Vector3(-500f, 85f, 0);
                }
                else if (_randomDir == 1)
                {
                    _clone.transform.localScale = new Vector3(-1f, 1f, 1f);
                    _clone.transform.localPosition = new Vector3(500f, 85f, 0);
                }
                _clone.SetActive(true);
            }
            StartCoroutine(MonsterSpawn());
        }
    }

    void HeroTurn(int _value)
    {
        // 0 mirrors the hero and 1 restores normal scale; any other value leaves it unchanged.
        if (_value == 0)
        {
            _heroBox.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else if (_value == 1)
        {
            _heroBox.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    IEnumerator HeroDeath()
    {
        // Cleared before the waits so spawning and kill counting stop at once.
        _onGame = false;
        yield return new WaitForSeconds(0.1f);
        _heroBox.SetActive(false);
        GameObject _clone = Instantiate(_fxHeroDeth);
        _clone.transform.parent = _fxHeroDeth.transform.parent;
        _clone.transform.localScale = new Vector3(1f, 1f, 1f);
        _clone.transform.localPosition = new Vector3(0f, 71f, 0);
        _clone.SetActive(true);
        GameMgr._gameMgr.SendMessage("SoundPlayAttack");
        // FindGameObjectsWithTag returns only active objects, so an inactive template is not
        // destroyed here.
        GameObject[] _mon = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject _i in _mon)
        {
            Destroy(_i);
        }
        // After 1 second the reward shows, and 2 seconds later the game resets for another round.
        yield return new WaitForSeconds(1f);
        ShowReward();
        yield return new WaitForSeconds(2f);
        BackKeyMgr._backKeyMgr.SendMessage("GameStateChangeMiniGame");
        GameReset();
    }

    void MonsterDeath()
    {
        if (_onGame)
        {
            _monDeathCount++;
            MonDeathCountLableUpdate();
            _heroAni.Play("Attack_b");
            GameObject _clone = Instantiate(_fxHitLabel);
            _clone.transform.parent = _fxHitLabel.transform.parent;
            _clone.transform.localScale = new Vector3(1f, 1f, 1f);
            _clone.transform.position = _fxPosition.transform.position;
            _clone.SetActive(true);

            GameMgr._gameMgr.SendMessage("SoundPlayAttack");
        }
    }

    void MonDeathCountLableUpdate()
    {
        _labelMonDeathCount.text = _monDeathCount.ToString();
    }

    void BestScoreLabelUpdate()
    {
        _labelBestScore.text = "High Score\n" + _highScore.ToString();
    }

    float MonsterSpawnDelayTime()
    {
        float _value = 0f;
        // Spawns come every 0.8 to 1 second before 20 kills and every 0.5 to 0.7 seconds from then
        // on.
        if (_monDeathCount < 20)
        {
            _value = Random.Range(0.8f, 1f);
        }
        else if (_monDeathCount >= 20)
        {
            _value = Random.Range(0.5f, 0.7f);
        } 
        return _value;
    }

    void ShowReward()
    {
        int _count = _monDeathCount;
        if (_count > 0)
        {
            // The reward is kills times _myLevel, for example 12 kills at level 30 pays 360.
            long _reward = _count * GameMgr._gameMgr._myLevel;
           GameMgr._gameMgr.SubmitEventGold(_reward);
            _rewardGroup.GetComponent<UILabel>().text = _reward.ToString("###,###");
            float _xWidth = _rewardGroup.GetComponent<UILabel>().printedSize.x;
            // Puts the gold icon left of the label by half its printed width plus 50, so a width
            // of 120 gives x -110.
            _iconGold.transform.localPosition = new Vector3(_xWidth * -0.5f - 50f, 0f, 0f);
            _rewardGroup.SetActive(true);
            // Stored only when beaten, and GameReset rereads it into _highScore for the next
            // round.
            if (_count > _highScore)
            {
                PlayerPrefs.SetInt("MiniGame_0", _count);
                _fxHighScore.SetActive(true);
            }
            GameMgr._gameMgr.SendMessage("SoundPlayClear");
        }
    }
}
