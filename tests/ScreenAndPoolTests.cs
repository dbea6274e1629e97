/*
 * Checks the view size the background publishes, the ground's dip on impact, the pool's reuse of
 * idle objects and the return of bullets to it.
 */
using UnityEngine;
using Xunit;

public class ScreenAndPoolTests : Play
{
    [Fact]
    public void TheBackgroundCoversTheViewAndTheViewSizeIsPublished()
    {
        // BGScale.camSize holds half the view, 2.8125 by 5, while Rotation.Camsize and the
        // background bounds hold the full 5.625 by 10.
        Assert.Equal(new Vector2(2.8125f, 5).ToString(), BGScale.camSize.ToString());
        Assert.Equal(new Vector2(5.625f, 10).ToString(), Rotation.Camsize.ToString());
        Assert.Equal(new Vector2(5.625f, 10).ToString(), ((Vector2)ui.BG.GetComponent<SpriteRenderer>().bounds.size).ToString());
    }

    [Fact]
    public void TheGroundDipsWhenAnEnemyHitsIt()
    {
        Run("click EndLess", "wait 1.1", "touch enemyEndLess block2");
        // The hit drops the ground to -3.56; a tenth of a second later it is back at -3.45.
        Assert.Equal(-3.56f, ui.Ground.transform.position.y);
        Run("wait 0.1");
        Assert.Equal(-3.45f, ui.Ground.transform.position.y);
    }

    [Fact]
    public void ThePoolReusesIdleObjectsMakesNewOnesWhenAllAreBusyAndTakesThemBack()
    {
        var first = ObjectPool.ins.GetObject(PoolID.groundEffect);
        // An inactive object is handed out again; only once it is active does the pool make a new
        // one.
        Assert.Same(first, ObjectPool.ins.GetObject(PoolID.groundEffect));
        first.SetActive(true);
        var second = ObjectPool.ins.GetObject(PoolID.groundEffect);
        Assert.NotSame(first, second);

        ObjectPool.ins.ReturnPool(first, 0.5f);
        // The menu pauses time, so the delayed return needs the clock running.
        Time.timeScale = 1;
        Run("wait 0.4");
        Assert.True(first.activeSelf);
        Run("wait 0.2");
        Assert.False(first.activeSelf);
    }

    [Fact]
    public void ABulletThatReachesTheTopEdgeGoesBackToThePool()
    {
        var bullet = Spawn(PoolID.spawnBullet);

        Run("touch Bullet DestroyBullet");

        Assert.False(bullet.activeSelf);
        // The returned bullet is the one the pool hands out next.
        Assert.Same(bullet, ObjectPool.ins.GetObject(PoolID.spawnBullet));
    }

    [Fact]
    public void AWeaponShootsABulletFromThePool()
    {
        var weapon = scene.player.AddComponent<WeaPon>();

        // Speed 3 at position (1, 2).
        weapon.Shoot(3, 1, new Vector2(1, 2));

        var bullet = Assert.Single(Active("Bullet"));
        Assert.Equal(new Vector3(1, 2, 0).ToString(), bullet.transform.position.ToString());
        Assert.Equal(3f, bullet.GetComponent<YellowBullet>().speed);
    }
}
