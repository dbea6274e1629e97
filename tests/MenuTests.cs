using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void TheShopOpensClosesAndSwitchesTabs()
    {
        Run("click ButtonShop");
        Assert.True(ui.panelShop.activeInHierarchy);
        Assert.True(ui.panelBlackMain.activeInHierarchy);

        Run("click ButtonPlayer");
        Assert.True(ui.btnPlayer.gameObject.activeSelf);
        Assert.False(ui.btnUpLv.gameObject.activeSelf);
        Run("click ButtonMarket");
        Assert.True(ui.btnMarket.gameObject.activeSelf);
        Assert.False(ui.btnPlayer.gameObject.activeSelf);
        Run("click ButtonUp");
        Assert.True(ui.btnUpLv.gameObject.activeSelf);
        Assert.False(ui.btnMarket.gameObject.activeSelf);
        Assert.True(ui.btnMarketNext.gameObject.activeSelf);

        Run("click Close");
        Assert.False(ui.panelShop.activeInHierarchy);
        Assert.False(ui.panelBlackMain.activeInHierarchy);
    }

    [Fact]
    public void UpgradesCostGoldAndRaiseTheirPrices()
    {
        game.UpMoneyGold(1000);
        Restart();

        Run("click AddSpeed", "click AddPower", "click AddCoin");

        Assert.Equal(2, game.GetSpeedLV());
        Assert.Equal(2, game.GetPowerLV());
        Assert.Equal(2, game.GetCoinLV());
        Assert.Equal(1.73f, game.GetSpeedBaseLV(), 4);
        Assert.Equal("2", ui.txtUpSpeed.text);
        Assert.Equal(700, game.GetMoneyGold());
        Assert.Equal("700", ui.txtSSGold.text);
        Assert.InRange(game.GetTextSpeedLV(), 170, 499);
        Assert.Equal(game.GetTextPowerLV() + "", ui.txtChgPower.text);
    }

    [Fact]
    public void TooLittleGoldBuysNothing()
    {
        game.UpMoneyGold(99);
        Restart();

        Run("click AddSpeed", "click AddPower", "click AddCoin", "click BuyPlayer", "click BuyPlayer1");

        Assert.Equal(99, game.GetMoneyGold());
        Assert.Equal(1, game.GetSpeedLV());
        Assert.Equal(1, game.GetPowerLV());
        Assert.Equal(1, game.GetCoinLV());
        Assert.Equal(8000, game.GetBuyPlayer());
        Assert.Equal(1, game.GetChangePlayer());
        Assert.Equal(1, controller.i);
    }
}

public class PlayerChoiceTests : Play
{
    [Fact]
    public void BuyingAndChoosingPlayersChangesSkinBulletsBackgroundAndGround()
    {
        game.UpMoneyGold(30000);
        Restart();
        var skin = scene.player.GetComponent<SpriteRenderer>();
        var background = ui.BG.GetComponent<SpriteRenderer>();

        Run("click BuyPlayer");
        Assert.Same(ui.player1, skin.sprite);
        Assert.Same(ui.spriteBGPlayer1, background.sprite);
        Assert.Same(ui.spriteGroundPlayer1, ui.Ground.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(2, controller.i);
        Assert.Equal(22000, game.GetMoneyGold());
        Assert.Equal(0, game.GetBuyPlayer());
        Assert.Equal("0", ui.txtBuyPlayer.text);

        Run("click BuyPlayer1");
        Assert.Same(ui.player2, skin.sprite);
        Assert.Equal(3, controller.i);
        Assert.Equal(7000, game.GetMoneyGold());
        Assert.Equal(1, game.GetChangePlayer());

        Run("click PlayerFree");
        Assert.Same(ui.playerFree, skin.sprite);
        Assert.Same(ui.spriteBGPlayerFree, background.sprite);
        Assert.Equal(1, controller.i);
        Assert.Equal(1, game.GetChangePlayer1());
        Assert.Equal(2, game.GetChangePlayerFree());
    }

    [Fact]
    public void TheChosenPlayerIsAppliedAtTheNextStart()
    {
        game.UpMoneyGold(20000);
        Restart();
        Run("click BuyPlayer1");

        Restart();

        Assert.Same(ui.player2, scene.player.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(ui.spriteGroundPlayer2, ui.Ground.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(3, controller.i);
        Assert.Equal(0.3f, PlayerBound.chgBound);
        Assert.Equal("0", ui.txtBuyPlayer1.text);
        Assert.Equal("5K", ui.txtSSGold.text);
    }
}

public class SettingsTests : Play
{
    [Fact]
    public void SoundTogglesTheMenuMusicAndMusicTogglesPlayerAndEnemySounds()
    {
        var menuMusic = ui.GetComponent<AudioSource>();
        Assert.True(menuMusic.isPlaying);
        Run("click ButtonSetting");
        Assert.True(ui.imgSetting.gameObject.activeInHierarchy);

        Run("click ButtonSound");
        Assert.False(menuMusic.isPlaying);
        Run("click ButtonMusic");
        Assert.False(scene.player.GetComponent<AudioSource>().enabled);
        Assert.False(ui.soundEnemy.GetComponent<AudioSource>().enabled);

        Run("click ButtonSound", "click ButtonMusic");
        Assert.True(menuMusic.isPlaying);
        Assert.True(scene.player.GetComponent<AudioSource>().enabled);

        Run("click ButtonCloseSetting");
        Assert.False(ui.imgSetting.gameObject.activeInHierarchy);
        Assert.False(ui.panelBlackMain.activeInHierarchy);
    }
}

public class PauseTests : Play
{
    [Fact]
    public void PauseStopsTimeAndShowsScoreAndBest()
    {
        Run("click EndLess", "wait 0.5", "click PauseGame");
        Assert.True(ui.imgPause.gameObject.activeInHierarchy);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0", ui.txtPauseChgScore.text);
        Assert.Equal("0", ui.txtPauseChgBest.text);

        Run("wait 3");
        Assert.Empty(Active("enemyEndLess"));
        Run("click PauseContinue", "wait 0.6");
        Assert.False(ui.imgPause.gameObject.activeInHierarchy);
        Assert.Single(Active("enemyEndLess"));
    }

    [Theory]
    [InlineData("EndLess", "enemyEndLess")]
    [InlineData("LevelMode", "enemy")]
    public void BackHomeEndsTheMode(string mode, string enemies)
    {
        Run("click " + mode, "wait 1.1", "click PauseGame", "click BackHome");

        Assert.True(ui.panelMain.activeInHierarchy);
        Assert.False(ui.panel.activeInHierarchy);
        Assert.False(scene.player.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Empty(Active(enemies));
        Assert.False(ui.onEnemyEndLess.enabled || ui.onEnemyAndBoss.enabled);
    }
}

public class LinkTests : Play
{
    [Theory]
    [InlineData("LinkGame")]
    [InlineData("LinkGame1")]
    public void RateOpensTheStorePageOfTheGame(string button)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Run("click " + button); }
        finally { Console.SetOut(console); }

        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=" + Application.identifier, output.ToString().Trim());
    }
}
