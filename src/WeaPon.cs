/*
 * Fires one pooled bullet at pos; speed and damage equal the levels as floats, e.g. SpeedLV 3
 * gives 3.
 */
using UnityEngine;

public class WeaPon : MonoBehaviour
{
    public void Shoot(int SpeedLV , int PowLV , Vector2 pos)
    {
        GameObject bullet = ObjectPool.ins.GetObject(PoolID.spawnBullet);
        bullet.transform.position = pos;
        bullet.SetActive(true);
        bullet.GetComponent<IBullet>().SetUpBullet(1 + (SpeedLV - 1) * 1f, 1 + (PowLV - 1) * 1f);
    }
}
