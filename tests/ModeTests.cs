/*
 * Drives the endless and level modes through menu clicks, waits and kills, and checks spawning,
 * the progress bar, level-ups and the switch into a boss fight. Each test first changes stored
 * progress where it needs a short bar or a set level, then starts a mode and reads the UI texts
 * and slider. UpValueSetUpValueWin subtracts its argument from the stored win step, so a negative
 * argument enlarges the share of the bar that one kill fills.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : Play
{
    [Fact]
    public void EndlessSpawnsEnemiesWithRisingStrengthAndTheBarAsHealth()
    {
        Run("click EndLess");
        // Endless mode runs the clock and shows the player's health on the bar, full at 100.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("100", ui.loadWinText.text);
        Assert.Equal(1f, ui.slider.value);
        Assert.True(ui.imgHeal.gameObject.activeInHierarchy);

        // The first enemy appears just over a second in; 12 seconds later five are up and the
        // strength counter has reached 4.
        Run("wait 1.1");
        Assert.Single(Active("enemyEndLess"));
        Run("wait 12");
        Assert.Equal(5, Active("enemyEndLess").Length);
        Assert.Equal(4, SpawnEnemyEndLess.ins.setUpScoreEnemyEndLess);
    }

    [Fact]
    public void EndlessSpawnsOnlyWhileTheTotalIsUnderTheLimit()
    {
        // A limit of 1 holds the spawner to a single enemy however long the mode runs.
        SpawnEnemyEndLess.ins.scoreLimitEnemyEndLess = 1;
        Run("click EndLess", "wait 10");
        var enemy = Assert.Single(Active("enemyEndLess"));

        Kill(enemy);
        // Counted after the kill because a destroyed endless enemy can split, so the next check
        // measures only the one new spawn.
        int left = Active("enemyEndLess").Length;
        Run("wait 3");
        Assert.Equal(left + 1, Active("enemyEndLess").Length);
    }

    [Fact]
    public void LevelModeSpawnsALevelEnemy()
    {
        Run("click LevelMode", "wait 1.1");

        var enemy = Assert.Single(Active("enemy"));
        Assert.NotNull(enemy.GetComponent<Enemy>());
        // Level mode starts the bar empty at 0.00% and shows the head icon rather than the health
        // icon.
        Assert.Equal("0.00%", ui.loadWinText.text);
        Assert.Equal(0f, ui.slider.value);
        Assert.True(ui.imgHead.gameObject.activeInHierarchy);
    }

    [Fact]
    public void DestroyedEnemiesFillTheBarByTheStoredStep()
    {
        // The win step goes from 10 to 25, so one kill fills a quarter of the bar.
        game.UpValueSetUpValueWin(-15);
        Run("click LevelMode", "wait 1.1");
        var enemy = Active("enemy")[0];
        int score = enemy.GetComponent<Enemy>().score;

        Kill(enemy);

        // The kill adds the enemy's own score to the running score.
        Assert.Equal(score, ui.score);
        Assert.Equal("25%", ui.loadWinText.text);
        Assert.Equal(0.25f, ui.slider.value, 4);
    }

    [Fact]
    public void AFullBarRaisesTheLevelAndStartsTheNext()
    {
        // Step 10 becomes 100, so one kill fills the whole bar; shifting the boss check by -1
        // turns this win into a plain level-up instead of the boss fight the next test sees.
        game.UpValueSetUpValueWin(-90);
        game.UpValueCheckBoss(-1);
        Run("click LevelMode", "wait 1.1");

        Kill(Active("enemy")[0]);

        // Winning level 1 moves the labels to 2 and 3, stores level 2, raises the stored enemy
        // score to 2, then empties the bar and clears the field.
        Assert.Equal("2", ui.levelHeadText.text);
        Assert.Equal("3", ui.levelEndText.text);
        Assert.Equal(2, game.GetTextScoreUpLevel());
        Assert.Equal(2, game.GetValueScoreEnemy());
        Assert.True(ui.txtLevelUp.gameObject.activeInHierarchy);
        Assert.Equal("0.00%", ui.loadWinText.text);
        Assert.Equal(0f, ui.slider.value);
        Assert.Empty(Active("enemy"));
        // About two seconds later the next enemy arrives and the level-up text hides.
        Run("wait 2.1");
        Assert.Single(Active("enemy"));
        Assert.False(ui.txtLevelUp.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AWonLevelBeforeABossLevelStartsTheBossFight()
    {
        // The same full-bar setup without the boss shift, so winning level 1 leads into the boss
        // fight.
        game.UpValueSetUpValueWin(-90);
        Run("click LevelMode", "wait 1.1");

        Kill(Active("enemy")[0]);

        Assert.True(ui.panelDanger.activeInHierarchy);
        Assert.True(ui.imgBoss.gameObject.activeInHierarchy);
        // The boss health text shows the stored 30 before the boss itself arrives about three
        // seconds later.
        Assert.Equal("30", ui.loadWinTextBoss.text);
        Run("wait 3.1");
        Assert.Single(Active("Boss"));
        // No ordinary level enemy remains while the boss fight runs.
        Assert.DoesNotContain(Active("enemy"), e => e.GetComponent<Enemy>() != null);
    }
}

public class BossTests : Play
{
    /// <summary>
    /// Stores level 2, restarts so the menu reads it, and waits past the boss's arrival, so each
    /// test begins inside a running boss fight.
    /// </summary>
    public BossTests()
    {
        game.UpTextScoreUpLevel(1);
        Restart();
        Run("click LevelMode", "wait 3.1");
    }

    /// <summary>
    /// Boss minions can carry any of these five tags, so all five are gathered.
    /// </summary>
    static GameObject[] Minions() =>
        new[] { "enemy", "EnemyItem1", "EnemyItem2", "EnemyItem3", "EnemyItem4" }.SelectMany(Active).ToArray();

    [Fact]
    public void ABossLevelStartsTheBossWithItsStoredHealthAndMinions()
    {
        Assert.Single(Active("Boss"));
        Assert.Equal(30, EnemyBoss.ins.health);
        Assert.Equal("30", ui.loadWinTextBoss.text);
        Assert.True(ui.imgBoss.gameObject.activeInHierarchy);
        Assert.False(ui.loadWinText.gameObject.activeInHierarchy);
        Assert.Equal(1f, ui.slider.value);
        // One minion arrives with the boss and one more within four seconds.
        Assert.Single(Minions());
        Run("wait 4");
        Assert.Equal(2, Minions().Length);
    }

    [Fact]
    public void AHitLowersTheBossHealthTextAndBar()
    {
        // Each bullet takes one point from the boss's 30: two hits leave 28, the bar at 28/30 and
        // the score at 2.
        Hit(Active("Boss")[0]);
        Hit(Active("Boss")[0]);

        Assert.Equal("28", ui.loadWinTextBoss.text);
        Assert.Equal(28f / 30, ui.slider.value, 4);
        Assert.Equal(2, ui.score);
    }

    [Fact]
    public void KillingTheBossRaisesTheLevelStoresTheNextBossAndResumesLevels()
    {
        // Winning clears boss and minions, moves to level 3, raises value A from 2 to 3 and the
        // next boss's health from 30 to 40, and resets the bar for ordinary levels.
        Kill(Active("Boss")[0]);

        Assert.Empty(Active("Boss"));
        Assert.Empty(Minions());
        Assert.Equal("3", ui.levelHeadText.text);
        Assert.Equal(3, game.GetTextScoreUpLevel());
        Assert.Equal(3, game.GetValueA());
        Assert.Equal(40, game.GetValueHealBoss());
        Assert.Equal("0.00%", ui.loadWinText.text);
        Assert.False(ui.imgBoss.gameObject.activeInHierarchy);
        Assert.Equal(0f, ui.slider.value);
        // After the pause ordinary enemies spawn again and no boss returns.
        Run("wait 4.5");
        Assert.Contains(Active("enemy"), e => e.GetComponent<Enemy>() != null);
        Assert.Empty(Active("Boss"));
    }

    [Fact]
    public void ContinuingAfterDyingInTheBossFightBringsTheBossBackWithFullHealth()
    {
        Hit(Active("Boss")[0]);
        // Touching a minion kills the player, which brings up the died image.
        Engine.Touch(scene.player, Minions()[0]);
        Assert.True(ui.imgPlayerDied.gameObject.activeInHierarchy);

        // Continuing first removes the boss, then brings it back about two seconds later at the
        // full 30, the earlier hit undone.
        Run("click ShowPanelOver", "click OverCoutinue");

        Assert.Empty(Active("Boss"));
        Run("wait 2.1");
        Assert.Single(Active("Boss"));
        Assert.Equal(30, EnemyBoss.ins.health);
        Assert.Equal("30", ui.loadWinTextBoss.text);
        Assert.Equal(1f, ui.slider.value);
    }
}
