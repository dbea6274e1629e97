/*
 * Runs the level-mode enemy spawner as a scene singleton, the twin of SpawnEnemyEndLess. SpawnTurn
 * takes one pooled level enemy, places it below the spawner or 5.01 units to its left, and passes
 * it the strength in setUpScoreEnemy. Start queues the first turn after one second, or starts the
 * boss fight on a boss level. Later turns come from UpdateCurrentScore while the total stays under
 * scoreLimitEnemy. LevelWin ends a level whose bar is full and starts the next one.
 */
using System;
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    public static SpawnEnemy ins;
    public int layerCount = 2000;
    /// <summary>
    /// SpawnTurn sets this and queuing a follow-up clears it, as in SpawnEnemyEndLess.
    /// </summary>
    public bool isCanSpawn;
    /// <summary>
    /// Strength given to each enemy's SetUp; read from GameManager at Start and CoutinueSpaw.
    /// </summary>
    public int setUpScoreEnemy;
    public int ScoreEnemy;
    public int scoreLimitEnemy;
    public Action OnCoin;
    public Action OnBullet;
    public Action loadAgainLevel;

    private void Awake()
    {
        ins = this;
    }

    void Start()
    {
        setUpScoreEnemy = GameManager.ins.GetValueScoreEnemy();
        scoreLimitEnemy = GameManager.ins.GetValueScoreLimitEnemy();
        if (IsBossLevel())
        {
            // With n at 1 or more, UIManager.LevelMode has already started the boss.
            if (GameManager.ins.GetN() == 0)
            {
                UIManager.ins.slider.value = 1f;
                UIManager.ins.imgHeal.gameObject.SetActive(false);
                UIManager.ins.DestroyTextLevel();
                spawnBoss();
            }
        }
        else
        {
            Invoke("SpawnTurn", 1f);
        }
    }

    /// <summary>
    /// The test that UIManager.LevelMode makes: level 2, then 2a-2, while checkBoss is 1.
    /// </summary>
    bool IsBossLevel()
    {
        int level = GameManager.ins.GetTextScoreUpLevel();
        int a = GameManager.ins.GetValueA();
        return (level == 2 || level == (a * 2) - 2) && GameManager.ins.GetValueCheckBoss() == 1;
    }

    public void ScoreEnemyNone()
    {
        ScoreEnemy = 0;
    }

    public void CoutinueSpaw()
    {
        CancelInvoke("SpawnTurn");
        setUpScoreEnemy = GameManager.ins.GetValueScoreEnemy();
        Invoke("SpawnTurn", 2f);
    }

    public void spawnBoss()
    {
        SpawnEnemyOnBoss.ins.enabled = true;
        SpawnEnemyOnBoss.ins.OnStartSpawnEnemy();
    }

    public void SpawnTurn()
    {
        // Places the enemy as SpawnEnemyEndLess does, below the spawner or 5.01 units to its
        // left; size is one of the three level enemies, the largest first.
        var size = UnityEngine.Random.Range(0, 3);
        var scaleRandom = UnityEngine.Random.Range(1f, 2.5f);
        var spawnTrueOrFalse = UnityEngine.Random.Range(1, 3);
        isCanSpawn = true;

        Vector2 pos = transform.position;
        if (spawnTrueOrFalse == 2)
        {
            pos.x -= 5.01f;
        }
        pos.y -= scaleRandom;
        var obj = ObjectPool.ins.GetObject(PoolID.spawnEnemy1 + size);
        obj.SetActive(true);
        obj.transform.position = pos;
        obj.GetComponent<Enemy>().SetUp(setUpScoreEnemy);
    }

    public void UpdateCurrentScore(int value)
    {
        ScoreEnemy += value;
        if (ScoreEnemy < scoreLimitEnemy)
        {
            if (isCanSpawn)
            {
                isCanSpawn = false;
                Invoke("SpawnTurn", 2.9f);
            }
        }
    }

    /// <summary>
    /// The level bar is full: clears the level, raises the level and the stored strength, and
    /// starts the next level, or the boss fight when the next level is a boss level.
    /// </summary>
    public void LevelWin()
    {
        CancelInvoke("SpawnTurn");
        ScoreEnemyNone();
        if (loadAgainLevel != null)
        {
            loadAgainLevel();
        }
        if (OnBullet != null)
        {
            OnBullet();
        }
        UIManager.ins.SetScoreUpLevel(1);
        UIManager.ins.LevelUpText();
        GameManager.ins.UpValueScoreEnemy(1);
        UIManager.ins.loadText();
        UIManager.ins.slider.value = 0;
        if (IsBossLevel())
        {
            UIManager.ins.slider.value = 1f;
            UIManager.ins.DestroyTextLevel();
            UIManager.ins.Danger();
            spawnBoss();
        }
        else
        {
            CoutinueSpaw();
        }
    }
}
