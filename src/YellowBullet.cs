/*
 * Moves the bullet upward by speed units per second each frame, with speed set by SetUpBullet. It
 * is hidden on touching a "DestroyBullet" trigger, or when either spawner raises its bullet-clear
 * event.
 */
using UnityEngine;

public class YellowBullet : MonoBehaviour,IBullet
{
    public float speed;
    public void SetUpBullet(float speed, float damage)
    {
        this.speed = speed;
    }
    void Start(){
        SpawnEnemy.ins.OnBullet += () => {
            this.gameObject.SetActive(false);
        };
        SpawnEnemyEndLess.ins.OnBulletEndLess += () => {
            this.gameObject.SetActive(false);
        };
    }
    void Update()
    {
        Vector3 pos = transform.position;
        pos.y += speed * Time.deltaTime;
        transform.position = pos;
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "DestroyBullet") {
            this.gameObject.SetActive(false);
        }
    }
}
