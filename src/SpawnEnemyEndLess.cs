/*
 * Runs the endless-mode enemy spawner as a scene singleton. SpawnTurn takes one pooled enemy,
 * places it below the spawner or 5.01 units to its left, and passes it the current strength held
 * in setUpScoreEnemyEndLess. Start queues the first turn after one second. Later turns come only
 * from UpdateCurrentScoreEndLess, which adds score and queues the next turn 2.9 seconds later
 * while the total stays under scoreLimitEnemyEndLess. StopEndLess cancels a queued turn and resets
 * score and strength, and SpawnEndLess restarts after two seconds.
 */
using System;
using UnityEngine;

public class SpawnEnemyEndLess : MonoBehaviour
{

    /// <summary>
    /// Set in Awake by the first instance; any later copy destroys its own GameObject.
    /// </summary>
    public static SpawnEnemyEndLess ins;
    public int layerCount = 2000;
    /// <summary>
    /// SpawnTurn sets this and queuing a follow-up clears it, so further score reports before that
    /// turn runs queue nothing more.
    /// </summary>
    public bool isCanSpawn;
    /// <summary>
    /// Strength given to each enemy's SetUp; it is read from GameManager at Start and StopEndLess
    /// and raised by 3 in SpawnTurn.
    /// </summary>
    public int setUpScoreEnemyEndLess;
    public int ScoreEnemyEndLess;
    public int scoreLimitEnemyEndLess;
    public Action OnBangEndLess;
    public Action ContrainEndLess;
    public int i ;
    public int n = 0;
    public Action OnDiedEnemyEndLess;
    public Action OnItem;
    public Action OnBulletEndLess;

    private void Awake()
    {
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            Destroy(gameObject);
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        setUpScoreEnemyEndLess = GameManager.ins.GetValueScoreEnemy();
        Invoke("SpawnTurn", 1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnEndLess()
    {
        Invoke("SpawnTurn", 2f);
    }

    public void StopEndLess()
    {
        CancelInvoke("SpawnTurn");
        ScoreEnemyEndLess = 0;
        setUpScoreEnemyEndLess = GameManager.ins.GetValueScoreEnemy();
    }

    /// <summary>
    /// Takes an enemy of the first pool kind from ObjectPool, activates it and moves it to pos; the
    /// two Child methods do the same with other pool IDs.
    /// </summary>
    public GameObject SpawnOneEnemy(int value, Vector2 pos)
    {
        var obj = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess1);
        obj.SetActive(true);
        obj.transform.position = pos;
        return obj;
    }

    public GameObject SpawnOneEnemyChild1(int value, Vector2 pos)
    {
        var obj = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess2);
        obj.SetActive(true);
        obj.transform.position = pos;
        return obj;
    }

    public GameObject SpawnOneEnemyChild2(int value, Vector2 pos)
    {
        var obj = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess3);
        obj.SetActive(true);
        obj.transform.position = pos;
        return obj;
    }

    public void SpawnTurn()
    {
        // Integer Range excludes its maximum, so b is 1 to 4, while scaleRandom drops the spawn
        // point 1 to 2.5 units below the spawner.
        var b = UnityEngine.Random.Range(1, 5);
        var scaleRandom = UnityEngine.Random.Range(1f, 2.5f);
        var spawnTrueOrFalse = UnityEngine.Random.Range(1, 3);
        isCanSpawn = true;
        i++;

        // With n at 1, turn 5 raises strength by 3 and moves n to 4, so the next rise waits for
        // turn 20.
        if (i == 5 * n)
        {
            setUpScoreEnemyEndLess = setUpScoreEnemyEndLess + 3;
            n += 3;
        }

        if (b == 1)
        {
            Vector2 pos = transform.position;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild1(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);

        }
        else if (b == 2)
        {
            Vector2 pos = transform.position;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild2(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);

        }
        else if (b == 3)
        {
            Vector2 pos = transform.position;
            // Places this enemy 5.01 units left of the spawner instead of directly below it.
            pos.x -= 5.01f;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild1(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);

        }
        else if (b == 4)
        {
            Vector2 pos = transform.position;
            pos.x -= 5.01f;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild2(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);
        }
        else if (b == 5)
        {
            Vector2 pos = transform.position;
            pos.x -= 5.01f;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild2(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);
        }
        else if(b == 6)
        {
            Vector2 pos = transform.position;
            if(spawnTrueOrFalse == 2)
            {
                pos.x -= 5.01f;
            }
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemy(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);
        }
        else if(b == 7)
        {
            Vector2 pos = transform.position;
            pos.x -= 5.01f;
            pos.y -= scaleRandom;
            var obj = SpawnOneEnemyChild1(setUpScoreEnemyEndLess, pos);
            obj.SetActive(true);
            obj.GetComponent<EnemyEndLess>().SetUp(setUpScoreEnemyEndLess);
        }
    }

    public void UpdateCurrentScoreEndLess(int value)
    {
        // Each report adds to the running score; with a limit of 100, a score of 95 plus 10 gives
        // 105, and no further turn is queued until StopEndLess and SpawnEndLess restart the cycle.
        ScoreEnemyEndLess += value;
        if (ScoreEnemyEndLess < scoreLimitEnemyEndLess)
        {
            if (isCanSpawn)
            {
                isCanSpawn = false;
                Invoke("SpawnTurn", 2.9f);
            }
        }
    }
}
