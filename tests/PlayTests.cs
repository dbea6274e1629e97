/*
 * Tests the player and the objects it meets in endless mode: dragging and firing, bullets hitting
 * endless enemies and boss minions, coins reaching the box, and pickup items with timed effects.
 * Objects come from the pool through Spawn and are set up by hand, then one frame of
 * GameScene.Step lets them start before a touch or kill. Checks read positions, active objects, UI
 * icons and stored progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    /// <summary>
    /// Every player test starts in endless mode with a short wait so the player is active.
    /// </summary>
    public PlayerTests() => Run("click EndLess", "wait 0.1");

    [Fact]
    public void PressAndDragMoveThePlayerWithinTheScreen()
    {
        // Pressing at screen x 540 and dragging to 800 moves the player to about 1.354 in world
        // space.
        Run("press 540 300", "drag 800 300");
        Assert.Equal(1.354f, scene.player.transform.position.x, 2);

        // Dragging to the far edge stops the player one unit inside the right edge of the view,
        // and the height stays at -2.5.
        Run("drag 1080 300", "wait 0.1");
        Assert.Equal(BGScale.camSize.x - 1, scene.player.transform.position.x, 3);
        Assert.Equal(-2.5f, scene.player.transform.position.y);
    }

    [Fact]
    public void HoldingFiresOnATimerAndReleaseStops()
    {
        // No bullet in the first 0.2 seconds; after 1.1 seconds of holding four are active, all
        // above -1.5.
        Run("press 540 300", "wait 0.2");
        Assert.Empty(Active("Bullet"));
        Run("wait 0.9");
        Assert.Equal(4, Active("Bullet").Length);
        Assert.All(Active("Bullet"), b => Assert.True(b.transform.position.y > -1.5f));

        // A second after release five bullets are active, one more than while holding.
        Run("release", "wait 1");
        Assert.Equal(5, Active("Bullet").Length);
    }

    /// <summary>
    /// Each row pairs a speed level and bullet kind with the bullets per shot: 9 gives one, 10 two,
    /// 15 three, 30 four.
    /// </summary>
    [Theory]
    [InlineData(9, 1, 1)]
    [InlineData(10, 2, 2)]
    [InlineData(15, 3, 3)]
    [InlineData(30, 1, 4)]
    public void EachShotFiresOneToFourBulletsByTheSpeedLevelOfTheChosenKind(int speedLV, int kind, int count)
    {
        controller.SpeedLV = speedLV;
        controller.i = kind;
        // Polls in 0.02-second steps until the first shot, so the count covers one shot only.
        Run("press 540 300");
        while (Active("Bullet").Length == 0) Run("wait 0.02");

        // Kind 1 bullets carry no number in their names; other kinds end with their number.
        var suffix = kind == 1 ? "" : kind.ToString();
        Assert.Equal(count, Active("Bullet").Length);
        Assert.All(Active("Bullet"), b => Assert.Contains(b.name, new[] { "spawnBullet" + suffix, "spawnBulletNotChange" + suffix }));
    }
}

public class HitTests : Play
{
    public HitTests() => Run("click EndLess");

    /// <summary>
    /// Sets up an endless enemy of the given strength and runs one frame so it is live before being
    /// hit.
    /// </summary>
    static GameObject EndLessEnemy(PoolID id, int strength)
    {
        var enemy = Spawn(id);
        enemy.GetComponent<EnemyEndLess>().SetUp(strength);
        Engine.Frame(GameScene.Step);
        return enemy;
    }

    static GameObject Minion(PoolID id)
    {
        var minion = Spawn(id);
        // Minions get setup argument 0 and one frame before use.
        minion.GetComponent<EnemyItem>().SetUpEnemyItem(0);
        Engine.Frame(GameScene.Step);
        return minion;
    }

    [Fact]
    public void ABulletLowersTheNumberByThePowerLevelAndRaisesScoreAndBest()
    {
        // With the power level raised by 2, one bullet takes 3 from the enemy's number and adds 3
        // to score and best score.
        game.UpgradePowerLV(2);
        var enemy = EndLessEnemy(PoolID.spawnEnemyEndLess1, 10).GetComponent<EnemyEndLess>();
        int before = enemy.score;
        var bullet = Spawn(PoolID.spawnBullet);

        Engine.Touch(bullet, enemy.gameObject);

        Assert.False(bullet.activeSelf);
        Assert.Equal(before - 3, enemy.score);
        Assert.Equal("3", ui.scoreText.text);
        Assert.Equal("3", ui.highScoreText.text);
        Assert.Equal(3, game.GetHighScore());
    }

    [Fact]
    public void AtZeroAnEnemySplitsAndTheSmallestDropsCoins()
    {
        // A strength-1 enemy that reaches zero splits into two children with muc 2, each starting
        // at the parent's scoreSpawn.
        var enemy = EndLessEnemy(PoolID.spawnEnemyEndLess1, 1);
        int half = enemy.GetComponent<EnemyEndLess>().scoreSpawn;
        Kill(enemy);

        var children = Active("enemyEndLess").Select(c => c.GetComponent<EnemyEndLess>()).ToArray();
        Assert.Equal(2, children.Length);
        Assert.All(children, c => Assert.Equal(2, c.muc));
        Assert.All(children, c => Assert.Equal(half, c.score));

        // Killing a strength-1 enemy of the third kind drops between two and four coins.
        Kill(EndLessEnemy(PoolID.spawnEnemyEndLess3, 1));
        Assert.InRange(Active("Coin").Length, 2, 4);
    }

    [Fact]
    public void SpecialMinionsActAtOnce()
    {
        // A boss minion and a coin are placed first so the effects of each special minion show on
        // them.
        var minion = Minion(PoolID.spawnEnemyBoss2).GetComponent<EnemyItem>();
        var coin = Spawn(PoolID.spawnCoin);
        Engine.Frame(GameScene.Step);

        // Killing the fire, ice and coin minions each turns on its icon and acts at once: power
        // level 2 on the minion, a frozen body, coin level 2.
        Kill(Minion(PoolID.spawnEnemyItem1));
        Assert.True(ui.imgItemFire.gameObject.activeInHierarchy);
        Assert.Equal(2, minion.PowLV);

        Kill(Minion(PoolID.spawnEnemyItem3));
        Assert.True(ui.imgItemSnow.gameObject.activeInHierarchy);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, minion.GetComponent<Rigidbody2D>().constraints);

        Kill(Minion(PoolID.spawnEnemyItem4));
        Assert.True(ui.imgItemCoin.gameObject.activeInHierarchy);
        Assert.Equal(2, coin.GetComponent<Coin>().CoinLV);

        var last = Minion(PoolID.spawnEnemyItem2);
        // Died effects are counted before the last kill so only new ones count: the watched minion
        // dies too and two effects are added.
        int effects = ObjectPool.ins.poolers[PoolID.enemyDiedEffect].Count(e => e.activeSelf);
        Kill(last);
        Assert.False(minion.gameObject.activeSelf);
        Assert.Equal(effects + 2, ObjectPool.ins.poolers[PoolID.enemyDiedEffect].Count(e => e.activeSelf));
    }
}

public class CoinTests : Play
{
    [Fact]
    public void ACoinLandsSlidesToTheEdgeAndTheBoxPaysItsCoinLevel()
    {
        // Raising the coin level by 1 and restarting loads it, so the coin is worth 2 when boxed.
        game.UpgradeCoinLV(1);
        Restart();
        Run("click EndLess");
        var coin = Spawn(PoolID.spawnCoin, 0, -1);
        coin.GetComponent<Coin>().SetUpOnSpawnChildCoin(new Vector2(1, 1));

        // After landing on the ground block the coin slides to within 0.1 of one unit inside the
        // right edge.
        Run("wait 0.1", "touch Coin block2", "wait 0.5");
        Assert.InRange(coin.transform.position.x, BGScale.camSize.x - 1.1f, BGScale.camSize.x - 0.9f);

        // Reaching the box returns the coin and adds its value to both gold texts and the stored
        // gold.
        Run("touch Coin BoxCoin");
        Assert.False(coin.activeSelf);
        Assert.Equal("2", ui.coinText.text);
        Assert.Equal("2", ui.txtSSGold.text);
        Assert.Equal(2, game.GetMoneyGold());
    }
}

public class ItemTests : Play
{
    public ItemTests() => Run("click EndLess", "wait 0.1");

    static GameObject Enemy()
    {
        var enemy = Spawn(PoolID.spawnEnemyEndLess1);
        enemy.GetComponent<EnemyEndLess>().SetUp(10);
        Engine.Frame(GameScene.Step);
        return enemy;
    }

    /// <summary>
    /// Picking up an item is the player touching a freshly spawned one.
    /// </summary>
    void Take(PoolID item) => Engine.Touch(scene.player, Spawn(item));

    [Fact]
    public void FireRaisesThePowerUntilItsCooldownRunsOut()
    {
        var enemy = Enemy().GetComponent<EnemyEndLess>();
        // The fire item is taken at once and raises the power of live enemies to 2.
        Take(PoolID.spawnItemFire);
        Assert.Empty(Active("ItemFire"));
        Assert.True(ui.imgItemFire.gameObject.activeInHierarchy);
        Assert.Equal(2, enemy.PowLV);

        // Its icon drains over about five seconds, half full at 3; then the icon hides, refills
        // and the power drops back to 1.
        Run("wait 3");
        Assert.Equal(0.5f, ui.imgItemFire.fillAmount, 1);
        Run("wait 2.1");
        Assert.False(ui.imgItemFire.gameObject.activeInHierarchy);
        Assert.Equal(1f, ui.imgItemFire.fillAmount);
        Assert.Equal(1, enemy.PowLV);
    }

    [Fact]
    public void IceFreezesEnemiesUntilItsCooldownRunsOut()
    {
        var body = Enemy().GetComponent<Rigidbody2D>();
        // Ice freezes the enemy's body completely for about five seconds, then frees it.
        Take(PoolID.spawnItemIce);
        Assert.True(ui.imgItemSnow.gameObject.activeInHierarchy);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, body.constraints);

        Run("wait 5.1");
        Assert.False(ui.imgItemSnow.gameObject.activeInHierarchy);
        Assert.Equal(RigidbodyConstraints2D.None, body.constraints);
    }

    [Fact]
    public void HpGivesBackAFifthOfTheHealth()
    {
        // Two enemy touches lower the health before the pickup; the bar ends at 0.8, shown as 80.
        Run("wait 1", "touch Player enemyEndLess", "touch Player enemyEndLess");
        Take(PoolID.spawnItemHp);
        Assert.Equal(0.8f, ui.slider.value, 4);
        Assert.Equal("80", ui.loadWinText.text);
    }

    [Fact]
    public void CoinRaisesTheCoinLevelUntilItsCooldownRunsOut()
    {
        var coin = Spawn(PoolID.spawnCoin).GetComponent<Coin>();
        Engine.Frame(GameScene.Step);
        // The coin item raises a live coin's level to 2 for about five seconds, then back to 1.
        Take(PoolID.spawnItemCoin);
        Assert.True(ui.imgItemCoin.gameObject.activeInHierarchy);
        Assert.Equal(2, coin.CoinLV);

        Run("wait 5.1");
        Assert.False(ui.imgItemCoin.gameObject.activeInHierarchy);
        Assert.Equal(1, coin.CoinLV);
    }
}
