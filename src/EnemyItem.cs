/*
 * Runs one pooled enemy ball that carries a score, drifts sideways without gravity for a while and
 * then falls, turning a little on every physics step. A setup method picks the score, adds it to
 * the running total kept by SpawnEnemyOnBoss, sets draw order and starts the movement. Each bullet
 * hit subtracts the power level through SetScoreDamageEnemyItem and takes the same amount off that
 * total. When the score reaches zero, muc decides the result: two smaller children, three coins,
 * or a power effect that raises events on UIManager or SpawnEnemyOnBoss. Start subscribes every
 * item to those shared events, so one item's death can move or clear all the others.
 */
using System;
using UnityEngine;

public class EnemyItem : MonoBehaviour
{
   
    /// <summary>
    /// Cached in Awake; all movement goes through its velocity, gravityScale, constraints and
    /// AddForce.
    /// </summary>
    private Rigidbody2D _myBody;
    /// <summary>
    /// Set only by the first EnemyItem to run Awake; later instances leave it alone, so it names a
    /// single item, not the current one.
    /// </summary>
    public static EnemyItem ins;
    /// <summary>
    /// Multiplies the launch direction in OnSpawnChildEnemyItem, so it sets how hard a child is
    /// thrown.
    /// </summary>
    public float speed;
    /// <summary>
    /// Sideways sign, +1 or -1, chosen at spawn and reused by Falling so the item keeps drifting
    /// the same way at 1.2 units per second while it drops.
    /// </summary>
    private int offX;
    /// <summary>
    /// Half the score rounded up, handed to each child when a splitting item dies; for example a
    /// score of 7 gives 7/2 + 1 = 4, and 6 gives 3.
    /// </summary>
    public int scoreSpawn;

    /// <summary>
    /// Text drawn on the item with the remaining score; it is rewritten on setup and after every
    /// hit.
    /// </summary>
    [SerializeField]
    private TextMesh txtMeshScore;

    /// <summary>
    /// Gets its sorting order from the same counter as the text, one step below it.
    /// </summary>
    public SpriteRenderer render;
    /// <summary>
    /// Replaced in Awake by this object's own SpriteRenderer, so an inspector value is not kept;
    /// only child items get a tint.
    /// </summary>
    public SpriteRenderer sprite;
    /// <summary>
    /// Points left before the item dies; it can go below zero when one hit removes more than
    /// remains.
    /// </summary>
    public int score;

    /// <summary>
    /// Sampled at a random point between 0 and 1 to tint each child item.
    /// </summary>
    public Gradient gra;

    /// <summary>
    /// Chooses the death outcome in SetScoreDamageEnemyItem and the bounce in the Contrain handler;
    /// the code handles 4 through 10.
    /// </summary>
    public int muc;

    public float health;
    /// <summary>
    /// Degrees per second used in FixedUpdate; OnBang sets it to 0 and Contrain sets it back to 50.
    /// </summary>
    public float speedRotate = 50f;
    /// <summary>
    /// Damage dealt by each bullet; seeded from GameManager in Start and changed by the UIManager
    /// events.
    /// </summary>
    public int PowLV;

    /// <summary>
    /// While true, a bullet hit also shows an effect; the hit clears it and Effect sets it back 0.4
    /// seconds later, so hit effects are at least 0.4 seconds apart.
    /// </summary>
    public bool isRunEffect;

    private void Awake()
    {
        if(ins == null){
            ins = this;
        }
        _myBody = GetComponent <Rigidbody2D>();
        // Awake runs the first time a pooled object becomes active, so the spawners activate an
        // object before calling its setup, which uses both cached components.
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }
    void Start()
    {
       
        // Start runs once per component, so a pooled item subscribes to each event below once and
        // stays subscribed while inactive; handlers that must skip hidden items check activeSelf.
        PowLV = GameManager.ins.GetPowerLV();
        UIManager.ins.PowUpLV += PowUp;
        UIManager.ins.PowDownLV += PowDown;
       
        // Clears the field: each active item hides and leaves a death effect where it stood;
        // without the activeSelf check, items already back in the pool would spawn effects at
        // their old spots.
        SpawnEnemyOnBoss.ins.OnEnemyDead += delegate
        {
            if (!gameObject.activeSelf) return;
            gameObject.SetActive(false);

            // show effect die enemy boss

            Vector3 pos = transform.position;
            GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
            effect.transform.position = pos;
            effect.GetComponent<ParticleSystem>().Play();
            effect.SetActive(true);
            // The effect goes back to the pool after 0.5 seconds.
            ObjectPool.ins.ReturnPool(effect, 0.5f);
        };

        // Hides the item with no effect, active or not.
        SpawnEnemyOnBoss.ins.OnEnemyDead2 += delegate
        {
            gameObject.SetActive(false);

        };
        // Freezes every item in place: no gravity, no turning, and all position and rotation
        // constraints locked until Contrain runs.
        SpawnEnemyOnBoss.ins.OnBang += delegate{
            _myBody.gravityScale = 0;
            speedRotate = 0;
            _myBody.constraints = RigidbodyConstraints2D.FreezeAll;
        };
        // Unfreezes and turns again, then relaunches by height: items below y -1.21 get gravity
        // 0.7 and a push of +1.5 sideways and +10 up for muc 4 or +8 up for muc 5 to 10; items
        // above that line get gravity and a fixed velocity toward the centre.
        SpawnEnemyOnBoss.ins.Contrain += delegate{
            _myBody.constraints = RigidbodyConstraints2D.None;
            speedRotate = 50;
            
            Vector3 pos = transform.position;
            // An item exactly at y -1.21, or below it with a muc outside 4 to 10, only loses the
            // freeze and keeps its current gravity scale.
            if(pos.y < -1.21f){
                if(muc == 4 && _myBody.gravityScale == 0 || muc == 4){
                    Debug.Log("MUC3Item");
                    _myBody.gravityScale = 0.7f;
                _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f, _myBody.velocity.y + 10f);
                }else if(muc == 9 && _myBody.gravityScale == 0 || muc == 9){
                    Debug.Log("MUC2Item");
                        _myBody.gravityScale = 0.7f;
                _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f, _myBody.velocity.y + 8f);
                }
                else if(muc == 5 && _myBody.gravityScale == 0 || muc == 6 && _myBody.gravityScale == 0 || muc == 7 && _myBody.gravityScale == 0 || muc == 8 && _myBody.gravityScale == 0 || muc == 10 && _myBody.gravityScale == 0 || muc == 6 || muc == 5 || muc == 7 || muc == 8 || muc == 10){

                _myBody.gravityScale = 0.7f;
                _myBody.velocity = new Vector2(_myBody.velocity.x + 1.5f, _myBody.velocity.y + 8f);
                Debug.Log("MUC1Item");
            }
            }else if(pos.y > -1.21f && _myBody.gravityScale == 0 ||pos.y > -1.21f){
                _myBody.gravityScale = 0.7f;
                // Left of the centre goes right at 1.5 and right of it goes left, both rising at
                // 1; at exactly x 0 the velocity is left unchanged.
                if(pos.x < 0){
                _myBody.velocity = new Vector2(1.5f, 1);
            }else if(pos.x > 0){
                _myBody.velocity = new Vector2(-1.5f, 1);
            }
            }
            
        };
        
    }
    void FixedUpdate()
    {
        // Turns by speed times the step length each physics step; at 50 with a 0.02 second step
        // that is 1 degree.
        transform.Rotate(new Vector3(0, 0, speedRotate * Time.fixedDeltaTime));
    
    }

    /// <summary>
    /// Raised by UIManager.PowUpLV, which reaches every subscribed item, including hidden pooled
    /// ones.
    /// </summary>
    void PowUp(){
        PowLV ++;
    }
    /// <summary>
    /// Re-reads the level from GameManager instead of subtracting one.
    /// </summary>
    void PowDown(){
        PowLV = GameManager.ins.GetPowerLV();
    }
    public void SetUpEnemyItem(int value)
    {
        // Integer Random.Range leaves out its upper bound, so the score is value + 1 to value + 3;
        // value 10 gives 11, 12 or 13.
        score = UnityEngine.Random.Range(value + 1, value + 4);
        // Adding the new score can make SpawnEnemyOnBoss schedule the next turn, as long as the
        // total stays below its limit.
        SpawnEnemyOnBoss.ins.UpdateCurrentScoreBoss(score);
        // Each spawn takes two numbers from SpawnEnemy.ins.layerCount: the text gets the current
        // value and the sprite one less, so the text draws over its ball and later spawns draw
        // under earlier ones.
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemy.ins.layerCount--;
        render.sortingOrder = SpawnEnemy.ins.layerCount--;
        
        
        // Rounds half the score up for the children; score 11 gives 6.
        if(score%2 == 0){
            scoreSpawn = score/2;
        }else{
            scoreSpawn = score/2 + 1;
        }
        txtMeshScore.text = score +"" ;
        OnSpawnEnemyItem();

    }

    public void OnSpawnEnemyItem()
    {
        gameObject.layer = LayerMask.NameToLayer("enemy");
        // Integer Random.Range(1, 3) yields 1 or 2, so one of the two branches always runs: drift
        // right or left at 0.6 with gravity off.
        int x = UnityEngine.Random.Range(1,3);
        if (x == 1)
            {
                _myBody.gravityScale = 0;
                _myBody.velocity = new Vector2(0.6f,0);
                offX = 1;
            }
            else if(x == 2)
            {
                _myBody.gravityScale = 0;
                _myBody.velocity = new Vector2(-0.6f,0);
                offX = -1;
            }
            
            // Invoke looks the method up by name, so renaming Falling stops the drop without any
            // compile error.
            Invoke("Falling", 2f);
    }
    public void SetUpEnemyItem1(int value)
    {
        // Narrower range than SetUpEnemyItem: value + 1 or value + 2 only; value 10 gives 11 or
        // 12.
        score = UnityEngine.Random.Range(value+1,value+3);
        SpawnEnemyOnBoss.ins.UpdateCurrentScoreBoss(score);
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemy.ins.layerCount--;
        render.sortingOrder = SpawnEnemy.ins.layerCount--;
        
        
        if(score%2 == 0){
            scoreSpawn = score/2;
        }else{
            scoreSpawn = score/2 + 1;
        }
        txtMeshScore.text = score +"" ;
        OnSpawnEnemyItem1();

    }
    public void OnSpawnEnemyItem1()
    {
            gameObject.layer = LayerMask.NameToLayer("enemy");
            Vector3 pos = transform.position;
            // Moves toward the centre at 1 unit per second from whichever side it spawned on; at
            // exactly x 0 neither branch runs, so offX and velocity keep whatever they held
            // before.
            if(pos.x < 0){
                _myBody.gravityScale = 0;
                _myBody.velocity = new Vector2(1f,0f);
                offX = 1;
            }else if(pos.x > 0){
                _myBody.gravityScale = 0;
                _myBody.velocity = new Vector2(-1,0);
                offX = -1;
            }
            Invoke("Falling", 2f);

    }

    /// <summary>
    /// Ends the drift: moves to the EnemyFall layer, sets sideways speed to 1.2 times offX and
    /// turns gravity on at 0.7; with offX 0 the item drops straight down.
    /// </summary>
    void Falling(){

        _myBody.velocity = new Vector2(1.2f * offX,0);
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }
    void FallingFlow(){

        _myBody.velocity = new Vector2(1.2f * offX,0);
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }
    void OnTriggerEnter2D (Collider2D collision) {
        // Reacts only to objects tagged Bullet; the bullet is hidden before damage is applied, so
        // it does not carry on past the item.
        if (collision.tag == "Bullet") 
        {
            collision.gameObject.SetActive(false);
        SetScoreDamageEnemyItem(PowLV);
        if(isRunEffect == true){
            Vector3 spawnPosition = transform.position;
            // The hit effect appears half a unit below the item's centre.
            spawnPosition.y -= 0.5f;
            
            GameObject effect = ObjectPool.ins.GetObject(PoolID.bulletEffect);
            effect.transform.position = spawnPosition;
            effect.GetComponent<ParticleSystem>().Play();
            effect.SetActive(true);

            ObjectPool.ins.ReturnPool(effect, 0.4f);
            isRunEffect = false;
            // Called by name after the same 0.4 seconds the effect stays out of the pool.
            Invoke("Effect",0.4f);
        }
    }
    }
    public void Effect(){
        
        isRunEffect = true;
    }
    void OnCollisionEnter2D (Collision2D collision) {
        // On block2 the item is sent toward the centre at 1.6 while its vertical speed is kept,
        // plus 0.01; at exactly x 0 it keeps its current velocity.
        if (collision.gameObject.tag == "block2") 
        {
           
        Vector3 spawnPosition = transform.position;
            // The ground puff sits 0.05 below the item's centre.
            spawnPosition.y -= 0.05f;
            
            if(spawnPosition.x<0){
                _myBody.velocity = new Vector2(1.6f,_myBody.velocity.y + 0.01f);
            }else if(spawnPosition.x > 0){
                _myBody.velocity = new Vector2(-1.6f,_myBody.velocity.y + 0.01f);
            }
            GameObject effect = ObjectPool.ins.GetObject(PoolID.groundEffect);
            effect.transform.position = spawnPosition;
            effect.GetComponent<ParticleSystem>().Play();
            effect.SetActive(true);

            ObjectPool.ins.ReturnPool(effect, 0.2f);

        
    }
}

    public void SetUpOnSpawnChildEnemyItem(int value, Vector2 direction)
    {
        // Children get a random tint and take the score exactly as given, not a random range.
        sprite.color = gra.Evaluate(UnityEngine.Random.Range(0f, 1f));
        score = value;
        SpawnEnemyOnBoss.ins.UpdateCurrentScoreBoss(value);
        txtMeshScore.GetComponent<MeshRenderer>().sortingOrder = SpawnEnemy.ins.layerCount--;
        render.sortingOrder = SpawnEnemy.ins.layerCount--;
        
        
        // Same rounding as the other setups; value 5 gives scoreSpawn 3, so the next split gives
        // 3-point children.
        if (score%2 ==0){
            scoreSpawn = value/2;
        }else{
            scoreSpawn = value/2 + 1;
        }
        txtMeshScore.text = score +"";
        OnSpawnChildEnemyItem(direction);

    }

    public void OnSpawnChildEnemyItem(Vector2 diretion)
    {
        
        // Children start on the EnemyFall layer, unlike spawned items, which stay on enemy until
        // Falling runs.
        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0;
        // One push in the given direction scaled by speed while gravity is off; FallingOnChild
        // turns gravity on 0.5 seconds later, so the child arcs up first.
        _myBody.AddForce(diretion * speed);
        Invoke("FallingOnChild",0.5f);
    }
    void FallingOnChild(){

        gameObject.layer = LayerMask.NameToLayer("EnemyFall");
        _myBody.gravityScale = 0.7f;
    }

    public void SpawnLeftChildLevel2(int scr)
    {

        // Takes a spawnEnemyBoss2 object from the pool, places it on this item and throws it up
        // and to the left, passing on the given score.
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss2);
        Vector2 pos = transform.position;
        
        enemy.SetActive(true);
        enemy.transform.position = pos;
        enemy.GetComponent<EnemyItem>().SetUpOnSpawnChildEnemyItem(scr, new Vector2(-1f, 1f));
    }

    public void SpawnRightChildLevel2(int scr)
    {

        // Mirror of the left spawn: same pool, thrown up and to the right.
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss2);
        Vector2 pos = transform.position;
        
        
        enemy.SetActive(true);
        enemy.transform.position = pos;
        enemy.GetComponent<EnemyItem>().SetUpOnSpawnChildEnemyItem(scr, new Vector2(1f, 1f));
    }

    //spawn ra quaimuc1
    public void SpawnLeftChildLevel1(int scr)
    {

        // Same as the level 2 pair but draws from the spawnEnemyBoss1 pool.
        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss1);
        Vector2 pos = transform.position;
        
        
        enemy.SetActive(true);
        enemy.transform.position = pos;
        enemy.GetComponent<EnemyItem>().SetUpOnSpawnChildEnemyItem(scr, new Vector2(-1f, 1f));
    }

    public void SpawnRightChildLevel1(int scr)
    {

        GameObject enemy = ObjectPool.ins.GetObject(PoolID.spawnEnemyBoss1);
        Vector2 pos = transform.position;
        
        
        enemy.SetActive(true);
        enemy.transform.position = pos;
        enemy.GetComponent<EnemyItem>().SetUpOnSpawnChildEnemyItem(scr, new Vector2(1f, 1f));
    }


    //spawn ra coin
    public void SpawnLeftCoin()
    {

        // The three coins use different launch vectors, (-0.5, 1.5), (0.5, 2) and (1, 1), so they
        // spread apart instead of stacking.
        GameObject coin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        
        coin.SetActive(true);
        coin.transform.position = pos;
        coin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(-0.5f, 1.5f));
    }

    public void SpawnRightCoin()
    {

        GameObject coin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        
        coin.SetActive(true);
        coin.transform.position = pos;
        coin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(0.5f, 2f));
    }

    public void SpawnMidCoin()
    {

        GameObject coin = ObjectPool.ins.GetObject(PoolID.spawnCoin);
        Vector2 pos = transform.position;
        
        coin.SetActive(true);
        coin.transform.position = pos;
        coin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(1f, 1f));
    }


    //set up trừ điểm của enemy 
    public void SetScoreDamageEnemyItem(int damage)
    {
        // The boss total loses only the points this item still had: score 2 hit by 5 becomes -3,
        // and the total drops by 5 + (-3) = 2.
        score -= damage;
        if(score < 0){
            SpawnEnemyOnBoss.ins.UpdateCurrentScoreBoss(-(damage+score));
        }else{
            SpawnEnemyOnBoss.ins.UpdateCurrentScoreBoss(-damage);
        }
        
        
        // The player's score is credited the full damage, overshoot included.
        UIManager.ins.SetScore(damage);
        txtMeshScore.text = string.Empty + score;
        // For muc values outside 4 to 10 nothing happens here, so the item stays active with a
        // score at or below zero.
        if(score <= 0){
            // Splits into two spawnEnemyBoss1 children, each with scoreSpawn; their setup adds
            // those points back to the boss total, so a 7-point item adds 4 + 4 = 8.
            if(muc == 4){
                
                SpawnLeftChildLevel1(scoreSpawn);
                SpawnRightChildLevel1(scoreSpawn);
                gameObject.SetActive(false);
            }else if(muc == 9){
                SpawnRightChildLevel2(scoreSpawn);
                SpawnLeftChildLevel2(scoreSpawn);
                gameObject.SetActive(false);
        
            }else if(muc == 5){
                // The item is hidden first; its transform still gives the spot where the coins and
                // effect appear.
                gameObject.SetActive(false);
                
                SpawnLeftCoin();
                SpawnRightCoin();
                SpawnMidCoin();
                // show effect die enemy boss

                Vector3 pos = transform.position;
                GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                effect.transform.position = pos;
                effect.GetComponent<ParticleSystem>().Play();
                effect.SetActive(true);
                ObjectPool.ins.ReturnPool(effect, 0.5f);
            }else if(muc == 6){
                gameObject.SetActive(false);
                // da an vat pham thay doi skin fire
                UIManager.ins.TranformItemFire();
                // The event calls PowUp on every subscribed EnemyItem, raising the damage each one
                // takes from a bullet.
                if(UIManager.ins.PowUpLV != null){
                    UIManager.ins.PowUpLV();
                }
                // show effect die enemy boss

                Vector3 pos = transform.position;
                GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                effect.transform.position = pos;
                effect.GetComponent<ParticleSystem>().Play();
                effect.SetActive(true);
                ObjectPool.ins.ReturnPool(effect, 0.5f);
                PlayerController.ins.EffectPlayerFire();
            }else if(muc == 7){
                gameObject.SetActive(false);
                // Zeroes the boss total, then clears every active item through OnEnemyDead; this
                // item is already hidden, so its own handler returns early. Nothing happens if no
                // item has subscribed.
                if(SpawnEnemyOnBoss.ins.OnEnemyDead != null){
                    SpawnEnemyOnBoss.ins.ScoreEnemyNone();
                    SpawnEnemyOnBoss.ins.OnEnemyDead();
                }
                // show effect die enemy boss

                Vector3 pos = transform.position;
                GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                effect.transform.position = pos;
                effect.GetComponent<ParticleSystem>().Play();
                effect.SetActive(true);
                ObjectPool.ins.ReturnPool(effect, 0.5f);
            }else if(muc == 8){
                gameObject.SetActive(false);
                UIManager.ins.TranformItemSnow();
                // Freezes every subscribed item through OnBang; they stay frozen until Contrain is
                // raised.
                if(SpawnEnemyOnBoss.ins.OnBang != null){
                    SpawnEnemyOnBoss.ins.OnBang();
                }
                    
                // show effect die enemy boss

                Vector3 pos = transform.position;
                GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                effect.transform.position = pos;
                effect.GetComponent<ParticleSystem>().Play();
                effect.SetActive(true);
                ObjectPool.ins.ReturnPool(effect, 0.5f);
                PlayerController.ins.EffectPlayerSnow();
            }else if(muc == 10){
                gameObject.SetActive(false);
                 UIManager.ins.TranformItemCoin();
                // Raised only when something has subscribed, like the other events here.
                if(UIManager.ins.CoinUpLV != null){
                    UIManager.ins.CoinUpLV();
                }
                // show effect die enemy boss

                Vector3 pos = transform.position;
                GameObject effect = ObjectPool.ins.GetObject(PoolID.enemyDiedEffect);
                effect.transform.position = pos;
                effect.GetComponent<ParticleSystem>().Play();
                effect.SetActive(true);
                ObjectPool.ins.ReturnPool(effect, 0.5f);
                PlayerController.ins.EffectPlayerCoin();
            }
        }
    }

    
   
}
