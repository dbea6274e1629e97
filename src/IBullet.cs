/*
 * A bullet that the player's weapons take from ObjectPool and set going.
 */
public interface IBullet
{
    void SetUpBullet(float speed, float damage);
}
