/*
 * Drives one hero unit through a repeating cycle: walk from Home to a randomly placed monster,
 * dig, walk back, submit gold, then spawn the next monster. Update moves the unit along each leg,
 * and the DigAction and HomeAction coroutines handle the timed stops and switch back to a walking
 * state. Speed and dig time come from SystemMgr and are reread when its _stateChange event fires.
 * A self-restarting coroutine keeps popping a gold number.
 */
using UnityEngine;
using System.Collections;

public class UnitMove : MonoBehaviour
{
    public UnitState _unitState;
    public Animator _heroAnimator;

    public Vector3 _homePos;
    public Vector3 _targetPos;

    public float _speed;
    public float _digTime;


    private GameObject _homeObj;
    private GameObject _targetObj;
    private GameObject _monsterObj;
    private ObjectLink _monsterObjGroup;

    private TextMesh _heroGoldText;
    public GameObject _fxGold;

    private float _progress;
    private float _elapsedTime;

    /// <summary>
    /// Update acts only on GoMine and GoHome; DigGold and StateHome just hold the unit while a
    /// coroutine waits.
    /// </summary>
    public enum UnitState
    {
        GoMine,
        GoHome,
        DigGold,
        StateHome
    }

    void Start()
    {
        // OnDestroy unsubscribes, so the static event drops this unit once it is destroyed.
        SystemMgr._stateChange += ReadState;

        _monsterObjGroup = GameObject.Find("Unit_Monster_Group").GetComponent<ObjectLink>();
        _monsterObj = RandomMonsterCall();


        _homeObj = GameObject.Find("Home");
        _progress = 0.0f;

        _speed = SystemMgr._systemMgr._unitSpeed;
        _digTime = SystemMgr._systemMgr._unitDigTime;

        RandomTarget();

        _homePos = _homeObj.transform.position;

        transform.position = _homePos;
        _unitState = UnitState.GoMine;

        // Turns the unit 180 degrees about z when the target lies left of home.
        if (_homePos.x > _targetPos.x)
        {
           transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }

        _heroGoldText = _fxGold.GetComponent<TextMesh>();
        StartCoroutine(ShowFxGold());

    }


    void Update()
    {
        _elapsedTime += Time.deltaTime;
        if (_unitState == UnitState.GoMine)
        {
            // _progress runs from 0 to 1, so one leg takes 1/_speed seconds; with _speed 0.5 that is
            // 2 seconds.
            _progress += Time.deltaTime * _speed;

            transform.position = Vector3.Lerp(_homePos, _targetPos, _progress);

            // Lerp clamps its factor, so overshooting 1 still leaves the unit exactly at the
            // target.
            if (_progress >= 1.0f)
            {
                _unitState = UnitState.DigGold;
                _progress = 0;

                StartCoroutine(DigAction());
            }
        }
        else if (_unitState == UnitState.GoHome)
        {
            _progress += Time.deltaTime * _speed;

            transform.position = Vector3.Lerp(_targetPos, _homePos, _progress);

            if (_progress >= 1.0f)
            {
                _unitState = UnitState.StateHome;
                _progress = 0;

                StartCoroutine(HomeAction());

                // Runs before HomeAction's delayed facing check, which needs the new _targetPos.
                RandomTarget();
                SystemMgr._systemMgr.SubmitGold();
                SystemMgr._systemMgr.FeverCharge();

            }
        }



    }

    void RandomTarget()
    {
        float x = 0.0f;
        float z = 0.0f;
        // Chooses a band: top (z 5..8), bottom (z -8..-5), left (x -8..-5) or right (x 5..8); the
        // top and bottom bands include the corners.
        int rand = Random.Range(0, 4);

        if(rand == 0)
        {
            x = Random.Range(-8.0f, 8.0f);
            z = Random.Range(5.0f, 8.0f);
        }
        else if(rand == 1)
        {
            x = Random.Range(-8.0f, 8.0f);
            z = Random.Range(-8.0f, -5.0f);
        }
        else if(rand == 2)
        {
            x = Random.Range(-8.0f, -5.0f);
            z = Random.Range(-5.0f, 5.0f);
        }
        else if(rand == 3)
        {
            x = Random.Range(5.0f, 8.0f);
            z = Random.Range(-5.0f, 5.0f);
        }

        _monsterObj = RandomMonsterCall();
        _targetObj = Instantiate(_monsterObj); 

        _targetObj.tag = "Hero";


        _targetObj.transform.position = new Vector3(x, -0.5f, z);

        if (_targetObj.transform.position.x > 0)
        {
            _targetObj.transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }

        // The monster sits at y -0.5, but the unit walks at y 0.5, so only x and z are copied.
        _targetPos = new Vector3(_targetObj.transform.position.x, 0.5f, _targetObj.transform.position.z);
    }

    IEnumerator DigAction()
    {
        _heroAnimator.Play("Attack");
        yield return new WaitForSeconds(0.2f);
        _targetObj.GetComponent<ObjectLink>()._object[0].GetComponent<Animator>().Play("Attack");

        // A roll at or below _unitCriRate, for example 25, which gives about a 25% chance, cuts
        // the wait to 0.5 seconds.
        if (Random.Range(0.0f, 100.0f) <= SystemMgr._systemMgr._unitCriRate)
        {
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(_digTime);
        }


        _heroAnimator.Play("Walk");

        Destroy(_targetObj);
        _unitState = UnitState.GoHome;
        _progress = 0;

        if (_homePos.x > _targetPos.x)
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }

    }

    IEnumerator HomeAction()
    {
        yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
        _unitState = UnitState.GoMine;
        _progress = 0;



        if (_homePos.x > _targetPos.x)
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 180.0f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }

    }

    void OnDestroy()
    {
        SystemMgr._stateChange -= ReadState;
    }

    void ReadState()
    {
        _speed = SystemMgr._systemMgr._unitSpeed;
        _digTime = SystemMgr._systemMgr._unitDigTime;
    }

    GameObject RandomMonsterCall()
    {
        // The integer overload excludes 6, so the index runs from 0 to 5.
        int rand = Random.Range(0, 6);

        return _monsterObjGroup._object[rand];
    }

    IEnumerator ShowFxGold()
    {
        float _random = Random.Range(1.5f, 2.5f);
        // Divides tap gold by a random 1.5 to 2.5 and truncates it, with a minimum of 1; for
        // example, 10 / 2.0 shows 5.
        long _goldCount = (long)(SystemMgr._systemMgr._tapGold / _random);

        if (_goldCount < 1)
            _goldCount = 1;

        _heroGoldText.text = _goldCount.ToString();   

        yield return new WaitForSeconds(1.0f);

        _fxGold.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // A 180-degree z turn gives a quaternion z of 1, so the text is mirrored while the unit
        // faces the other way.
        if (transform.localRotation.z != 0)
        {
            _fxGold.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }

        _fxGold.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        _fxGold.SetActive(false);

        // Restarts itself, so the gold pop repeats about every 1.7 seconds.
        StartCoroutine(ShowFxGold());
    }
}
