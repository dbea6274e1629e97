/*
 * Spawns the boss and a stream of enemy items around a fixed point, and keeps ScoreEnemy, the
 * total score of the items in play. OnStartSpawnEnemy queues the boss after 2 seconds and the
 * first SpawnTurn after 3. SpawnTurn places one of twelve layouts, and each item then reports its
 * score through UpdateCurrentScoreBoss. That method is called on spawn and on every hit, and once
 * the total is below the limit it queues the next turn 3.5 seconds later. The public Action fields
 * are shared events that EnemyItem instances subscribe to and raise.
 */
using System;
using UnityEngine;

public class SpawnEnemyOnBoss : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each instance's Awake, so it names the last one to wake.
    /// </summary>
    public static SpawnEnemyOnBoss ins;
    
    public Transform posBoss;

    /// <summary>
    /// Base score given to each spawned item's setup; read from GameManager in Start and again at
    /// each OnStartSpawnEnemy.
    /// </summary>
    private int setUpScoreEnemy;

    public int healthBoss;

    /// <summary>
    /// Raised by item setups and lowered by hits; set to zero by ScoreEnemyNone and StopSpawnEnemy.
    /// </summary>
    public int ScoreEnemy;
    public int scoreLimitEnemy;

    /// <summary>
    /// Set true by each SpawnTurn and false once UpdateCurrentScoreBoss schedules a follow-up, so
    /// each turn schedules at most one more.
    /// </summary>
    public bool isCanSpawn;

    /// <summary>
    /// Null until something subscribes; callers in EnemyItem check before raising OnEnemyDead and
    /// OnBang.
    /// </summary>
    public Action OnBossDead;
    public Action OnEnemyDead;
    public Action OnEnemyDead2;

    public Action OnBang;
    public Action Contrain;
  
    
    private void Awake()
    {
        ins = this;
    }
    void Start()
    {
        setUpScoreEnemy = GameManager.ins.GetValueScoreEnemy();
        scoreLimitEnemy = GameManager.ins.GetValueScoreLimitEnemy();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across scene loads; SpawnTurn
    /// and UpdateCurrentScoreBoss both check it.
    /// </summary>
    static public bool spawnOn = true;
    public void OnStartSpawnEnemy()
    {
        setUpScoreEnemy = GameManager.ins.GetValueScoreEnemy();
        //boss
        Invoke("SpawnBoss", 2f);
        
        

        
        Invoke("SpawnTurn", 3f);   
    }




    /// <summary>
    /// Uses the same pool as SpawnBoss but runs the boss's SetUpEnemyBoss1 setup.
    /// </summary>
    public void SpawnBoss1()
    {
        var pos = posBoss.position;
        var enemy = SpawnOneEnemyBoss1(pos);
        enemy.SetActive(true);
        enemy.GetComponent<EnemyBoss>().SetUpEnemyBoss1();
    }
    //spawn ra boss
    public void SpawnBoss()
    {
        //spawn boss tai vị trí định sẵn
        var pos = posBoss.position;
        var enemy = SpawnOneEnemyBoss(pos);
        enemy.SetActive(true);
        enemy.GetComponent<EnemyBoss>().SetUpEnemyBoss();
    }

    public GameObject SpawnOneEnemyBoss(Vector2 pos)
    {
        
        // The object is placed at posBoss.position; the pos argument does not change where it
        // goes.
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss);
        enemy.SetActive(true);
        enemy.transform.position = posBoss.position;
        return enemy;
    }
    public GameObject SpawnOneEnemyBoss1(Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss);
        enemy.SetActive(true);
        enemy.transform.position = posBoss.position;
        return enemy;
    }

    //spawn ra những quái khác boss
    public void SpawnTurn()
    {
        // Integer Random.Range(1, 13) gives 1 to 12, each about one time in twelve; scaleRandom,
        // from 1 to 2.5, is the downward offset used by ids 7 to 10.
        var id = UnityEngine.Random.Range(1,13);
        var scaleRandom = UnityEngine.Random.Range(1f,2.5f);
        

        
        // Set before the spawnOn check, so a turn that spawns nothing still allows the next one to
        // be scheduled.
        isCanSpawn = true;
        if(spawnOn){
            // Ids 1 to 5 and 12 appear at the boss point and drift a random way; ids 6 to 11
            // appear to the side, at x -2.66 or +2.53, and move toward the centre. With posBoss at
            // (0, 3), id 7 and scaleRandom 1.5 put the item at (-2.66, 1.5).
            if(id == 1){
            Vector3 pos = posBoss.position;
            var enemy = SpawnOneEnemyChild1(setUpScoreEnemy, pos );
            enemy.SetActive(true);
            enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            
            }
            

            else if(id == 2){
                Vector3 pos = posBoss.position;
                var enemy = SpawnOneEnemyChild2(setUpScoreEnemy, pos );
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            }

            else if(id == 3){
                Vector3 pos = posBoss.position;
                var enemy = SpawnOneEnemyItem1(setUpScoreEnemy, pos );
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            }

            else if(id == 4){
                Vector3 pos = posBoss.position;
                var enemy = SpawnOneEnemyItem2(setUpScoreEnemy, pos );
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            }

            else if(id == 5){
                Vector3 pos = posBoss.position;
                var enemy = SpawnOneEnemyItem3(setUpScoreEnemy, pos );
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            }



            else if(id == 6){
                Vector3 pos = posBoss.position;
                pos.x += -2.66f;
                pos.y -= 0.8f;
                var enemy = SpawnOneEnemyChild(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }

            else if(id == 7){
                Vector3 pos = posBoss.position;
                pos.x += -2.66f;
                pos.y -= scaleRandom;
                var enemy = SpawnOneEnemyChild1(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }

            else if(id == 8){
                Vector3 pos = posBoss.position;
                pos.x += -2.66f;
                pos.y -= scaleRandom;
                var enemy = SpawnOneEnemyChild2(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }


            else if(id == 9){
                Vector3 pos = posBoss.position;
                pos.x += 2.53f;
                pos.y -= scaleRandom;
                var enemy = SpawnOneEnemyChild2(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }

            else if(id == 10){
                Vector3 pos = posBoss.position;
                pos.x += 2.53f;
                pos.y -= scaleRandom;
                var enemy = SpawnOneEnemyChild1(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }

            else if(id == 11){
                Vector3 pos = posBoss.position;
                pos.x += 2.53f;
                pos.y -= 0.8f;
                var enemy = SpawnOneEnemyChild(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem1(setUpScoreEnemy);
            }
            else if(id == 12){
                Vector3 pos = posBoss.position;
                var enemy = SpawnOneEnemyItem4(setUpScoreEnemy, pos);
                enemy.SetActive(true);
                enemy.GetComponent<EnemyItem>().SetUpEnemyItem(setUpScoreEnemy);
            }

            
        }
    }

    //spawn ra quaimuc3
    public GameObject SpawnOneEnemyChild(int value, Vector2 pos) {
        // Each SpawnOne helper takes one object from its pool id, activates it and places it;
        // value does not change placement, and the score is set by the caller's setup call.
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss3);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        
        return enemy;
    }

    //spawn ra quaimuc2
    public GameObject SpawnOneEnemyChild2(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss2);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    //spawn ra quaimuc1
    public GameObject SpawnOneEnemyChild1(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss1);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    public GameObject SpawnOneEnemyItem1(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyItem1);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    public GameObject SpawnOneEnemyItem2(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyItem2);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    public GameObject SpawnOneEnemyItem3(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyItem3);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    public GameObject SpawnOneEnemyItem4(int value, Vector2 pos)
    {
        
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyItem4);
        enemy.SetActive(true);
        enemy.transform.position = pos;
        return enemy;
    }

    /// <summary>
    /// The limit is read again on every call. Example: limit 20, total 25, a hit of 6 leaves 19,
    /// which is below 20, so while spawning is on and no follow-up is pending the next turn starts
    /// 3.5 seconds later.
    /// </summary>
    public void UpdateCurrentScoreBoss(int value)
    {
        ScoreEnemy = ScoreEnemy + value;
        scoreLimitEnemy = GameManager.ins.GetValueScoreLimitEnemy();
        if(ScoreEnemy < scoreLimitEnemy && spawnOn && isCanSpawn){
            isCanSpawn = false;
            Invoke("SpawnTurn", 3.5f);
        }
            
    }

    public void ScoreEnemyNone()
    {
        // Cleared before OnEnemyDead wipes the field, so the total matches an empty board.
        ScoreEnemy = 0;
    }
    public void StopSpawnEnemy()
    {
        // Cancels every pending SpawnTurn but not a queued boss; isCanSpawn is left as it was.
        CancelInvoke("SpawnTurn");
        ScoreEnemy = 0;
    }

    public void CoutinueSpawEnemy()
    {
        // Queues a turn regardless of spawnOn; SpawnTurn itself skips spawning when it is off.
        Invoke("SpawnTurn", 4f);
    }
}
