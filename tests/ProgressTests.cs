/*
 * Checks the progress GameManager stores in each test's own prefs file: first-launch defaults,
 * values surviving a restart, clamping and adding rules, and how the menu shows saved values.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : Play
{
    [Fact]
    public void FirstLaunchStoresDefaultsAndALaterLaunchKeepsChanges()
    {
        // Defaults: player price 8000, win step 10, boss health 30, level 1.
        Assert.Equal(8000, game.GetBuyPlayer());
        Assert.Equal(10f, game.GetValueSetUpValueWin());
        Assert.Equal(30, game.GetValueHealBoss());
        Assert.Equal(1, game.GetTextScoreUpLevel());
        game.UpMoneyGold(500);
        game.UpValueA(1);
        game.UpgradeSpeedBaseLV(0.73f);

        Restart();

        Assert.Equal(500, game.GetMoneyGold());
        // UpValueA adds, so 3 means the stored value started at 2; speed base likewise goes from 1
        // to 1.73.
        Assert.Equal(3, game.GetValueA());
        Assert.Equal(1.73f, game.GetSpeedBaseLV());
        Assert.Equal(8000, game.GetBuyPlayer());
    }

    [Fact]
    public void PricesStopAtZeroWinStepSubtractsHighScoreAdds()
    {
        // Two drops of 8000 leave the price at 0, not -8000; the win step 10 minus 0.5 gives 9.5;
        // best scores add up to 170.
        game.UpBuyPlayer(-8000);
        game.UpBuyPlayer(-8000);
        game.UpBuyPlayer1(-15000);
        game.UpBuyPlayer1(-15000);
        game.UpValueSetUpValueWin(0.5f);
        game.UpHighScore(120);
        game.UpHighScore(50);

        Assert.Equal(0, game.GetBuyPlayer());
        Assert.Equal(0, game.GetBuyPlayer1());
        Assert.Equal(9.5f, game.GetValueSetUpValueWin());
        Assert.Equal(170, game.GetHighScore());
    }

    [Fact]
    public void MenuShowsSavedProgressWithTimePaused()
    {
        game.UpMoneyGold(1500);
        game.UpHighScore(42);
        game.UpTextScoreUpLevel(2);
        game.UpTextSpeedLV(1900);
        Restart();

        // The menu opens paused, with large numbers shortened, as 1500 to 1.5K.
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.panelMain.activeSelf);
        Assert.False(scene.player.activeSelf);
        Assert.Equal("1.5K", ui.txtSSGold.text);
        Assert.Equal("42", ui.highScoreText.text);
        Assert.Equal("3", ui.levelHeadText.text);
        Assert.Equal("4", ui.levelEndText.text);
        Assert.Equal("2K", ui.txtChgSpeed.text);
        Assert.Equal("100", ui.txtChgPower.text);
        Assert.Equal("8K", ui.txtBuyPlayer.text);
        Assert.Equal("15K", ui.txtBuyPlayer1.text);
        Assert.Equal("1", ui.txtUpSpeed.text);
    }
}
