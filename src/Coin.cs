/*
 * Drives one coin from burst to payout. It is tinted from a gradient and pushed out with gravity
 * off, then falls once gravity returns after half a second. Hitting block2 stops it and slides it
 * toward the camera's right edge. Entering the BoxCoin trigger hides it and credits its level to
 * score and gold, and that level follows UIManager's level events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    private Rigidbody2D _myBody;
    public float speed;
    public SpriteRenderer sprite;
    public Gradient gra;
    public int moneyGold;
    public int CoinLV;

    private void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        _myBody = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        moneyGold = GameManager.ins.GetMoneyGold();
        CoinLV = GameManager.ins.GetCoinLV();
        UIManager.ins.CoinUpLV += CoinUp;
        UIManager.ins.CoinDownLV += CoinDown;
        // Any OnCoin signal from SpawnEnemy hides this coin without crediting it.
        SpawnEnemy.ins.OnCoin += () => gameObject.SetActive(false);
    }

    void Update()
    {
        
    }

    void CoinUp()
    {
        CoinLV = CoinLV + 1;
    }

    void CoinDown()
    {
        // Level-down resets to GameManager's stored level rather than subtracting one.
        CoinLV = GameManager.ins.GetCoinLV();
    }

    public void SetUpOnSpawnChildCoin(Vector2 direction)
    {
        sprite.color = gra.Evaluate(UnityEngine.Random.Range(0f, 1f));
        OnSpawnChildCoin(direction);
    }

    public void OnSpawnChildCoin(Vector2 diretion)
    {
        gameObject.layer =LayerMask.NameToLayer("Coin");
        _myBody.gravityScale = 0;
        _myBody.AddForce(diretion * speed);
        Invoke("FallingOnChildCoin", .5f);
    }
    void FallingOnChildCoin()
    {
        _myBody.gravityScale = 1;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if( collision.gameObject.tag== "BoxCoin")
        {
            // SetCoin still runs after deactivation, paying CoinLV into both score and gold.
            gameObject.SetActive(false);
            SetCoin(CoinLV);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "block2")
        {
            gameObject.layer = LayerMask.NameToLayer("CoinFall");
            _myBody.velocity = Vector3.zero;
            _myBody.gravityScale = 0;
            StartCoroutine(Move());

        }
    }
    IEnumerator Move()
    {
        Vector3 pos = new Vector3(BGScale.camSize.x - 1, transform.position.y + 0.5f, 0);
        var dir = pos - transform.position;
        var i = 0f;
        // i grows by three times the frame time, so the loop lasts about a third of a second and
        // the summed steps cover roughly all of dir.
        while (i < 1)
        {
            i +=  Time.deltaTime * 3;
            transform.position += dir * Time.deltaTime * 3;
            yield return null;
        }
        _myBody.AddForce(1000 * Vector3.up);
    }
    public void SetCoin(int damage)
    {
        UIManager.ins.SetScoreCoin(damage);
        GameManager.ins.UpMoneyGold(damage);
    }
}
