/*
 * The boss of a boss level, placed by SpawnEnemyOnBoss. Its health comes from GameManager;
 * bullets lower it by the power level through UIManager's boss bar. At 0 the boss and its minions
 * go, the level goes up, the next boss comes later and stronger, and the levels resume.
 */
using UnityEngine;

public class EnemyBoss : MonoBehaviour
{
    public static EnemyBoss ins;
    public int health;
    public int PowLV;

    private void Awake()
    {
        ins = this;
    }

    void Start()
    {
        PowLV = GameManager.ins.GetPowerLV();
        UIManager.ins.PowUpLV += PowUp;
        UIManager.ins.PowDownLV += PowDown;
        SpawnEnemyOnBoss.ins.OnBossDead += () => {
            gameObject.SetActive(false);
        };
    }
    private void PowUp()
    {
        PowLV += 1;
    }
    private void PowDown()
    {
        PowLV = GameManager.ins.GetPowerLV();
    }

    public void SetUpEnemyBoss()
    {
        health = GameManager.ins.GetValueHealBoss();
    }
    public void SetUpEnemyBoss1()
    {
        SetUpEnemyBoss();
    }
    /// <summary>
    /// Full health again for a retry of the boss level.
    /// </summary>
    public void AgainHeal()
    {
        SetUpEnemyBoss();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Bullet")
        {
            collision.gameObject.SetActive(false);
            health -= PowLV;
            UIManager.ins.SetScore(PowLV);
            UIManager.ins.SetScoreLoadWinBoss(PowLV);
            if (health <= 0)
            {
                Dead();
            }
        }
    }

    void Dead()
    {
        if (SpawnEnemyOnBoss.ins.OnBossDead != null)
        {
            SpawnEnemyOnBoss.ins.OnBossDead();
        }
        if (SpawnEnemyOnBoss.ins.OnEnemyDead != null)
        {
            SpawnEnemyOnBoss.ins.OnEnemyDead();
        }
        SpawnEnemyOnBoss.ins.StopSpawnEnemy();
        gameObject.SetActive(false);
        GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
        effect.transform.position = transform.position;
        effect.GetComponent<ParticleSystem>().Play();
        effect.SetActive(true);
        ObjectPool.ins.ReturnPool(effect, 0.5f);

        UIManager.ins.SetScoreUpLevel(1);
        UIManager.ins.LevelUpText();
        GameManager.ins.UpValueA(1);
        GameManager.ins.UpValueHealthBoss(10);
        UIManager.ins.DestroyTextLevelBack();
        UIManager.ins.loadText();
        UIManager.ins.slider.value = 0;
        SpawnEnemy.ins.CoutinueSpaw();
    }
}
