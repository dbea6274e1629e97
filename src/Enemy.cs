/*
 * The level-mode enemy, the twin of EnemyEndLess that reports to SpawnEnemy. Its number is its
 * score; bullets lower it by the power level. At 0 it fills the level bar by the stored step, then
 * splits into two smaller enemies (muc 3 and 2) or drops coins (muc 1), and by chance an item.
 * It hides itself when SpawnEnemy clears the level.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float speed;
    private int offX;
    [SerializeField]
    private TextMesh txtMeshScore;
    public SpriteRenderer render;
    public int score;
    public int scoreSpawn;
    public float speedRotate = 50f;
    public SpriteRenderer sprite;
    public Gradient gra;
    private Rigidbody2D _myBody;
    public int muc;
    public int ran;
    public int ran1;
    public int PowLV;
    public bool isRunEffect;

    private void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        _myBody = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        PowLV = GameManager.ins.GetPowerLV();
        UIManager.ins.PowUpLV += PowUp;
        UIManager.ins.PowDownLV += PowDown;
        SpawnEnemyEndLess.ins.OnBangEndLess += () => {
            _myBody.gravityScale = 0;
            speedRotate = 0;
            _myBody.constraints = RigidbodyConstraints2D.FreezeAll;
        };
        SpawnEnemyEndLess.ins.ContrainEndLess += () => {
            _myBody.constraints = RigidbodyConstraints2D.None;
            speedRotate = 50;
            _myBody.gravityScale = 0.7f;
        };
        SpawnEnemy.ins.loadAgainLevel += () => {
            gameObject.SetActive(false);
        };
    }
    void FixedUpdate()
    {
        transform.Rotate(new Vector3(0f, 0f, speedRotate * Time.fixedDeltaTime));
    }
    private void PowUp()
    {
        PowLV += 1;
    }
    private void PowDown()
    {
        PowLV = GameManager.ins.GetPowerLV();
    }

    public void SetUp(int value)
    {
        Show(Random.Range(value + 1, value + 3));
        gameObject.layer = LayerMask.NameToLayer("enemy");
        offX = transform.position.x < 0 ? 1 : -1;
        _myBody.gravityScale = 0;
        _myBody.velocity = new Vector2(offX, 0);
        Invoke("Falling", 1);
    }
    public void SetUpOnSpawnChild(int value, Vector2 direction)
    {
        Show(value);
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0;
        _myBody.AddForce(direction * speed);
        Invoke("FallingOnChild", 0.5f);
    }
    void Show(int value)
    {
        sprite.color = gra.Evaluate(Random.Range(0f, 1f));
        score = value;
        SpawnEnemy.ins.UpdateCurrentScore(value);
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemy.ins.layerCount--;
        render.sortingOrder = SpawnEnemy.ins.layerCount--;
        scoreSpawn = score % 2 == 0 ? score / 2 : score / 2 + 1;
        txtMeshScore.text = score + string.Empty;
    }
    private void Falling()
    {
        _myBody.velocity = new Vector2(1.2f * offX, 0);
        FallingOnChild();
    }
    private void FallingOnChild()
    {
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            collision.gameObject.SetActive(false);
            SetScoreDamage(PowLV);
            if (isRunEffect == true)
            {
                Vector3 pos = transform.position;
                pos.y -= .5f;
                PlayEffect(PoolID.bulletEffect, pos, .4f);
                isRunEffect = false;
                Invoke("Effect", 0.4f);
            }
        }
    }
    public void Effect()
    {
        isRunEffect = true;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "block2")
        {
            Vector3 pos = transform.position;
            pos.y -= .05f;
            _myBody.velocity = new Vector2(pos.x < 0 ? 1.6f : -1.6f, _myBody.velocity.y + 0.01f);
            PlayEffect(PoolID.groundEffect, pos, 0.2f);
        }
    }
    void PlayEffect(PoolID id, Vector3 pos, float time)
    {
        GameObject effect = ObjectPool.ins.GetObject(id);
        effect.transform.position = pos;
        effect.GetComponent<ParticleSystem>().Play();
        effect.SetActive(true);
        ObjectPool.ins.ReturnPool(effect, time);
    }
    GameObject Spawn(PoolID id)
    {
        GameObject obj = ObjectPool.ins.GetObject(id);
        obj.SetActive(true);
        obj.transform.position = transform.position;
        return obj;
    }
    void SpawnChildren(PoolID id)
    {
        Spawn(id).GetComponent<Enemy>().SetUpOnSpawnChild(scoreSpawn, new Vector2(-1, 1));
        Spawn(id).GetComponent<Enemy>().SetUpOnSpawnChild(scoreSpawn, new Vector2(1, 1));
    }
    void SpawnCoin(Vector2 direction)
    {
        Spawn(PoolID.spawnCoin).GetComponent<Coin>().SetUpOnSpawnChildCoin(direction);
    }
    void SpawnItem(PoolID id)
    {
        Spawn(id).GetComponent<Item>().SetUpOnSpawnItem(new Vector2(1, 1));
    }

    /// <summary>
    /// Adds the stored step to the level bar and moves the slider by the same share; a full bar
    /// wins the level.
    /// </summary>
    bool LoadWin()
    {
        float step = GameManager.ins.GetValueSetUpValueWin();
        UIManager.ins.SetScoreLoadWin(step);
        UIManager.ins.slider.value += step / 100;
        if (UIManager.ins.scoreLoadWin < 100)
        {
            return false;
        }
        SpawnEnemy.ins.LevelWin();
        return true;
    }

    public void SetScoreDamage(int damage)
    {
        ran = Random.Range(1, 10);
        ran1 = Random.Range(5, 30);
        score -= damage;
        UIManager.ins.SetScore(damage);
        SpawnEnemy.ins.UpdateCurrentScore(-damage);
        txtMeshScore.text = string.Empty + score;
        if (score > 0)
        {
            return;
        }
        gameObject.SetActive(false);
        // A won level is cleared, so the last enemy doesn't split.
        bool won = LoadWin();
        if (muc == 3 && !won)
        {
            SpawnChildren(PoolID.spawnEnemy2);
        }
        else if (muc == 2 && !won)
        {
            SpawnChildren(PoolID.spawnEnemy3);
            if (ran == 5)
            {
                SpawnItem(PoolID.spawnItemHp);
            }
            else if (ran == 9)
            {
                SpawnItem(PoolID.spawnItemFire);
            }
        }
        else if (muc == 1)
        {
            SpawnCoin(new Vector2(1, 1));
            SpawnCoin(new Vector2(-.5f, 1.5f));
            if (ran1 == 5)
            {
                SpawnItem(PoolID.spawnItemFire);
                SpawnCoin(new Vector2(-.5f, 1.5f));
                SpawnCoin(new Vector2(0.5f, 2f));
            }
            else if (ran1 == 15)
            {
                SpawnItem(PoolID.spawnItemHp);
                SpawnCoin(new Vector2(1, 1));
            }
            else if (ran1 == 10)
            {
                SpawnItem(PoolID.spawnItemIce);
                SpawnCoin(new Vector2(1, 1));
                SpawnCoin(new Vector2(-.5f, 1.5f));
                SpawnCoin(new Vector2(0.5f, 2f));
            }
            else if (ran1 == 25)
            {
                SpawnCoin(new Vector2(1, 1));
                SpawnCoin(new Vector2(-.5f, 1.5f));
                SpawnItem(PoolID.spawnItemCoin);
            }
            PlayEffect(PoolID.enemyDiedEffect, transform.position, 0.5f);
        }
    }
}
