/*
 * Drives one enemy in endless mode. SetUp (for a new enemy) or SetUpOnSpawnChild (for a split
 * piece) picks a random colour and a score. It reports that score to SpawnEnemyEndLess and takes
 * two sorting orders from its shared layerCount. It then starts a drift that turns into a gravity
 * fall. Each bullet hit subtracts PowLV. At zero or below, the enemy hides and, by muc, splits
 * into two children carrying scoreSpawn or drops coins and items. Start hooks spawner events that
 * freeze, relaunch or hide the enemy, and UI events that change PowLV.
 */
using UnityEngine;

public class EnemyEndLess : MonoBehaviour
{
    public float speed;
    /// <summary>
    /// Horizontal sign set by OnSpawn: 1 when spawned left of x = 0, -1 when right; Falling
    /// multiplies its 1.2 speed by it.
    /// </summary>
    private int offX;
    [SerializeField]
    private TextMesh txtMeshScore;
    public SpriteRenderer render;
    /// <summary>
    /// Remaining hits, shown on txtMeshScore; the enemy dies when it reaches 0 or less.
    /// </summary>
    public int score;
    /// <summary>
    /// Score handed to each of the two children: half of the setup score, rounded up, so 5 and 6
    /// both give 3.
    /// </summary>
    public int scoreSpawn;
    private float setUpValueWin;
    public float speedRotate = 50f;
    public SpriteRenderer sprite;
    public Gradient gra;
    private Rigidbody2D _myBody;
    /// <summary>
    /// Tier read on death: 3 splits into spawnEnemyEndLess2 children, 2 into spawnEnemyEndLess3
    /// children, 1 drops coins and items.
    /// </summary>
    public int muc;
    public int ran;
    public int ran1;
    /// <summary>
    /// Damage dealt per bullet hit.
    /// </summary>
    public int PowLV;
    /// <summary>
    /// Gates the hit particle to at most one per 0.4 s; Effect is only scheduled from inside that
    /// branch, so no hit effect plays unless this starts true.
    /// </summary>
    public bool isRunEffect;

    /// <summary>
    /// Components are cached here because SetUp, called right after the pooled object is activated,
    /// already needs sprite and _myBody.
    /// </summary>
    private void Awake() {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        _myBody = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        PowLV = GameManager.ins.GetPowerLV();
        
        UIManager.ins.PowUpLV += PowUp;
        UIManager.ins.PowDownLV += PowDown;
        // Freezes position, rotation and spin so the enemy stops where it is.
        SpawnEnemyEndLess.ins.OnBangEndLess += () => {
            Debug.Log("EnenyDonbang");
            _myBody.gravityScale = 0;
            speedRotate = 0;
            
            _myBody.constraints = RigidbodyConstraints2D.FreezeAll;
        };
        // Undoes the freeze. Low enemies (y below -1.21) get an upward kick by tier: 10, 8 or 7
        // for muc 3, 2, 1, each plus 1.5 sideways and gravity 0.7. Higher ones only regain gravity
        // and head toward x = 0.
        SpawnEnemyEndLess.ins.ContrainEndLess += () => {
            _myBody.constraints = RigidbodyConstraints2D.None;
            speedRotate = 50;
            Vector3 pos = transform.position;
            // An enemy exactly at -1.21 matches neither branch and only gets unfrozen; a low enemy
            // with a muc outside 1 to 3 keeps its current gravity.
            if(pos.y < -1.21f){
                if((muc == 3 && _myBody.gravityScale == 0) || muc == 3){
                    Debug.Log("MUC3");

                    _myBody.gravityScale = 0.7f;
                    _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f,_myBody.velocity.y+ 10f);
                }
                else if((muc == 2 && _myBody.gravityScale == 0) || muc == 2){
                    Debug.Log("MUC2");
                    _myBody.gravityScale = 0.7f;
                    _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f,_myBody.velocity.y+ 8f);
                }
                else if((muc == 1 && _myBody.gravityScale == 0) || muc == 1){
                    Debug.Log("MUC1");

                    _myBody.gravityScale = 0.7f;
                    _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f,_myBody.velocity.y+ 7f);
                }
            }
            else if((pos.y > -1.21f && _myBody.gravityScale == 0) || pos.y > -1.21f){
                Debug.Log("MUCNONE");
                _myBody.gravityScale = 0.7f;
                 // At x exactly 0 the horizontal velocity is left unchanged.
                 if(pos.x < 0){
                        _myBody.velocity = new Vector2(1.5f,_myBody.velocity.y);
                    }
                    else if(pos.x > 0)
                    {
                        _myBody.velocity = new Vector2(-1.5f,_myBody.velocity.y);
                    }
            }
        };
        // The object is only deactivated, so the pool can reuse it.
        SpawnEnemyEndLess.ins.OnDiedEnemyEndLess += () => {
            gameObject.SetActive(false);
        };
    }
    void FixedUpdate()
    {
        // Spins speedRotate degrees per second about z; 0 while frozen.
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

    /// <summary>
    /// A new enemy drifts inward at 1 unit/s with no gravity on the "enemy" layer. After 1 s,
    /// Falling switches it to "EnemyFall", speed 1.2 and gravity 0.7. Invoke finds Falling by its
    /// string name, so renaming that method stops the fall.
    /// </summary>
    public void OnSpawn()
    {
        gameObject.layer = LayerMask.NameToLayer("enemy");
        Vector3 pos = transform.position;
        if(pos.x < 0){
            _myBody.gravityScale = 0;
            _myBody.velocity = new Vector2(1f,0);
            offX = 1;

        }
        else if(pos.x > 0)
        {
            _myBody.gravityScale = 0;
            _myBody.velocity = new Vector2(-1f,0);
            offX = -1;
        }
    Invoke("Falling",1);
    }
    /// <summary>
    /// A child is pushed along diretion * speed with gravity off, then after 0.5 s FallingOnChild
    /// turns gravity on.
    /// </summary>
    public void OnSpawnChild(Vector2 diretion)
    {
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0;
        _myBody.AddForce(diretion * speed);
        Invoke("FallingOnChild",0.5f);
    }
    private void Falling()
    {
        _myBody.velocity = new Vector2(1.2f * offX,0);
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }
        private void FallingFlow()
    {
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }
    private void FallingOnChild()
    {
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }

    /// <summary>
    /// Random.Range with ints excludes the top, so the score is value+1 or value+2; value 4 gives 5
    /// or 6, and scoreSpawn is 3 either way.
    /// </summary>
    public void SetUp(int value)
    {
        sprite.color = gra.Evaluate(Random.Range(0f, 1f));
        this.score = Random.Range(value+1,value+3);
        // Adds this enemy's score to the spawner's running total; each hit later subtracts its
        // damage.
        SpawnEnemyEndLess.ins.UpdateCurrentScoreEndLess(score);
        // The text takes layerCount and the sprite the next lower number, so the number draws
        // above its own body and each later enemy sorts below earlier ones.
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemyEndLess.ins.layerCount--;
        render.sortingOrder = SpawnEnemyEndLess.ins.layerCount--;
        if (score % 2 == 0)
        {
            scoreSpawn = score / 2;

        }
        else
        {
            scoreSpawn = score / 2 + 1;
        }

        txtMeshScore.text = score + string.Empty;

        OnSpawn();
    }
     /// <summary>
     /// Same as SetUp, but the score is exactly value and motion starts with a push instead of a
     /// drift.
     /// </summary>
     public void SetUpOnSpawnChild(int value, Vector2 direction)
    {
        sprite.color = gra.Evaluate(Random.Range(0f, 1f));
        score = value;
        SpawnEnemyEndLess.ins.UpdateCurrentScoreEndLess(value);
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemyEndLess.ins.layerCount--;
        render.sortingOrder = SpawnEnemyEndLess.ins.layerCount--;
        if (score % 2 == 0)
        {
            scoreSpawn = value / 2;

        }
        else
        {
            scoreSpawn = value / 2 + 1;
        }

        txtMeshScore.text = score + string.Empty;
        OnSpawnChild(direction);
    }
    /// <summary>
    /// The bullet is hidden first so it cannot register again; damage is this enemy's PowLV, not
    /// any value carried by the bullet.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            collision.gameObject.SetActive(false);
            SetScoreDamageEndLess(PowLV);
            if(isRunEffect == true){
                Vector3 pos = transform.position;
                // The particle sits half a unit below the enemy's centre.
                pos.y -= .5f;
                GameObject bulletEffect = ObjectPool.ins.GetObject(PoolID.bulletEffect);
                bulletEffect.transform.position = pos;
                bulletEffect.GetComponent<ParticleSystem>().Play();
                bulletEffect.SetActive(true);
                ObjectPool.ins.ReturnPool(bulletEffect, .4f);
                isRunEffect = false;
                Invoke("Effect",0.4f);
            }
        }
    }
    public void Effect(){
        isRunEffect = true;
    }
    /// <summary>
    /// Touching "block2" resets horizontal speed to 1.6 toward x = 0, adds 0.01 to vertical speed,
    /// and plays a ground particle just below the enemy for 0.2 s.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag == "block2"){
            Vector3 pos = transform.position;
            pos.y -= .05f;
            if(pos.x < 0){
                        _myBody.velocity = new Vector2(1.6f,_myBody.velocity.y + 0.01f);
                    }
                    else if(pos.x > 0)
                    {
                        _myBody.velocity = new Vector2(-1.6f,_myBody.velocity.y + 0.01f);
                    }

            GameObject groundEff = ObjectPool.ins.GetObject(PoolID.groundEffect);
                groundEff.transform.position = pos;
                groundEff.GetComponent<ParticleSystem>().Play();
                groundEff.SetActive(true);
                ObjectPool.ins.ReturnPool(groundEff, 0.2f); 
        }
    }
    /// <summary>
    /// Each split helper places a pooled enemy at this position and launches it up-left (-1, 1) or
    /// up-right (1, 1). The Level2 pair uses spawnEnemyEndLess3, the Level1 pair
    /// spawnEnemyEndLess2.
    /// </summary>
    public void SpawnLeftChildLevel2(int scr)
    {
        GameObject spawnEnemyLeftChild = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess3);
        Vector2 pos = transform.position;
        spawnEnemyLeftChild.SetActive(true);
        spawnEnemyLeftChild.transform.position = pos;
        spawnEnemyLeftChild.GetComponent<EnemyEndLess>().SetUpOnSpawnChild(scr, new Vector2(-1, 1));
    }
    public void SpawnRightChildLevel2(int scr)
    {
        GameObject spawnEnemyRightChild = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess3);
        Vector2 pos = transform.position;
        spawnEnemyRightChild.SetActive(true);
        spawnEnemyRightChild.transform.position = pos;
        spawnEnemyRightChild.GetComponent<EnemyEndLess>().SetUpOnSpawnChild(scr, new Vector2(1, 1));
    }
    public void SpawnLeftChildLevel1(int scr)
    {
        GameObject spawnEnemyLeftChild = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess2);
        Vector2 pos = transform.position;
        spawnEnemyLeftChild.SetActive(true);
        spawnEnemyLeftChild.transform.position = pos;
        spawnEnemyLeftChild.GetComponent<EnemyEndLess>().SetUpOnSpawnChild(scr, new Vector2(-1, 1));
    }
    public void SpawnRightChildLevel1(int scr)
    {
        GameObject spawnEnemyRightChild = ObjectPool.ins.GetObject(PoolID.spawnEnemyEndLess2);
        Vector2 pos = transform.position;
        spawnEnemyRightChild.SetActive(true);
        spawnEnemyRightChild.transform.position = pos;
        spawnEnemyRightChild.GetComponent<EnemyEndLess>().SetUpOnSpawnChild(scr, new Vector2(1, 1));
    }
    /// <summary>
    /// The coin helpers differ only in launch vector: left (-0.5, 1.5), right (0.5, 2), mid (1, 1).
    /// </summary>
    public void SpawnLeftCoin()
    {
        GameObject spawnCoin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        spawnCoin.SetActive(true);
        spawnCoin.transform.position = pos;
        spawnCoin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(-.5f, 1.5f));
    }
    public void SpawnRightCoin()
    {
        GameObject spawnCoin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        spawnCoin.SetActive(true);
        spawnCoin.transform.position = pos;
        spawnCoin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(0.5f, 2f));
    }
    public void SpawnMidCoin()
    {
        GameObject spawnCoin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        spawnCoin.SetActive(true);
        spawnCoin.transform.position = pos;
        spawnCoin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(1, 1));
    }
    /// <summary>
    /// Every item helper launches along (1, 1) from this position.
    /// </summary>
    public void SpawnItemFire()
    {
        GameObject spawnItemFire = ObjectPool.ins.GetObject(PoolID.spawnItemFire);
        Vector2 pos = transform.position;
        spawnItemFire.SetActive(true);
        spawnItemFire.transform.position = pos;
        spawnItemFire.GetComponent<Item>().SetUpOnSpawnItem(new Vector2(1, 1));
    }
    public void SpawnItemIce()
    {
        GameObject spawnItemIce = ObjectPool.ins.GetObject(PoolID.spawnItemIce);
        Vector2 pos = transform.position;
        spawnItemIce.SetActive(true);
        spawnItemIce.transform.position = pos;
        spawnItemIce.GetComponent<Item>().SetUpOnSpawnItem(new Vector2(1, 1));
    }
    public void SpawnItemHp()
    {
        GameObject spawnItemHp = ObjectPool.ins.GetObject(PoolID.spawnItemHp);
        Vector2 pos = transform.position;
        spawnItemHp.SetActive(true);
        spawnItemHp.transform.position = pos;
        spawnItemHp.GetComponent<Item>().SetUpOnSpawnItem(new Vector2(1, 1));
    }
    public void SpawnItemCoin()
    {
        GameObject spawnItemCoin = ObjectPool.ins.GetObject(PoolID.spawnItemCoin);
        Vector2 pos = transform.position;
        spawnItemCoin.SetActive(true);
        spawnItemCoin.transform.position = pos;
        spawnItemCoin.GetComponent<Item>().SetUpOnSpawnItem(new Vector2(1, 1));
    }
    /// <summary>
    /// ran is 1 to 9 and ran1 is 5 to 29, because the top is exclusive. Both are rolled on every
    /// hit but only read on death.
    /// </summary>
    public void SetScoreDamageEndLess(int damage)
    {
         ran = Random.Range(1,10);
            ran1 = Random.Range(5,30);
        // Example: score 3 with PowLV 2 leaves 1; the next hit gives -1 and triggers death.
        score -= damage;
        // The full damage is reported even when it exceeds the remaining score.
        UIManager.ins.SetScore(damage);
        SpawnEnemyEndLess.ins.UpdateCurrentScoreEndLess(-damage);
        txtMeshScore.text = string.Empty + score;
        if (score <= 0)
        {
            // muc 3 only splits; muc 2 splits and has a 1-in-9 chance each of an HP item (ran 5)
            // or a fire item (ran 9).
            if (muc == 3)
            {
                SpawnLeftChildLevel1(scoreSpawn);
                SpawnRightChildLevel1(scoreSpawn);
                gameObject.SetActive(false);
            }
            else if (muc == 2)
            {
                SpawnLeftChildLevel2(scoreSpawn);
                SpawnRightChildLevel2(scoreSpawn);
                gameObject.SetActive(false);
                if(ran == 5)
                {
                    SpawnItemHp();
                }
                else if (ran == 9)
                {
                    SpawnItemFire();
                }
            }
            else if (muc == 1)
            {
                // muc 1 always drops a mid and a left coin. With a 1-in-25 chance each, it adds
                // fire plus two coins (5), HP plus a coin (15), ice plus three coins (10), or an
                // item coin plus two coins (25).
                gameObject.SetActive(false);
                SpawnMidCoin();
                SpawnLeftCoin();
                if(ran1 == 5)
                {
                    SpawnItemFire();
                    SpawnLeftCoin();
                    SpawnRightCoin();
                }   
                else if(ran1 == 15)
                {
                    SpawnItemHp();
                    SpawnMidCoin();
                }
                else if(ran1 == 10)
                {
                    SpawnItemIce();
                    SpawnMidCoin();
                    SpawnLeftCoin();
                    SpawnRightCoin();
                }
                else if(ran1 ==25)
                {
                    SpawnMidCoin();
                    SpawnLeftCoin();
                    SpawnItemCoin();
                }

                    
            // The death particle plays only for muc 1 and returns to the pool after 0.5 s.
            GameObject diedEffect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                Vector3 pos = transform.position;
                diedEffect.transform.position = pos;
                diedEffect.GetComponent<ParticleSystem>().Play();
                diedEffect.SetActive(true);
                ObjectPool.ins.ReturnPool(diedEffect, 0.5f);
            }
        }
    }
}
