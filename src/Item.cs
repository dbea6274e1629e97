/*
 * Throws a pooled pickup with a single push while gravity is off, turns full gravity on after 0.5
 * seconds and stops it dead and upright on block2. Every item hides when SpawnEnemyEndLess raises
 * OnItem.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    private Rigidbody2D _myBody;
    public float speed;
    private void Awake()
    {
        _myBody = GetComponent <Rigidbody2D>();
    }
    void Start()
    {
        

        
        // Subscribed once in Start and kept while pooled, so hiding on OnItem also hits items that
        // are already inactive.
        SpawnEnemyEndLess.ins.OnItem += delegate
        {
            gameObject.SetActive(false);
        };
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     public void SetUpOnSpawnItem( Vector2 direction)
    {
        OnSpawnItem(direction);
    }

    public void OnSpawnItem(Vector2 diretion)
    {
        
        gameObject.layer = LayerMask.NameToLayer("Item");
        _myBody.gravityScale = 0;
        _myBody.AddForce(diretion * speed);
        Invoke("FallingOnChildItem",0.5f);
    }
    void FallingOnChildItem(){

        _myBody.gravityScale = 1;
    }

    

    void OnCollisionEnter2D (Collision2D collision) {
        if (collision.gameObject.tag == "block2") 
        {
        _myBody.velocity = Vector3.zero;
        _myBody.rotation = 0;
        }
        
    }
}
