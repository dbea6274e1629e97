/*
 * Briefly lowers the ground to y -3.56 when an enemy-tagged body hits it, then puts it back at y
 * -3.45 after 0.05 seconds, which makes the ground jolt on each landing.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
    public Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     void OnCollisionEnter2D (Collision2D collision) {
        if (collision.gameObject.tag == "enemy" || collision.gameObject.tag == "EnemyItem1" || collision.gameObject.tag == "EnemyItem2" || collision.gameObject.tag == "EnemyItem3" || collision.gameObject.tag == "EnemyItem4"|| collision.gameObject.tag == "enemyEndLess") 
        {
        pos = transform.position;
        pos.y = -3.56f;
        transform.position = pos;
        // Invoked by name; hits within 0.05 seconds queue several restores, and each one sets y to
        // -3.45 again.
        Invoke("backPosition", 0.05f);
        
        }
    }

    public void backPosition(){
        pos = transform.position;
        pos.y = -3.45f;
        transform.position = pos;
    }
}
