using UnityEngine;
using Xunit;

public class LevelDeathTests : Play
{
    public LevelDeathTests() => Run("click LevelMode", "wait 1.1", "touch Player enemy");

    [Fact]
    public void DyingShowsACountdownThenScoreAndBestAndContinueRestartsTheLevel()
    {
        Assert.True(ui.imgPlayerDied.gameObject.activeInHierarchy);
        Assert.False(scene.player.GetComponent<PolygonCollider2D>().enabled);
        Run("wait 1.05");
        Assert.Equal("5", ui.txtPlayerDied.text);

        Run("click ShowPanelOver");
        Assert.True(ui.imgPlayerOver.gameObject.activeInHierarchy);
        Assert.False(ui.imgPlayerDied.gameObject.activeInHierarchy);
        Assert.Equal("0", ui.txtChgScoreOver.text);
        Assert.Equal("0", ui.txtChgBestOver.text);

        Run("click OverCoutinue");
        Assert.False(ui.imgPlayerOver.gameObject.activeInHierarchy);
        Assert.True(PlayerController.check);
        Assert.True(scene.player.GetComponent<PolygonCollider2D>().enabled);
        Assert.Empty(Active("enemy"));
        Run("wait 2.1");
        Assert.Single(Active("enemy"));
    }

    [Fact]
    public void WithNoVideoTheDiedPanelSaysSo()
    {
        Assert.True(ui.btnVideoLevelMode.gameObject.activeInHierarchy);
        Run("click ButtonVideoLevelMode");

        Assert.True(ui.txtNoVideoLevelMode.gameObject.activeInHierarchy);
        Assert.False(ui.btnVideoLevelMode.gameObject.activeInHierarchy);
    }

    [Fact]
    public void AWatchedVideoRevivesThePlayerBehindArmor()
    {
        Application.platform = RuntimePlatform.Android;
        Advertisements.Instance.adLoaded = true;

        Assert.True(ui.btnVideoLevelMode.gameObject.activeInHierarchy);
        Run("click ButtonVideoLevelMode");

        Assert.False(ui.imgPlayerDied.gameObject.activeInHierarchy);
        Assert.True(PlayerController.check);
        Assert.True(ui.armor.activeInHierarchy);
        Run("wait 4.1");
        Assert.False(ui.armor.activeInHierarchy);
        Assert.True(scene.player.GetComponent<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void CloseGoesBackToTheMenuAndTheNextStartContinuesTheLevel()
    {
        Run("click ShowPanelOver", "click CloseOver");
        Assert.True(ui.panelMain.activeInHierarchy);
        Assert.False(scene.player.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Run("click LevelMode", "wait 2.1");
        Assert.Single(Active("enemy"));
    }
}

public class EndLessDeathTests : Play
{
    public EndLessDeathTests() => Run("click EndLess", "wait 1.1");

    void Die()
    {
        for (int i = 0; i < 5; i++) Run("touch Player enemyEndLess");
    }

    [Fact]
    public void EachTouchTakesAFifthOfTheHealthAndTheLastEndsTheRun()
    {
        for (int i = 0; i < 4; i++) Run("touch Player enemyEndLess");
        Assert.Equal("20", ui.loadWinText.text);
        Assert.True(scene.player.activeSelf);

        Run("touch Player enemyEndLess");
        Assert.False(scene.player.activeSelf);
        Assert.Equal(0f, ui.slider.value);
        Assert.True(ui.imgPlayerDiedEndLess.gameObject.activeInHierarchy);
        Run("wait 1.05");
        Assert.Equal("5", ui.txtPlayerDiedEndLess.text);
    }

    [Fact]
    public void ContinueStartsAFreshRun()
    {
        Die();
        Run("click ShowPanelOverEndLess");
        Assert.True(ui.imgPlayerOverEndLess.gameObject.activeInHierarchy);
        Assert.Equal("0", ui.txtChgBestOverEndLess.text);

        Run("click OverCoutinueEndLess");
        Assert.True(scene.player.activeSelf);
        Assert.Equal(1f, ui.slider.value);
        Assert.Empty(Active("enemyEndLess"));
        Run("wait 2.1");
        Assert.Single(Active("enemyEndLess"));
    }

    [Fact]
    public void OnAndroidAWatchedVideoRevivesAndAnInterstitialLeadsToTheOverPanel()
    {
        Die();
        Application.platform = RuntimePlatform.Android;
        Advertisements.Instance.adLoaded = true;

        Assert.True(ui.btnVideoEndLess.gameObject.activeInHierarchy);
        Run("click ButtonVideoEndLess");

        Assert.False(ui.imgPlayerDiedEndLess.gameObject.activeInHierarchy);
        Assert.False(ui.imgPlayerOverEndLess.gameObject.activeInHierarchy);
        Assert.True(scene.player.activeSelf);
        Assert.Equal(1f, ui.slider.value);
        Assert.True(ui.armor.activeInHierarchy);
        Assert.False(scene.player.GetComponent<PolygonCollider2D>().enabled);
        Run("wait 5.1");
        Assert.True(scene.player.GetComponent<PolygonCollider2D>().enabled);

        Die();
        Run("click ShowPanelOverEndLess");
        Assert.True(ui.imgPlayerOverEndLess.gameObject.activeInHierarchy);
    }

    [Fact]
    public void WithNoVideoOrCloseTheRunEndsInTheMenu()
    {
        Die();
        Assert.True(ui.btnVideoEndLess.gameObject.activeInHierarchy);
        Run("click ButtonVideoEndLess");
        Assert.True(ui.txtNoVideoEndLess.gameObject.activeInHierarchy);

        Run("click ShowPanelOverEndLess", "click CloseOverEndLess");
        Assert.True(ui.panelMain.activeInHierarchy);
        Assert.Empty(Active("enemyEndLess"));
        Assert.Equal(0, Time.timeScale);
        Run("click EndLess", "wait 2.1");
        Assert.Single(Active("enemyEndLess"));
    }
}
