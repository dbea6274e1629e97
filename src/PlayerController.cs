/*
 * Drives the player ship. Dragging the mouse or a touch moves it horizontally, and while the
 * pointer is held a self-restarting Shoot coroutine fires pooled bullets at an interval and spread
 * set by speed level and weapon choice. Update starts the firing loop once per drag when move is
 * set, and StopBullet ends it at the next press. The level and base interval come from GameManager
 * and change through UIManager events. Trigger contacts apply damage, death, healing and item
 * pickups, and spawn pooled particle effects that ObjectPool deactivates after a delay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Holds the instance that last ran Awake.
    /// </summary>
    public static PlayerController ins;
    /// <summary>
    /// Static gate shared by all instances: while it is false, Update ignores input and a running
    /// Shoot neither fires nor restarts. Touching an enemy clears it.
    /// </summary>
    public static bool check = true;
    public float speed;
    /// <summary>
    /// Set on press and cleared on release, so a held button moves the ship only if the press began
    /// while check was true.
    /// </summary>
    bool checkMove;
    public Transform posBoss;
    Vector2 lastPos, newPos;
    public float minX;
    public float maxX;
    public float minY;
    public float maxY;

    /// <summary>
    /// Firing interval before the per-level reduction; Shoot derives TimBase from it and SpeedLV.
    /// </summary>
    public float SpeedBase;
    public float TimBase;
    public int SpeedLV;
    public int PowLV;
    /// <summary>
    /// Seconds subtracted from the interval for each speed level.
    /// </summary>
    public float a = 0.75f;
    /// <summary>
    /// True while the pointer is held; Shoot keeps rescheduling itself only while it stays true.
    /// </summary>
    public bool change;
    public Slider slider;
    public Text loadDiedText;
    /// <summary>
    /// Arms the firing loop: Update starts Shoot once on a held frame and clears this flag, and
    /// release or MovePlayer arms it again.
    /// </summary>
    public bool move;
    AudioSource audioSource;
    [UnityEngine.SerializeField]
    AudioClip audioAttack;
    /// <summary>
    /// Weapon choice set by AddShoot, AddShoot2 and AddShoot3. The values 1, 2 and 3 select the
    /// bullet pool ids; 0 fires no bullets, though the sound still plays.
    /// </summary>
    public int i = 0;
    private void Awake()
    {
        ins = this;
    }
    void Start()
    {
        SpeedLV = GameManager.ins.GetSpeedLV();
        SpeedBase = GameManager.ins.GetSpeedBaseLV();
        // SpeedUp and SpeedChange run whenever UIManager raises these events, which changes the
        // interval used by the next Shoot cycle.
        UIManager.ins.SpeedUpLV += this.SpeedUp;
        UIManager.ins.SpeedChange += this.SpeedChange;
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioAttack;
    }
    // Update is called once per frame
    void Update()
    {
        if (check == true)
        {
            // bat dau nhan
            if (Input.GetMouseButtonDown(0))
            {
                checkMove = true;
                change = true;
                // z = 10 is the distance from the camera at which the pointer is projected into
                // the world.
                Vector3 tmpPos = Input.mousePosition;
                tmpPos.z = 10;
                newPos = Camera.main.ScreenToWorldPoint(tmpPos);
                lastPos = newPos;
                // Ends any firing loop left from an earlier drag before a new one may start.
                this.StopBullet();
            }
            // con dang nhan
            else if (Input.GetMouseButton(0) && checkMove == true)
            {
                lastPos = newPos;
                Vector3 tmpPos = Input.mousePosition;
                tmpPos.z = 10;
                newPos = Camera.main.ScreenToWorldPoint(tmpPos);
                // The target is clamped to minX..maxX and minY..maxY, but only its horizontal
                // change moves the ship.
                newPos = new Vector3(Mathf.Clamp(newPos.x, minX, maxX), Mathf.Clamp(newPos.y, minY, maxY), 0);

                float delta_X = newPos.x - lastPos.x;

                var pos = transform.position;
                // Lerp clamps its factor speed * deltaTime to 1, so the ship covers that fraction
                // of the pointer's x step; e.g. delta_X 0.4, speed 10 and deltaTime 0.016 move it
                // 0.064.
                pos.x = Mathf.Lerp(pos.x, pos.x + delta_X, speed * Time.deltaTime);
                transform.position = pos;
                if (move == true)
                {
                    Debug.Log("Move");
                    // Starts the firing loop at most once each time move is armed, so holding the
                    // pointer does not stack coroutines.
                    StartCoroutine(Shoot());
                    move = false;
                }

            }
            else if (Input.GetMouseButtonUp(0)) 
            {
                // Clearing change makes the running Shoot stop after its current cycle instead of
                // restarting.
                change = false;
                checkMove = false;
                move = true;
            }
        }
    }
    public void MovePlayer()
    {
        move = true;
    }
    void SpeedUp()
    {
        // Each level shortens the firing interval by a.
        this.SpeedLV += 1;
    }
    void SpeedChange()
    {
        // Lengthens the base interval by 0.73 seconds per call.
        this.SpeedBase += 0.73f;
    }
    public void StopBullet()
    {
        // Stops every coroutine on this component, which here means any pending Shoot cycle.
        StopAllCoroutines();
    }

    /// <summary>
    /// One firing cycle: wait the interval, play the attack sound, spawn one volley, then start the
    /// next cycle if the pointer is still held.
    /// </summary>
    IEnumerator Shoot()
    {
        if (check == true)
        {
            // The interval shrinks with level and has a floor of 0.05 s. For example, SpeedBase 2,
            // SpeedLV 1 and a 0.75 give 1.25 s, while SpeedLV 3 gives -0.25, which is raised to
            // 0.05.
            TimBase = SpeedBase - SpeedLV * a;
            if(TimBase > 0.05f)
            {
                yield return new WaitForSeconds(TimBase);
                audioSource.Play();
            } else
            {
                TimBase = 0.05f;
                yield return new WaitForSeconds(TimBase);
                audioSource.Play();
            }    
            // Volley size grows with SpeedLV: one bullet below 10, two from 10 to 14, three from
            // 15 to 29 and four at 30 and up, all spawned one unit above the ship.
            if (SpeedLV < 10)
            {
                Vector3 pos = transform.position;
                pos.y += 1;
                if (i == 1)
                {
                    // The central bullet uses the plain Shoot variant; the extra side bullets use
                    // the NotChangeUI variants, which draw from separate pool ids.
                    Shoot(SpeedLV, PowLV, pos);
                }
                if (i == 2)
                {
                    Shoot2(SpeedLV, PowLV, pos);
                }
                if (i == 3)
                {
                    Shoot3(SpeedLV, PowLV, pos);
                }
            }
            if (SpeedLV >= 10 && SpeedLV < 15)
            {
                if (i == 1)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    // Two bullets sit just off centre, 0.1 to the left and 0.15 to the right of
                    // the ship.
                    pos.x -= 0.1f;
                    Shoot(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.15f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos2);
                }
                if (i == 2)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    pos.x -= 0.1f;
                    Shoot2(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.15f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos2);
                }
                if (i == 3)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    pos.x -= 0.1f;
                    Shoot3(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.15f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos2);
                }
            }
            if (SpeedLV >= 15 && SpeedLV < 30)
            {
                if (i == 1)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    // Three bullets: one at the centre and one 0.18 to each side.
                    pos2.x += 0.18f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.18f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos3);
                }
                if (i == 2)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot2(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.18f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.18f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos3);
                }
                if (i == 3)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot3(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.18f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.18f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos3);
                }
            }
            if (SpeedLV >= 30)
            {
                if (i == 1)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    // Four bullets at centre, +0.18, -0.20 and +0.23, so two of the side bullets
                    // lie to the right.
                    pos2.x += 0.18f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.20f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos3);

                    Vector3 pos4 = transform.position;
                    pos4.y += 1;
                    pos4.x += 0.23f;
                    ShootNotChangeUI(SpeedLV, PowLV, pos4);
                }
                if (i == 2)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot2(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.18f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.20f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos3);

                    Vector3 pos4 = transform.position;
                    pos4.y += 1;
                    pos4.x += 0.23f;
                    ShootNotChangeUI2(SpeedLV, PowLV, pos4);
                }
                if (i == 3)
                {
                    Vector3 pos = transform.position;
                    pos.y += 1;
                    Shoot3(SpeedLV, PowLV, pos);

                    Vector3 pos2 = transform.position;
                    pos2.y += 1;
                    pos2.x += 0.18f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos2);

                    Vector3 pos3 = transform.position;
                    pos3.y += 1;
                    pos3.x -= 0.20f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos3);

                    Vector3 pos4 = transform.position;
                    pos4.y += 1;
                    pos4.x += 0.23f;
                    ShootNotChangeUI3(SpeedLV, PowLV, pos4);
                }
            }          
            // Rescheduling from inside keeps a single chain running. The chain ends once change is
            // false, or once check is false, since the whole body is then skipped.
            if (change == true)
            {
                StartCoroutine(Shoot());
            }
        }
    }
    /// <summary>
    /// Takes a bullet from the pool, places and activates it, then calls SetUpBullet with 15 and a
    /// second value equal to PowLV (1 + (PowLV - 1) * 1).
    /// </summary>
    public void Shoot(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBullet);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15 , 1 + (PowLV - 1) * 1);
    }
    public void Shoot2(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBullet2);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15, 1 + (PowLV - 1) * 1);
    }
    public void Shoot3(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBullet3);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15, 1 + (PowLV - 1) * 1);
    }
    /// <summary>
    /// Works like Shoot but draws from the spawnBulletNotChange pool.
    /// </summary>
    public void ShootNotChangeUI(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBulletNotChange);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15, 1 + (PowLV - 1) * 1);
    }
    public void ShootNotChangeUI2(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBulletNotChange2);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15, 1 + (PowLV - 1) * 1);
    }
    public void ShootNotChangeUI3(int SpeedLV, int PowLV, Vector2 pos)
    {
        var bullet = ObjectPool.ins.GetObject(PoolID.spawnBulletNotChange3);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(15, 1 + (PowLV - 1) * 1);
    }
    /// <summary>
    /// Selects weapon 1; AddShoot2 and AddShoot3 select 2 and 3 the same way.
    /// </summary>
    public void AddShoot()
    {
        i = 1;
    }
    public void AddShoot2()
    {
        i = 2;
    }
    public void AddShoot3()
    {
        i = 3;
    }

    /// <summary>
    /// Plays the fire pickup particles half a unit below posBoss and hands the object back to the
    /// pool, which deactivates it after 5 seconds.
    /// </summary>
    public void EffectPlayerFire()
    {
        Vector3 pos = posBoss.position;
        pos.y -= 0.5f;
        var fire =  ObjectPool.ins.GetObject(PoolID.eatItemEffectFire);
        fire.transform.position = pos;
        fire.GetComponent<ParticleSystem>().Play();
        fire.SetActive(true);
        ObjectPool.ins.ReturnPool(fire, 5f);
    }

    public void EffectPlayerSnow()
    {
        Vector3 pos = posBoss.position;
        pos.y += 0.2f;
        var snow =  ObjectPool.ins.GetObject(PoolID.eatItemEffectSnow);
        snow.transform.position = pos;
        snow.GetComponent<ParticleSystem>().Play();
        snow.SetActive(true);
        ObjectPool.ins.ReturnPool(snow, 5f);
    }

    /// <summary>
    /// The coin effect spawns at the ship itself and is deactivated after 0.5 seconds.
    /// </summary>
    public void EffectPlayerCoin()
    {
        Vector3 pos = transform.position;
        var coin = ObjectPool.ins.GetObject(PoolID.eatItemEffectCoin);
        coin.transform.position = pos;
        coin.GetComponent<ParticleSystem>().Play();
        coin.SetActive(true);
        ObjectPool.ins.ReturnPool(coin, 0.5f);
    }
    /// <summary>
    /// The health effect sits 2.5 units below posBoss and lasts 1 second.
    /// </summary>
    public void EffectPlayerHp()
    {
        Vector3 pos = posBoss.position;
        pos.y -= 2.5f;
        var hp = ObjectPool.ins.GetObject(PoolID.eatItemEffectHp);
        hp.transform.position = pos;
        hp.GetComponent<ParticleSystem>().Play();
        hp.SetActive(true);
        ObjectPool.ins.ReturnPool(hp, 1f);
    }
    /// <summary>
    /// Contacts are handled by tag; the tests are independent ifs, so each collider is checked
    /// against every case in turn.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "enemyEndLess")
        {
            // Health drops by 0.2 after rounding to two decimals, which removes float drift:
            // 0.6000001 becomes 0.6 and then about 0.4. The Slider clamps the result to its range,
            // and the text shows the value times 100.
            slider.value = (float)System.Math.Round(slider.value, 2) - 0.2f;
            loadDiedText.text = slider.value * 100 + "";
            // Reaching 0 hides the ship and shows the endless-mode death panel.
            if (slider.value == 0)
            {
                gameObject.SetActive(false);
                UIManager.ins.ShowPanelDiedEndLess();
            }
        }
        if (collision.tag == "enemy" || collision.tag == "EnemyItem1" || collision.tag == "EnemyItem2"|| collision.tag == "EnemyItem3" || collision.tag == "EnemyItem4")
        {
            // Touching any enemy tag shows the death panel and clears check, which freezes input
            // and stops the firing chain.
            UIManager.ins.ShowPanelDied();
            check = false;
        }   
        if (collision.tag == "ItemFire")
        {
            collision.gameObject.SetActive(false);
            UIManager.ins.TranformItemFire();
            // PowUpLV is invoked only when it has subscribers; the null test keeps an empty event
            // from throwing.
            if (UIManager.ins.PowUpLV != null)
            {
                UIManager.ins.PowUpLV.Invoke();
            }
            EffectPlayerFire();
        }
        if (collision.tag == "ItemIce")
        {
            // The same null guard applies to the endless spawner's OnBangEndLess event, which is
            // raised before the item is hidden.
            if (SpawnEnemyEndLess.ins.OnBangEndLess != null)
            {
                SpawnEnemyEndLess.ins.OnBangEndLess.Invoke();
            }
            collision.gameObject.SetActive(false);
            UIManager.ins.TranformItemSnow();
            EffectPlayerSnow();
        }   
        if (collision.tag == "ItemHp")
        {
            collision.gameObject.SetActive(false);
            // Heals by 0.2 with the same rounding as damage; the Slider keeps the value within its
            // range.
            slider.value = (float)System.Math.Round(slider.value, 2) + 0.2f;
            loadDiedText.text = slider.value * 100 + "";
            EffectPlayerHp();
        }       
        if (collision.tag == "ItemCoin")
        {
            // CoinUpLV is raised only when it has subscribers; then the coin is hidden and its
            // effect is played.
            if (UIManager.ins.CoinUpLV != null)
            {
                UIManager.ins.CoinUpLV.Invoke();
            }
            collision.gameObject.SetActive(false);
            UIManager.ins.TranformItemCoin();
            EffectPlayerCoin();
        }
    }
}
