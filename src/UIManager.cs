/*
 * Drives the in-game HUD, main menu, shop and game-over screens, and links them to GameManager's
 * saved values and the enemy spawners. Start copies saved levels, prices, gold and skin flags from
 * GameManager into local fields and labels, and leaves Time.timeScale at 0 so play only begins
 * when LevelMode or EndLess sets it to 1. During play, other scripts call the score, progress and
 * item methods, and Update drains the three item icons and raises Action callbacks when each runs
 * out. A death opens a countdown panel that leads either to a rewarded revival or to a game-over
 * panel; CloseOver or CloseOverEndLess then clear the run, raise a counter and pause again at the
 * menu. Shop purchases change gold both locally and through GameManager, so the two copies have to
 * be kept in step.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Single instance, assigned in Awake, so other scripts can reach it from their Start or later;
    /// a second UIManager would replace it.
    /// </summary>
    public static UIManager ins;
    /// <summary>
    /// Colour source for the flashing danger image; ImgageDanger2 samples it at a random point
    /// between 0 and 1.
    /// </summary>
    public Gradient gra;
    /// <summary>
    /// Points for the current run; SetScore raises it, and the game-over and back-home paths set it
    /// back to 0.
    /// </summary>
    public int score;
    /// <summary>
    /// scoreCoin counts gold picked up this run and is zeroed on leaving to the menu. scoreCoinGold
    /// starts from GameManager's saved gold and is set equal to moneyGold after each purchase.
    /// </summary>
    public int scoreCoin;
    public int highScore;
    public int scoreCoinGold;
    /// <summary>
    /// Level progress in percent, built up by SetScoreLoadWin; the value itself is not clamped,
    /// only its label stops at 100%.
    /// </summary>
    public float scoreLoadWin;
    /// <summary>
    /// Upgrade levels shown in the shop; the shop Add methods raise each one by one and save the
    /// change through GameManager.
    /// </summary>
    public float SpeedLV;
    public float PowLV;
    public float CoinLV;
    public int scoreUpLevel;
    public Slider slider;
    public Text scoreText;
    public Text highScoreText;
    public Text loadWinText;
    public Text loadWinTextBoss;
    public Text coinText;
    public Text levelHeadText;
    public Text levelEndText;
    public Image imgBoss;
    public Image imgHead;
    public Image imgEnd;
    public Image imgHeal;
    public GameObject panelSlider;
    public GameObject panelDanger;
    public GameObject panelMain;
    public GameObject panelShop;
    public GameObject panel;
    public GameObject player;
    public Image imgDanger1;
    public Image imgDanger2;
    /// <summary>
    /// Boss health shown in the HUD; SetScoreLoadWinBoss lowers it, while healBossNotChange keeps
    /// the starting value as the divisor for the health bar.
    /// </summary>
    public int healthBoss;
    public int healBossNotChange;
    public Image imgItemSnow;
    public Image imgItemFire;
    public Image imgItemCoin;
    public Image imgSetting;
    public Image imgPause;
    public Image imgPlayerDied;
    public Image imgPlayerOver;

    public Button btnUpLv;
    public Button btnUpLvNext;
    public Button btnPlayer;
    public Button btnPlayerNext;
    public Button btnMarket;
    public Button btnMarketNext;
    public Button btnClose;
    public Button btnUpSpeed;
    public Button btnUpPower;
    public Button btnUpCoin;
    public Button btnSound;
    public Button btnMusic;
    public Button btnBuyPlayer;
    public Text txtChgSpeed;
    public Text txtChgPower;
    public Text txtChgCoin;
    public Text txtUpSpeed;
    public Text txtUpPower;
    public Text txtUpCoin;
    public Text txtSSGold;
    public Text txtSSKC;
    public Text txtBuyPlayer;
    public Text txtBuyPlayer1;
    public Text txtPauseChgScore;
    public Text txtPauseChgBest;
    public Text txtPlayerDied;
    public Text txtChgScoreOver;
    public Text txtChgBestOver;
    /// <summary>
    /// Each flag is set one second after its item icon appears; while it is true, Update drains
    /// that icon's fill and clears the flag once the icon is empty.
    /// </summary>
    public bool coolingDownSown;
    public bool coolingDownFire;
    public bool coolingDownCoin;
    /// <summary>
    /// Callbacks raised by the shop upgrades (SpeedUpLV, PowUpLV, CoinUpLV, SpeedChange) and by
    /// Update when the fire and coin items expire (PowDownLV, CoinDownLV); each is checked for null
    /// before it is called.
    /// </summary>
    public Action SpeedUpLV;
    public Action PowUpLV;
    public Action CoinUpLV;
    public Action SpeedChange;
    public Action PowDownLV;
    public Action CoinDownLV;
    /// <summary>
    /// Current prices of the three upgrades; each purchase adds a random rise to the price that was
    /// paid.
    /// </summary>
    public int upTextSpeed;
    public int upTextPower;
    public int upTextCoin;
    /// <summary>
    /// Gold balance used for purchases; every change is also sent to GameManager.UpMoneyGold so the
    /// saved balance matches.
    /// </summary>
    public int moneyGold;
    public int moneyKC;
    /// <summary>
    /// Skin prices; a successful purchase sets the local price to 0.
    /// </summary>
    public int moneyBuyPlayer;
    public int moneyBuyPlayer1;
    /// <summary>
    /// Toggle states for the sound and music buttons; each press flips the flag and moves the
    /// button 0.5 world units left or right.
    /// </summary>
    public bool checkSound;
    public bool checkMusic;
    public Sprite player1, player2,playerFree;
    /// <summary>
    /// Saved skin flags read from GameManager. A value of 2 makes Start apply that skin, and
    /// choosing a skin calls the other skins' Up methods with -1 when their flag is 2.
    /// </summary>
    public int changePlayer;
    /// <summary>
    /// Seconds left on the death countdown. TextRun counts down valueText and TextRunEndLess counts
    /// down valueTextEndLess, and both are reset to 6 on revival or on closing.
    /// </summary>
    public int valueText;
    public int valueTextEndLess;
    public int changPlayer1;
    public int changPlayerFree;
    /// <summary>
    /// True while the matching death panel is up; the countdown coroutines stop once it turns
    /// false.
    /// </summary>
    public bool checkOver;
    public bool checkOverEndLess;
    public int a;
    public int scoreUpTextLevel;
    public int checkBoss;

    public Image imgPlayerDiedEndLess;
    public Image imgPlayerOverEndLess;
    public Text txtPlayerDiedEndLess;
    public Text txtChgScoreOverEndLess;
    public Text txtChgBestOverEndLess;

    public Text txtLevelUp;
    public SpawnEnemy onEnemyAndBoss;
    public SpawnEnemyEndLess onEnemyEndLess;
    public SpawnEnemyOnBoss onBossSpawn;
    /// <summary>
    /// n is loaded from GameManager and raised by CloseOver after a boss level. n1 and n2 are
    /// raised by CloseOverEndLess and by CloseOver after a normal level. EndLess and LevelMode call
    /// the spawners directly only once these are at least 1.
    /// </summary>
    public int n, n1, n2;
    /// <summary>
    /// Set by LevelMode and cleared by EndLess; BackHome uses it to pick the matching close
    /// routine.
    /// </summary>
    public bool checkLevelMode = false;
    public GameObject panelBlack;
    public GameObject panelBlackMain;
    [SerializeField] AudioClip audioUI;
    AudioSource audioSourceUI;
    public GameObject soundEnemy;
    public GameObject effectFire, effectIce, bulletMain, bulletMain2,BG,Ground;


    public Sprite spriteBulletPlayer1, spriteBulletMain2Player1,spriteBulletPlayer2, spriteBulletMain2Player2,spriteBGPlayer1,spriteGroundPlayer1,spriteBGPlayer2,spriteGroundPlayer2,spriteBGPlayerFree,spriteGroundPlayerFree;
    public bool boolAds1,boolAds2;

    public Button btnVideoEndLess, btnVideoLevelMode;
    public Text txtNoVideoEndLess, txtNoVideoLevelMode;
    public Transform posBoss;
    public GameObject armor;
    /// <summary>
    /// Factor that turns a count into thousands for the "K" labels: 1500 * 0.001 is shown as 1.5K.
    /// </summary>
    private float k = 0.001f;

    // Start is called before the first frame update
    private void Awake()
    {
        // Assigned in Awake rather than Start so that other components' Start methods can already
        // use it.
        ins = this;
    }
    void Start()
    {
        // Plays the UI clip at once; ButtonSound later stops and restarts this same source.
        audioSourceUI = GetComponent<AudioSource>();
        audioSourceUI.clip = audioUI;
        audioSourceUI.Play();

        // Freezes scaled time while the main menu is up. LevelMode and EndLess set it back to 1,
        // and no Invoke or WaitForSeconds advances until then.
        Time.timeScale = 0;
        // Loads saved progress from GameManager; scoreUpTextLevel and scoreUpLevel both come from
        // the same getter.
        n = GameManager.ins.GetN();
        scoreCoinGold = GameManager.ins.GetScoreGold();
        scoreUpTextLevel = GameManager.ins.GetTextScoreUpLevel();
        a = GameManager.ins.GetValueA();
        checkBoss = GameManager.ins.GetValueCheckBoss();
        scoreUpLevel = GameManager.ins.GetTextScoreUpLevel();
        healthBoss = GameManager.ins.GetValueHealBoss();
        healBossNotChange = GameManager.ins.GetValueHealBoss();

        // The level bar shows the current level at its head and the next one at its end, so level
        // 3 shows 3 and 4.
        levelHeadText.text = scoreUpLevel + "";
        levelEndText.text = (scoreUpLevel + 1) + "";

        loadWinTextBoss.text = healthBoss + "";

        SpeedLV = GameManager.ins.GetSpeedLV();
        PowLV = GameManager.ins.GetPowerLV();
        CoinLV = GameManager.ins.GetCoinLV();

        txtUpSpeed.text = string.Empty + SpeedLV;
        txtUpPower.text = string.Empty + PowLV;
        txtUpCoin.text = string.Empty + CoinLV;

        upTextSpeed = GameManager.ins.GetTextSpeedLV();
        upTextPower = GameManager.ins.GetTextPowerLV();
        upTextCoin = GameManager.ins.GetTextCoinLV();

        // Prices below 1000 show as plain numbers and larger ones in thousands rounded to two
        // decimals, so 2500 shows as 2.5K. The same rule is used for every money label in this
        // class.
        if (upTextSpeed < 1000)
        {
            txtChgSpeed.text = string.Empty + upTextSpeed;
        }
        else
        {
            txtChgSpeed.text = Math.Round(upTextSpeed * k, 2) + "K";
        }
        if (upTextPower < 1000)
        {
            txtChgPower.text = string.Empty + upTextPower;
        }
        else
        {
            txtChgPower.text = Math.Round(upTextPower * k, 2) + "K";
        }
        if (upTextCoin < 1000)
        {
            txtChgCoin.text = string.Empty + upTextCoin;
        }
        else
        {
            txtChgCoin.text = Math.Round(upTextCoin * k, 2) + "K";
        }

        moneyGold = GameManager.ins.GetMoneyGold();
        moneyKC = GameManager.ins.GetMoneyKC();

        if (moneyGold < 1000)
        {
            txtSSGold.text = string.Empty + moneyGold;
        }
        else
        {
            txtSSGold.text = Math.Round(moneyGold * k, 2) + "K";
        }

        if (moneyKC < 1000)
        {
            txtSSKC.text = string.Empty + moneyKC;
        }
        else
        {
            txtSSKC.text = Math.Round(moneyKC * k, 2) + "K";
        }

        moneyBuyPlayer = GameManager.ins.GetBuyPlayer();

        // Written once unformatted, then overwritten by the formatted value below.
        txtBuyPlayer.text = string.Empty + moneyBuyPlayer;
        if(moneyBuyPlayer<1000)
        {
            txtBuyPlayer.text = string.Empty + moneyBuyPlayer;
        }
        else
        {
            txtBuyPlayer.text = Math.Round(moneyBuyPlayer * k, 2) + "K";
        }

        moneyBuyPlayer1 = GameManager.ins.GetBuyPlayer1();

        txtBuyPlayer1.text = string.Empty + moneyBuyPlayer1;
        if (moneyBuyPlayer1 < 1000)
        {
            txtBuyPlayer1.text = string.Empty + moneyBuyPlayer1;
        }
        else
        {
            txtBuyPlayer1.text = Math.Round(moneyBuyPlayer1 * k, 2) + "K";
        }


        // The three skin flags are checked in order. When more than one is 2, the last matching
        // block sets the sprites, while every matching block still calls its own AddShoot variant.
        changePlayer = GameManager.ins.GetChangePlayer();
        if (changePlayer == 2)
        {
            player.GetComponent<SpriteRenderer>().sprite = player1;
            BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayer1;
            Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayer1;
            player.GetComponent<PlayerController>().AddShoot2();
            // Only the two bought skins set PlayerBound.chgBound; the free skin leaves it
            // unchanged.
            PlayerBound.chgBound = 0.3f;
        }

        changPlayer1 = GameManager.ins.GetChangePlayer1();
        if (changPlayer1 == 2)
        {
            player.GetComponent<SpriteRenderer>().sprite = player2;
            BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayer2;
            Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayer2;
            player.GetComponent<PlayerController>().AddShoot3();
            PlayerBound.chgBound = 0.3f;
        }

        changPlayerFree = GameManager.ins.GetChangePlayerFree();
        if (changPlayerFree == 2)
        {
            player.GetComponent<SpriteRenderer>().sprite = playerFree;
            BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayerFree;
            Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayerFree;
            player.GetComponent<PlayerController>().AddShoot();
        }

        highScore = GameManager.ins.GetHighScore();
        highScoreText.text = string.Empty + highScore;
    }

    // Update is called once per frame
    void Update()
    {
        // Each active item icon loses a quarter of its fill per scaled second, so a full icon
        // empties in 4 seconds, or 5 counting the one-second delay before draining starts.
        // Image.fillAmount is clamped to 0..1, which is why the exact comparison with 0 is
        // reached.
        if (coolingDownSown)
        {
            imgItemSnow.fillAmount -= 0.25f * Time.deltaTime;
            if (imgItemSnow.fillAmount == 0)
            {
                imgItemSnow.gameObject.SetActive(false);
                imgItemSnow.fillAmount = 1;
                coolingDownSown = false;
                // When the snow item ends, the callbacks of both the boss-level spawner and the
                // endless spawner are raised, whichever of them has subscribers.
                if(SpawnEnemyOnBoss.ins.Contrain !=null)
                {
                    SpawnEnemyOnBoss.ins.Contrain();
                }
                if (SpawnEnemyEndLess.ins.ContrainEndLess != null)
                {
                    SpawnEnemyEndLess.ins.ContrainEndLess();
                }
            }
        }
        if(coolingDownFire)
        {
            imgItemFire.fillAmount -= 0.25f * Time.deltaTime;
            if (imgItemFire.fillAmount == 0)
            {
                imgItemFire.gameObject.SetActive(false);
                imgItemFire.fillAmount = 1;
                coolingDownFire = false;
                // When the fire item ends, the subscribers of PowDownLV are notified.
                if (PowDownLV != null)
                {
                    PowDownLV();
                }
            }
        }
        if(coolingDownCoin)
        {
            imgItemCoin.fillAmount -= 0.25f * Time.deltaTime;
            if (imgItemCoin.fillAmount == 0)
            {
                imgItemCoin.gameObject.SetActive(false);
                imgItemCoin.fillAmount = 1;
                coolingDownCoin = false;
                if (CoinDownLV != null)
                {
                    CoinDownLV();
                }
            }
        }
    }
    /// <summary>
    /// Shows the level-up label for 1.6 scaled seconds, after which StopLevelUpText hides it.
    /// </summary>
    public void LevelUpText()
    {
        txtLevelUp.gameObject.SetActive(true);
        Invoke("StopLevelUpText", 1.6f);
    }
    public void StopLevelUpText()
    {
        txtLevelUp.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides both item effects and all three item icons at once. The cooldown flags and fill
    /// amounts are left as they are, so an icon that is draining keeps counting down in Update
    /// while hidden.
    /// </summary>
    public void OffFill()
    {
        effectFire.SetActive(false);
        effectIce.SetActive(false);
        imgItemFire.gameObject.SetActive(false);
        imgItemSnow.gameObject.SetActive(false);
        imgItemCoin.gameObject.SetActive(false);
    }
    /// <summary>
    /// Shows the snow icon at full fill and starts its drain after one scaled second. Calling it
    /// again while the icon drains refills it, and a further Invoke sets the flag again.
    /// </summary>
    public void TranformItemSnow()
    {
        imgItemSnow.gameObject.SetActive(true);
        if(imgItemSnow.fillAmount < 1)
        {
            imgItemSnow.fillAmount = 1;
        }
        Invoke("CooldingSnow", 1f);       
    }
    public void CooldingSnow()
    {
        coolingDownSown = true;
    }
    public void TranformItemFire()
    {
        imgItemFire.gameObject.SetActive(true);
        if (imgItemFire.fillAmount < 1)
        {
            imgItemFire.fillAmount = 1;
        }
        Invoke("CooldingFire", 1f);
    }
    public void CooldingFire()
    {
        coolingDownFire = true;
    }
    public void TranformItemCoin()
    {
        imgItemCoin.gameObject.SetActive(true);
        if (imgItemCoin.fillAmount < 1)
        {
            imgItemCoin.fillAmount = 1;
        }
        Invoke("CooldingCoin", 1f);
    }
    public void CooldingCoin()
    {
        coolingDownCoin = true;
    }
    /// <summary>
    /// Shows the danger panel, starts the colour flicker and hides the panel after 3 scaled
    /// seconds; the flicker stops by itself once the panel is inactive.
    /// </summary>
    public void Danger()
    {
        panelDanger.SetActive(true);
        StartCoroutine(Shoot());
        Invoke("DeleteDanger", 3f);         
    }
    public void DeleteDanger()
    {
        panelDanger.SetActive(false);
    }
    public void ImgageDanger2()
    {
        imgDanger2.color = gra.Evaluate(UnityEngine.Random.Range(0f, 1f));
    }
    /// <summary>
    /// Recolours the danger image every 0.1 scaled seconds by starting a new copy of itself while
    /// panelDanger is active, so one chain runs for each start.
    /// </summary>
    IEnumerator Shoot()
    {
        ImgageDanger2();
        yield return new WaitForSeconds(0.1f);
        if (panelDanger.activeSelf) StartCoroutine(Shoot());
    }
    /// <summary>
    /// Hides the progress panel for 2 scaled seconds; DeleteSliderPanel shows it again.
    /// </summary>
    public void SliderPanel()
    {
        panelSlider.SetActive(false);
        Invoke("DeleteSliderPanel", 2f);
    }
    public void DeleteSliderPanel()
    {
        panelSlider.SetActive(true);
    }
    /// <summary>
    /// Switches the HUD from the level progress view to the boss view: the head and end markers and
    /// the percent text are hidden, and the boss image, slider and boss health are shown. Health is
    /// reloaded from GameManager, so each boss fight starts from the saved value.
    /// </summary>
    public void DestroyTextLevel()
    {
        imgHead.gameObject.SetActive(false);
        imgEnd.gameObject.SetActive(false);
        imgBoss.gameObject.SetActive(true);
        loadWinText.gameObject.SetActive(false);
        slider.gameObject.SetActive(true);
        healthBoss = GameManager.ins.GetValueHealBoss();
        healBossNotChange = GameManager.ins.GetValueHealBoss();
        loadWinTextBoss.text = healthBoss + "";
        loadWinTextBoss.gameObject.SetActive(true);
    }
    /// <summary>
    /// Hides both the progress view and the slider, leaving neither view on screen.
    /// </summary>
    public void DestroyTextLevel1()
    {
        loadWinText.gameObject.SetActive(false);
        imgHead.gameObject.SetActive(false);
        imgEnd.gameObject.SetActive(false);
        slider.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reverses DestroyTextLevel's label and image changes; the slider's visibility and value are
    /// left untouched.
    /// </summary>
    public void DestroyTextLevelBack()
    {
        loadWinTextBoss.gameObject.SetActive(false);
        loadWinText.gameObject.SetActive(true);
        imgHead.gameObject.SetActive(true);
        imgEnd.gameObject.SetActive(true);
        imgBoss.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds value to the run score and updates the label. When the score passes the best,
    /// GameManager gets only the difference: with a best of 90 and a new score of 100, UpHighScore
    /// receives 10 and the local best becomes 100.
    /// </summary>
    public void SetScore(int value)
    {
        score += value;
        if (score < 1000)
        {
            scoreText.text = score + "";
        }
        else
        {
            scoreText.text = (float)Math.Round(score * k, 2) + "K";
        }
        if (score > highScore)
        {
            GameManager.ins.UpHighScore(score - highScore);
            highScore = score;
            highScoreText.text = highScore + "";
        }
    }
    /// <summary>
    /// Adds picked-up gold to the run counter, the shop balance and the saved balance in one step.
    /// Whether both labels use the plain or the K form is decided from scoreCoin alone.
    /// </summary>
    public void SetScoreCoin(int value)
    {
        scoreCoin += value;
        scoreCoinGold += value;
        moneyGold += value;
        GameManager.ins.UpScoreGold(value);
        if (scoreCoin < 1000)
        {
            coinText.text = scoreCoin + "";
            txtSSGold.text = scoreCoinGold + "";
        }
        else
        {
            coinText.text = (float)Math.Round(scoreCoin * k, 2) + "K";
            txtSSGold.text = (float)Math.Round(scoreCoinGold * k, 2) + "K";
        }
    }
    /// <summary>
    /// Adds progress and shows it as a percent. Values that are not even are rounded to two
    /// decimals, so 33.333 becomes 33.33%, while even whole numbers print as they are; anything
    /// from 100 up shows 100%.
    /// </summary>
    public void SetScoreLoadWin(float value)
    {
        scoreLoadWin += value;
        if (scoreLoadWin < 100)
        {
            if ((scoreLoadWin % 2) != 0)
            {
                loadWinText.text = (float)Math.Round(scoreLoadWin, 2) + "%";
            }
            else
            {
                loadWinText.text = scoreLoadWin + "%";
            }
        }
        else if (scoreLoadWin >= 100)
        {
            loadWinText.text = 100 + "%";
        }

    }
    /// <summary>
    /// Lowers boss health and moves the slider by the same share of the starting health: with
    /// healBossNotChange at 200, a hit of 10 takes 0.05 off. At 0 or below, both the label and the
    /// slider are pinned to 0.
    /// </summary>
    public void SetScoreLoadWinBoss(int value)
    {
        healthBoss -= value;

        if (healthBoss > 0)
        {
            loadWinTextBoss.text = healthBoss + "";
            slider.value -= ((float)value / healBossNotChange);
        }
        else if (healthBoss <= 0)
        {
            loadWinTextBoss.text = "0";
            slider.value = 0;
        }
    }
    /// <summary>
    /// Resets level progress to zero in both the label and scoreLoadWin, so the next
    /// SetScoreLoadWin starts from 0.
    /// </summary>
    public void loadText()
    {
        loadWinText.text = "0.00%";
        scoreLoadWin = 0;

    }
    /// <summary>
    /// Advances the level number on both bar labels and saves the same increment through
    /// GameManager.
    /// </summary>
    public void SetScoreUpLevel(int value)
    {
        scoreUpLevel += value;
        levelHeadText.text = scoreUpLevel + "";
        levelEndText.text = (scoreUpLevel + 1) + "";
        GameManager.ins.UpTextScoreUpLevel(value);
    }
    /// <summary>
    /// Starts level mode from the menu: resumes time, shows the game panel and the player, and
    /// reloads level state from GameManager.
    /// </summary>
    public void LevelMode()
    {
        checkLevelMode = true;
        n = GameManager.ins.GetN();
        Time.timeScale = 1f;
        panelMain.SetActive(false);
        panel.SetActive(true);
        player.SetActive(true);
        scoreUpTextLevel = GameManager.ins.GetTextScoreUpLevel();
        a = GameManager.ins.GetValueA();
        checkBoss = GameManager.ins.GetValueCheckBoss();
        // A boss level is recognised when the level is 2 or equals a*2-2 (for example level 8 when
        // a is 5) and checkBoss from GameManager is 1.
        if (scoreUpTextLevel == 2 || scoreUpTextLevel == ((a * 2) - 2))
        {
            if (checkBoss == 1)
            {
                // Boss path: the danger panel flashes for 2 seconds and the slider panel appears
                // after 2 seconds. The boss is spawned here, with a full slider and the HUD in
                // boss view, only once n is at least 1.
                panelDanger.SetActive(true);
                StartCoroutine(Shoot());
                Invoke("DeleteDanger", 2);
                Invoke("DeleteSliderPanel", 2f);
                onEnemyAndBoss.enabled = true;
                if (n >= 1)
                {
                    slider.value = 1f;
                    imgHeal.gameObject.SetActive(false);
                    SpawnEnemy.ins.spawnBoss();
                    onEnemyEndLess.enabled = false;
                    DestroyTextLevel();
                }
            }
            else
            {
                // Normal path: progress is reset to 0% and the level markers are shown.
                // CoutinueSpaw is called here only once n2 is at least 1, which CloseOver arranges
                // after a level-mode run ends.
                onEnemyAndBoss.enabled = true;
                panelSlider.SetActive(true);
                slider.value = 0f;
                loadWinText.text = "0.00%";
                imgHead.gameObject.SetActive(true);
                imgEnd.gameObject.SetActive(true);
                imgHeal.gameObject.SetActive(false);
                if (n2 >= 1)
                {
                    SpawnEnemy.ins.CoutinueSpaw();
                    onEnemyEndLess.enabled = false;
                }
            }
        }
        else
        {
            // Same setup as the normal path above, used for any level that is not a boss level.
            onEnemyAndBoss.enabled = true;
            panelSlider.SetActive(true);
            slider.value = 0f;
            loadWinText.text = "0.00%";
            imgHead.gameObject.SetActive(true);
            imgEnd.gameObject.SetActive(true);
            imgHeal.gameObject.SetActive(false);
            if (n2 >= 1)
            {
                SpawnEnemy.ins.CoutinueSpaw();
                onEnemyEndLess.enabled = false;
            }
        }
    }
    /// <summary>
    /// Starts endless mode. The progress bar shows full with 100, and the heal image replaces the
    /// level markers and the boss view. SpawnEndLess is called directly only once CloseOverEndLess
    /// has raised n1.
    /// </summary>
    public void EndLess()
    {
        checkLevelMode = false;
        onEnemyEndLess.enabled = true;
        loadWinTextBoss.gameObject.SetActive(false);
        loadWinText.gameObject.SetActive(true);
        loadWinText.text = 100 + "";
        slider.value = 1f;
        Time.timeScale = 1f;
        panelMain.SetActive(false);
        panel.SetActive(true);
        panelSlider.SetActive(true);
        player.SetActive(true);
        imgHead.gameObject.SetActive(false);
        imgEnd.gameObject.SetActive(false);
        imgHeal.gameObject.SetActive(true);
        imgBoss.gameObject.SetActive(false);
        if (n1 >= 1)
        {
            SpawnEnemyEndLess.ins.SpawnEndLess();
        }
    }
    /// <summary>
    /// Each call takes 0.2 off the slider; starting from 1 with a minimum of 0, five calls empty
    /// it.
    /// </summary>
    public void SliderPlayerDied()
    {
        slider.value -= 0.2f;
    }

    /// <summary>
    /// Opens the shop over a dark backdrop; Close hides both again.
    /// </summary>
    public void ButtonShop()
    {
        panelShop.SetActive(true);
        panelBlackMain.SetActive(true);
        

    }
    /// <summary>
    /// Shop tab switching. Each tab has an active and an inactive button, and selecting one shows
    /// its active button along with the inactive buttons of the other two.
    /// </summary>
    public void ButtonUp()
    {
        btnUpLvNext.gameObject.SetActive(false);
        btnUpLv.gameObject.SetActive(true);

        btnPlayer.gameObject.SetActive(false);
        btnPlayerNext.gameObject.SetActive(true);

        btnMarket.gameObject.SetActive(false);
        btnMarketNext.gameObject.SetActive(true);
    }
    public void ButtonPlayer()
    {
        btnPlayer.gameObject.SetActive(true);
        btnPlayerNext.gameObject.SetActive(false);

        btnUpLv.gameObject.SetActive(false);
        btnUpLvNext.gameObject.SetActive(true);

        btnMarket.gameObject.SetActive(false);
        btnMarketNext.gameObject.SetActive(true);
    }
    public void ButtonMarket()
    {
        btnMarket.gameObject.SetActive(true);
        btnMarketNext.gameObject.SetActive(false);

        btnPlayer.gameObject.SetActive(false);
        btnPlayerNext.gameObject.SetActive(true);

        btnUpLv.gameObject.SetActive(false);
        btnUpLvNext.gameObject.SetActive(true);
    }
    public void Close()
    {
        panelShop.SetActive(false);
        panelBlackMain.SetActive(false);
    }
    /// <summary>
    /// Buys a speed level when gold covers the current price. The next price is the old one plus a
    /// random rise: a price of 500 with a rise of 120 becomes 620, and gold of 800 drops to 300.
    /// </summary>
    public void AddSpeed()
    {
        if (moneyGold>=upTextSpeed)
        {
            Debug.Log("Vao");
            SpeedLV++;
            GameManager.ins.UpgradeSpeedLV(1);
            GameManager.ins.UpgradeSpeedBaseLV(0.73f);
            txtUpSpeed.text = string.Empty + SpeedLV;
            // Random.Range with int arguments excludes the upper bound, so the rise is from 70 to
            // 399.
            int priceRise = UnityEngine.Random.Range(70, 400);
            int value = upTextSpeed + priceRise;
            if (value < 1000)
            {
                txtChgSpeed.text = string.Empty + value;
            }
            else
            {
                txtChgSpeed.text = Math.Round(value * k, 2) + "K";
            }
            GameManager.ins.UpTextSpeedLV(priceRise);
            // The gold label is computed from the old balance minus the price, before moneyGold
            // itself is updated below.
            if (moneyGold - upTextSpeed < 1000)
            {
                txtSSGold.text = (moneyGold - upTextSpeed) + "";
            }
            else
            {
                txtSSGold.text = Math.Round((moneyGold - upTextSpeed) * k, 2) + "K";
            }
            // Saved gold is reduced first, then the local copy, and scoreCoinGold is set to match
            // so that later SetScoreCoin calls count on from the new balance.
            GameManager.ins.UpMoneyGold(-upTextSpeed);
            moneyGold = moneyGold - upTextSpeed;
            upTextSpeed = value;
            scoreCoinGold = moneyGold;
            // SpeedChange is raised before SpeedUpLV.
            if (SpeedChange != null)
            {
                SpeedChange();
            }
            if (SpeedUpLV != null)
            {
                SpeedUpLV();
            }
        }      
    }
    /// <summary>
    /// Follows the same purchase rule as AddSpeed for the power level; only PowUpLV is raised.
    /// </summary>
    public void AddPower()
    {
        if (moneyGold >= upTextPower)
        {
            PowLV++;
            GameManager.ins.UpgradePowerLV(1);
            txtUpPower.text = string.Empty + PowLV;
            int priceRise = UnityEngine.Random.Range(70, 400);
            int value = upTextPower + priceRise;
            if (value < 1000)
            {
                txtChgPower.text = string.Empty + value;
            }
            else
            {
                txtChgPower.text = Math.Round(value * k, 2) + "K";
            }
            GameManager.ins.UpTextPowerLV(priceRise);        
            if (moneyGold - upTextPower < 1000)
            {
                txtSSGold.text = (moneyGold - upTextPower) + "";
            }
            else
            {
                txtSSGold.text = Math.Round((moneyGold - upTextPower) * k, 2) + "K";
            }
            GameManager.ins.UpMoneyGold(-upTextPower);
            moneyGold = moneyGold - upTextPower;
            upTextPower = value;
            scoreCoinGold = moneyGold;
            if (PowUpLV != null)
            {
                PowUpLV();
            }
        }
       
    }
    /// <summary>
    /// Follows the same purchase rule as AddSpeed for the coin level; only CoinUpLV is raised.
    /// </summary>
    public void AddCoin()
    {
        if (moneyGold >= upTextCoin)
        {
            CoinLV++;
            GameManager.ins.UpgradeCoinLV(1);
            txtUpCoin.text = string.Empty + CoinLV;
            int priceRise = UnityEngine.Random.Range(70, 400);
            int value = upTextCoin + priceRise;
            if (value < 1000)
            {
                txtChgCoin.text = string.Empty + value;
            }
            else
            {
                txtChgCoin.text = Math.Round(value * k, 2) + "K";
            }
            GameManager.ins.UpTextCoinLV(priceRise);
            if (moneyGold - upTextCoin < 1000)
            {
                txtSSGold.text = (moneyGold - upTextCoin) + "";
            }
            else
            {
                txtSSGold.text = Math.Round((moneyGold - upTextCoin) * k, 2) + "K";
            }
            GameManager.ins.UpMoneyGold(-upTextCoin);
            moneyGold = moneyGold - upTextCoin;
            upTextCoin = value;
            scoreCoinGold = moneyGold;
            if (CoinUpLV != null)
            {
                CoinUpLV();
            }
        }       
    }
    /// <summary>
    /// Opens the settings image over the same dark backdrop the shop uses.
    /// </summary>
    public void ButtonSetting()
    {
        imgSetting.gameObject.SetActive(true);
        panelBlackMain.SetActive(true);
    }
    public void ButtonCloseSetting()
    {
        imgSetting.gameObject.SetActive(false);
        panelBlackMain.SetActive(false);
    }
    /// <summary>
    /// Toggles the UI audio source. The button slides 0.5 world units left when sound is turned off
    /// and right when it is turned on, so its position stays in step with checkSound only while
    /// every change goes through this method.
    /// </summary>
    public void ButtonSound()
    {
        if (checkSound == true)
        {
            btnSound.gameObject.transform.position -= new Vector3(0.5f, 0, 0);
            checkSound = false;
            audioSourceUI.Stop();
        }
        else
        {
            btnSound.gameObject.transform.position += new Vector3(0.5f, 0, 0);
            checkSound = true;
            audioSourceUI.Play();
        }
    }
    /// <summary>
    /// Turns the AudioSource components on the player and on soundEnemy off or on, and moves the
    /// button the same way ButtonSound does.
    /// </summary>
    public void ButtonMusic()
    {
        if (checkMusic == true)
        {
            btnMusic.gameObject.transform.position -= new Vector3(0.5f, 0, 0);
            checkMusic = false;
            player.GetComponent<AudioSource>().enabled = false;
            soundEnemy.GetComponent<AudioSource>().enabled = false;

        }
        else
        {
            btnMusic.gameObject.transform.position += new Vector3(0.5f, 0, 0);
            checkMusic = true;
            player.GetComponent<AudioSource>().enabled = true;
            soundEnemy.GetComponent<AudioSource>().enabled = true;

        }
    }
    /// <summary>
    /// Adds a PolygonCollider2D to the player and makes it a trigger.
    /// </summary>
    public void ColiderNew()
    {
            player.AddComponent<PolygonCollider2D>();
            player.GetComponent<PolygonCollider2D>().isTrigger = true; 
    }
    /// <summary>
    /// Buys the first paid skin when gold is strictly above its price. It applies the sprites and
    /// the shooting mode, marks the skin in GameManager, and lowers the flags of the other two
    /// skins that are 2, so Start applies only this one.
    /// </summary>
    public void BuyPlayer()
    {
        if(moneyGold> moneyBuyPlayer)
        {
            player.GetComponent<SpriteRenderer>().sprite = player1;
            BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayer1;
            Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayer1;
            player.GetComponent<PlayerController>().AddShoot2();
            PlayerBound.chgBound = 0.3f;
            GameManager.ins.UpChangePlayer(1);
            changPlayer1 = GameManager.ins.GetChangePlayer1();
            changPlayerFree = GameManager.ins.GetChangePlayerFree();
            if (changPlayer1 == 2)
            {
                GameManager.ins.UpChangePlayer1(-1);
            }
            if (changPlayerFree == 2)
            {
                GameManager.ins.UpChangePlayerFree(-1);
            }
            txtBuyPlayer.text = "0";
            // The saved price is changed by a fixed amount, while the local price is set to 0
            // below. After that, the condition only needs gold above 0, and later calls take no
            // more gold.
            GameManager.ins.UpBuyPlayer(-8000);

            // The gold label is rewritten only when a price is actually charged.
            if (moneyBuyPlayer > 0)
            {
                if (moneyGold - moneyBuyPlayer < 1000)
                {
                    txtSSGold.text = (moneyGold - moneyBuyPlayer) + "";
                }
                else
                {
                    txtSSGold.text = Math.Round((moneyGold - moneyBuyPlayer) * k, 2) + "K";
                }
            }
            GameManager.ins.UpMoneyGold(-moneyBuyPlayer);
            moneyGold = moneyGold - moneyBuyPlayer;
            moneyBuyPlayer = 0;
            scoreCoinGold = moneyGold;
        }
    }
    /// <summary>
    /// Follows the same steps as BuyPlayer for the second paid skin, with its own sprites,
    /// AddShoot3 and price.
    /// </summary>
    public void BuyPlayer1()
    {
        if (moneyGold > moneyBuyPlayer1)
        {
            player.GetComponent<SpriteRenderer>().sprite = player2;
            BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayer2;
            Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayer2;
            player.GetComponent<PlayerController>().AddShoot3();
            PlayerBound.chgBound = 0.3f;
            GameManager.ins.UpChangePlayer1(1);
            changePlayer = GameManager.ins.GetChangePlayer();
            changPlayerFree = GameManager.ins.GetChangePlayerFree();
            if (changePlayer == 2)
            {
                GameManager.ins.UpChangePlayer(-1);
            }
            if (changPlayerFree == 2)
            {
                GameManager.ins.UpChangePlayerFree(-1);
            }
            txtBuyPlayer1.text = "0";
            GameManager.ins.UpBuyPlayer1(-15000);

            if (moneyBuyPlayer1 > 0)
            {
                if (moneyGold - moneyBuyPlayer1 < 1000)
                {
                    txtSSGold.text = (moneyGold - moneyBuyPlayer1) + "";
                }
                else
                {
                    txtSSGold.text = Math.Round((moneyGold - moneyBuyPlayer1) * k, 2) + "K";
                }
            }
            GameManager.ins.UpMoneyGold(-moneyBuyPlayer1);
            moneyGold = moneyGold - moneyBuyPlayer1;
            moneyBuyPlayer1 = 0;
            scoreCoinGold = moneyGold;
        }
    }
    /// <summary>
    /// Switches to the free skin without any cost check, then lowers whichever paid-skin flag is 2.
    /// </summary>
    public void PlayerFree()
    {
        player.GetComponent<SpriteRenderer>().sprite = playerFree;
        BG.GetComponent<SpriteRenderer>().sprite = spriteBGPlayerFree;
        Ground.GetComponent<SpriteRenderer>().sprite = spriteGroundPlayerFree;
        player.GetComponent<PlayerController>().AddShoot();
        GameManager.ins.UpChangePlayerFree(1);
        changePlayer = GameManager.ins.GetChangePlayer();
        changPlayer1 = GameManager.ins.GetChangePlayer1();
        if (changePlayer == 2)
        {
            GameManager.ins.UpChangePlayer(-1);
        }
        if (changPlayer1 == 2)
        {
            GameManager.ins.UpChangePlayer1(-1);
        }
    }

    /// <summary>
    /// On Android, an interstitial is shown first when one is ready and the pause panel opens in
    /// its callback. Otherwise, and on every other platform, the panel opens at once.
    /// </summary>
    public void PauseGame()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                Advertisements.Instance.ShowInterstitial(PauseGame2);
            }
            else
            {
                PauseGame2();
            }
        }
        else
        {
        
                print("chay vao day");
                PauseGame2();     
        }
    }
    /// <summary>
    /// Freezes scaled time and shows the run score and the saved best on the pause panel.
    /// </summary>
    void PauseGame2()
    {
        imgPause.gameObject.SetActive(true);
        Time.timeScale = 0f;
        txtPauseChgScore.text = string.Empty + score;
        txtPauseChgBest.text = string.Empty + GameManager.ins.GetHighScore();
        panelBlack.SetActive(true);
    }
    public void PauseContinue()
    {
        imgPause.gameObject.SetActive(false);
        Time.timeScale = 1f;
        panelBlack.SetActive(false);
    }
    /// <summary>
    /// Opens the level-mode death panel, starts the countdown and disables the player's collider.
    /// The collider comes back through ColliderEnemy after a revival, or in OverCoutinue and
    /// CloseOver.
    /// </summary>
    public void ShowPanelDied()
    {
        checkOver = true;
        imgPlayerDied.gameObject.SetActive(true);
        StartCoroutine(TextRun());
        player.GetComponent<PolygonCollider2D>().enabled = false;
        panelBlack.SetActive(true);

    }
    /// <summary>
    /// Used when no rewarded video can be shown: hides the video button and shows the fallback
    /// text. AdsLevelMode restores both.
    /// </summary>
    public void NoVideoLevelMode()
    {
        btnVideoLevelMode.gameObject.SetActive(false);
        txtNoVideoLevelMode.gameObject.SetActive(true);
    }
    /// <summary>
    /// Rewarded-video callback for level mode. check is set to true before it is tested, so the
    /// revival runs whatever the callback passes. A pooled effect plays 3 units below posBoss and
    /// is returned after 0.5 seconds, and the armor stays on with the collider off until
    /// ColliderEnemy runs 4 scaled seconds later.
    /// </summary>
    public void RevivalLevelMode(bool check)
    {
        check = true;
        if (check == true)
        {

            GameObject revival = ObjectPool.ins.GetObject(PoolID.effectRevival);
            Vector3 p = posBoss.position;
            p.y -= 3;
            revival.transform.position = p;
            revival.GetComponent<ParticleSystem>().Play();
            revival.SetActive(true);
            ObjectPool.ins.ReturnPool(revival,0.5f);

            checkOver = false;
            valueText = 6;
            panelBlack.SetActive(false);
            imgPlayerDied.gameObject.SetActive(false);
            PlayerController.check = true;
            armor.SetActive(true);
            Invoke("ColliderEnemy", 4f);
        }
    }
    /// <summary>
    /// Ends revival protection by re-enabling the player's collider and hiding the armor.
    /// </summary>
    public void ColliderEnemy()
    {
        player.GetComponent<PolygonCollider2D>().enabled = true;
        armor.SetActive(false);
    }
    /// <summary>
    /// Opens the endless death panel and starts its countdown. Unlike ShowPanelDied it leaves the
    /// collider as it is; RevivalEndLess disables it instead.
    /// </summary>
    public void ShowPanelDiedEndLess()
    {
        checkOverEndLess = true;
        imgPlayerDiedEndLess.gameObject.SetActive(true);
        StartCoroutine(TextRunEndLess());
        panelBlack.SetActive(true);
    }
    public void NoVideoEndLess()
    {
        btnVideoEndLess.gameObject.SetActive(false);
        txtNoVideoEndLess.gameObject.SetActive(true);
    }
    /// <summary>
    /// Endless counterpart of RevivalLevelMode. It plays the same effect and armor, resets the bar
    /// to full, and keeps the protection for 5 scaled seconds.
    /// </summary>
    public void RevivalEndLess(bool check)
    {
        check = true;
        if (check == true)
        {
            GameObject revival = ObjectPool.ins.GetObject(PoolID.effectRevival);
            Vector3 p = posBoss.position;
            p.y -= 3;
            revival.transform.position = p;
            revival.GetComponent<ParticleSystem>().Play();
            revival.SetActive(true);
            ObjectPool.ins.ReturnPool(revival,0.5f);

            imgPlayerDiedEndLess.gameObject.SetActive(false);
            panelBlack.SetActive(false);
            checkOverEndLess = false;
            valueTextEndLess = 6;
            player.SetActive(true);
            loadWinText.text = 100 + "";
            slider.value = 1f;
            PlayerController.check = true;
            player.GetComponent<PolygonCollider2D>().enabled = false;
            armor.SetActive(true);
            Invoke("ColliderEnemy", 5f);
        }
    }
    /// <summary>
    /// Counts valueText down once per scaled second by chaining new copies of itself. From 6 it
    /// shows 5, 4, 3, 2, 1, 0, and one second later it clears the label. checkOver is read only
    /// before each wait, so clearing it stops the chain after the tick in progress.
    /// </summary>
    IEnumerator TextRun()
    {
        if (checkOver)
        {
            yield return new WaitForSeconds(1f);
            if (valueText > 0)
            {
                valueText--;
                txtPlayerDied.text = string.Empty + valueText;
                StartCoroutine(TextRun());
            }
            else if (valueText == 0)
            {
                txtPlayerDied.text = string.Empty;
            }
        }

    }
    /// <summary>
    /// Endless counterpart of TextRun, using checkOverEndLess and valueTextEndLess.
    /// </summary>
    IEnumerator TextRunEndLess()
    {
        if (checkOverEndLess)
        {
            yield return new WaitForSeconds(1f);
            if (valueTextEndLess > 0)
            {
                valueTextEndLess--;
                txtPlayerDiedEndLess.text = string.Empty + valueTextEndLess;
                StartCoroutine(TextRunEndLess());
            }
            else if (valueTextEndLess == 0)
            {
                txtPlayerDiedEndLess.text = string.Empty;
            }
        }

    }
    /// <summary>
    /// Opens the level-mode game-over panel, going through an interstitial first on Android when
    /// one is ready and directly otherwise.
    /// </summary>
    public void ShowPanelOver()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                Advertisements.Instance.ShowInterstitial(AdsLevelMode);
            }
            else
            {
                AdsLevelMode();
            }
        }
        else
        {
            AdsLevelMode();
        }
    }
    /// <summary>
    /// Replaces the death panel with the game-over panel, restores the video button hidden by
    /// NoVideoLevelMode, and shows the run score and the saved best.
    /// </summary>
    public void AdsLevelMode()
    {
        imgPlayerOver.gameObject.SetActive(true);
        imgPlayerDied.gameObject.SetActive(false);
        btnVideoLevelMode.gameObject.SetActive(true);
        txtNoVideoLevelMode.gameObject.SetActive(false);
        txtChgScoreOver.text = string.Empty + score;
        txtChgBestOver.text = string.Empty + GameManager.ins.GetHighScore();
    }
    public void ShowPanelOverEndLess()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                Advertisements.Instance.ShowInterstitial(AdsEndLess);
            }
            else
            {
                AdsEndLess();
            }
        }
        else
        {
            AdsEndLess();
        }
    }    
    public void AdsEndLess()
    {
        imgPlayerOverEndLess.gameObject.SetActive(true);
        imgPlayerDiedEndLess.gameObject.SetActive(false);
        btnVideoEndLess.gameObject.SetActive(true);
        txtNoVideoEndLess.gameObject.SetActive(false);
        txtChgScoreOverEndLess.text = string.Empty + score;
        txtChgBestOverEndLess.text = string.Empty + GameManager.ins.GetHighScore();
    }
    /// <summary>
    /// Continues level mode after game over. The parameter is set to true, so the body always runs.
    /// The score resets to 0, the player's collider returns at once, and SpawnEnemy.ins.layerCount
    /// is set back to 2000.
    /// </summary>
    public void OverCoutinue(bool checkAds)
    {
        checkAds = true;
         if(checkAds ==true)
         {

            checkOver = false;
            panelBlack.SetActive(false);
            imgPlayerOver.gameObject.SetActive(false);
            PlayerController.check = true;
            player.GetComponent<PolygonCollider2D>().enabled = true;
            valueText = 6;

            score = 0;
            scoreText.text = 0 + "";
            imgItemSnow.gameObject.SetActive(false);
            imgItemFire.gameObject.SetActive(false);
            imgItemCoin.gameObject.SetActive(false);
            SpawnEnemy.ins.layerCount = 2000;

            scoreUpTextLevel = GameManager.ins.GetTextScoreUpLevel();
            a = GameManager.ins.GetValueA();
            checkBoss = GameManager.ins.GetValueCheckBoss();
            Debug.Log("Checckkkkkkkk=" + checkBoss);
            // Uses the same boss test as LevelMode. On a boss level the OnBossDead, OnEnemyDead,
            // OnCoin and OnBullet callbacks are raised, the boss is spawned again with restored
            // health, and the enemy spawner is stopped and restarted. The HUD then returns to boss
            // view, with the slider panel hidden for 2 seconds and the danger flash running for 3.
            if (scoreUpTextLevel == 2 || scoreUpTextLevel == ((a * 2) - 2))
            {
                if (checkBoss == 1)
                {
                    if (SpawnEnemyOnBoss.ins.OnBossDead != null)
                    {
                        SpawnEnemyOnBoss.ins.OnBossDead();
                    }
                    if (SpawnEnemyOnBoss.ins.OnEnemyDead != null)
                    {
                        SpawnEnemyOnBoss.ins.OnEnemyDead();
                    }
                    if (SpawnEnemy.ins.OnCoin != null)
                    {
                        SpawnEnemy.ins.OnCoin();
                    }
                    if (SpawnEnemy.ins.OnBullet != null)
                    {
                        SpawnEnemy.ins.OnBullet();
                    }
                    SpawnEnemy.ins.spawnBoss();

                    SpawnEnemyOnBoss.ins.StopSpawnEnemy();
                    SpawnEnemyOnBoss.ins.CoutinueSpawEnemy();
                    EnemyBoss.ins.AgainHeal();

                    slider.value = 1;
                    DestroyTextLevel();
                    SliderPanel();
                    Danger();
                }
                else
                {
                    // On a normal level, progress restarts at 0%, ScoreEnemyNone is called, the
                    // loadAgainLevel, OnCoin and OnBullet callbacks are raised, and spawning
                    // continues.
                    loadText();
                    slider.value = 0;
                    SpawnEnemy.ins.ScoreEnemyNone();
                    if (SpawnEnemy.ins.loadAgainLevel != null)
                    {
                        SpawnEnemy.ins.loadAgainLevel();
                    }
                    if (SpawnEnemy.ins.OnCoin != null)
                    {
                        SpawnEnemy.ins.OnCoin();
                    }
                    if (SpawnEnemy.ins.OnBullet != null)
                    {
                        SpawnEnemy.ins.OnBullet();
                    }
                    SpawnEnemy.ins.CoutinueSpaw();
                }
            }
            else
            {
                loadText();
                slider.value = 0;
                SpawnEnemy.ins.ScoreEnemyNone();
                if (SpawnEnemy.ins.loadAgainLevel != null)
                {
                    SpawnEnemy.ins.loadAgainLevel();
                }
                if (SpawnEnemy.ins.OnCoin != null)
                {
                    SpawnEnemy.ins.OnCoin();
                }
                if (SpawnEnemy.ins.OnBullet != null)
                {
                    SpawnEnemy.ins.OnBullet();
                }
                SpawnEnemy.ins.CoutinueSpaw();
            }
        }
    }
    /// <summary>
    /// Leaves level mode for the menu. It clears the run score and gold counters, hides the game
    /// panel and the player, calls PlayerController.ins.MovePlayer and re-enables the collider.
    /// Each branch below ends with Time.timeScale at 0, the same state Start leaves the menu in.
    /// </summary>
    public void CloseOver()
    {
        checkOver = false;
        panelBlack.SetActive(false);
        coinText.text = 0 + "";
        scoreText.text = 0 + "";
        scoreCoin = 0;
        score = 0;
        SpawnEnemy.ins.layerCount = 2000;
        imgPlayerOver.gameObject.SetActive(false);
        panel.SetActive(false);
        panelMain.SetActive(true);
        player.SetActive(false);
        PlayerController.check = true;
        PlayerController.ins.MovePlayer();
        player.GetComponent<PolygonCollider2D>().enabled = true;
        valueText = 6;
        panelSlider.SetActive(false);

        scoreUpTextLevel = GameManager.ins.GetTextScoreUpLevel();
        a = GameManager.ins.GetValueA();
        checkBoss = GameManager.ins.GetValueCheckBoss();
        // On a boss level, the boss, enemy, coin and bullet callbacks are raised, the boss spawner
        // component is disabled and boss health is restored. n is raised both locally and in
        // GameManager, so a later LevelMode on a boss level calls spawnBoss itself.
        if (scoreUpTextLevel == 2 || scoreUpTextLevel == ((a * 2) - 2))
        {
            if (checkBoss == 1)
            {
                if (SpawnEnemyOnBoss.ins.OnBossDead != null)
                {
                    SpawnEnemyOnBoss.ins.OnBossDead();
                }
                if (SpawnEnemyOnBoss.ins.OnEnemyDead2 != null)
                {
                    SpawnEnemyOnBoss.ins.OnEnemyDead2();
                }
                if (SpawnEnemy.ins.OnCoin != null)
                {
                    SpawnEnemy.ins.OnCoin();
                }
                if (SpawnEnemy.ins.OnBullet != null)
                {
                    SpawnEnemy.ins.OnBullet();
                }
                onBossSpawn.enabled = false;
                imgItemSnow.gameObject.SetActive(false);
                imgItemFire.gameObject.SetActive(false);
                imgItemCoin.gameObject.SetActive(false);
                SpawnEnemyOnBoss.ins.StopSpawnEnemy();
                SpawnEnemyOnBoss.ins.ScoreEnemyNone();
                n++;
                GameManager.ins.UpN(1);
                Time.timeScale = 0;
                EnemyBoss.ins.AgainHeal();
                slider.value = 1f;
                panelSlider.SetActive(false);
            }
            else
            {
                // On other levels, the level spawner is disabled and progress is reset. n2 is
                // raised so that the next LevelMode calls CoutinueSpaw itself.
                onEnemyAndBoss.enabled = false;
                loadText();
                slider.value = 0;
                SpawnEnemy.ins.ScoreEnemyNone();
                if (SpawnEnemy.ins.loadAgainLevel != null)
                {
                    SpawnEnemy.ins.loadAgainLevel();
                }
                if (SpawnEnemy.ins.OnCoin != null)
                {
                    SpawnEnemy.ins.OnCoin();
                }
                if (SpawnEnemy.ins.OnBullet != null)
                {
                    SpawnEnemy.ins.OnBullet();
                }
                n2++;
                Time.timeScale = 0;
            }
        }
        else
        {
            onEnemyAndBoss.enabled = false;
            loadText();
            slider.value = 0;
            SpawnEnemy.ins.ScoreEnemyNone();
            if (SpawnEnemy.ins.loadAgainLevel != null)
            {
                SpawnEnemy.ins.loadAgainLevel();
            }
            if (SpawnEnemy.ins.OnCoin != null)
            {
                SpawnEnemy.ins.OnCoin();
            }
            if (SpawnEnemy.ins.OnBullet != null)
            {
                SpawnEnemy.ins.OnBullet();
            }
            n2++;
            Time.timeScale = 0;
        }
    }
    /// <summary>
    /// Continues endless mode after game over; the parameter is set to true, so the body always
    /// runs. The endless enemy, item, coin and bullet callbacks are raised, then the endless
    /// spawner is stopped and started again with the bar full.
    /// </summary>
    public void OverCoutinueEndLess(bool checkAds)
    {
        checkAds = true;
        if (checkAds == true)
        {
            checkOverEndLess = false;
            panelBlack.SetActive(false);
            imgPlayerOverEndLess.gameObject.SetActive(false);
            player.SetActive(true);
            valueTextEndLess = 6;

            score = 0;
            scoreText.text = 0 + "";
            imgItemSnow.gameObject.SetActive(false);
            imgItemFire.gameObject.SetActive(false);
            imgItemCoin.gameObject.SetActive(false);
            SpawnEnemyEndLess.ins.layerCount = 2000;

            if (SpawnEnemyEndLess.ins.OnDiedEnemyEndLess != null)
            {
                SpawnEnemyEndLess.ins.OnDiedEnemyEndLess();
            }
            if (SpawnEnemyEndLess.ins.OnItem != null)
            {
                SpawnEnemyEndLess.ins.OnItem();
            }
            if (SpawnEnemy.ins.OnCoin != null)
            {
                SpawnEnemy.ins.OnCoin();
            }
            if (SpawnEnemyEndLess.ins.OnBulletEndLess != null)
            {
                SpawnEnemyEndLess.ins.OnBulletEndLess();
            }
            SpawnEnemyEndLess.ins.StopEndLess();
            SpawnEnemyEndLess.ins.SpawnEndLess();
            slider.value = 1f;
            loadWinText.text = 100 + "";
        }
    }
    /// <summary>
    /// Leaves endless mode for the menu. It raises the same callbacks as OverCoutinueEndLess, but
    /// stops the spawner and disables its component instead of restarting it. It then raises n1 so
    /// the next EndLess calls SpawnEndLess itself, and pauses time.
    /// </summary>
    public void CloseOverEndLess()
    {
        checkOverEndLess = false;
        panelBlack.SetActive(false);
        coinText.text = 0 + "";
        scoreText.text = 0 + "";
        score = 0;
        scoreCoin = 0;
        loadWinText.text = "0.00%";
        player.SetActive(false);
        PlayerController.ins.MovePlayer();
        SpawnEnemyEndLess.ins.layerCount = 2000;
        imgPlayerOverEndLess.gameObject.SetActive(false);
        panel.SetActive(false);
        panelMain.SetActive(true);
        imgItemSnow.gameObject.SetActive(false);
        imgItemFire.gameObject.SetActive(false);
        imgItemCoin.gameObject.SetActive(false);
        valueTextEndLess = 6;
        panelSlider.SetActive(false);

        if (SpawnEnemyEndLess.ins.OnDiedEnemyEndLess != null)
        {
            SpawnEnemyEndLess.ins.OnDiedEnemyEndLess();
        }
        if (SpawnEnemyEndLess.ins.OnItem != null)
        {
            SpawnEnemyEndLess.ins.OnItem();
        }
        if (SpawnEnemy.ins.OnCoin != null)
        {
            SpawnEnemy.ins.OnCoin();
        }
        if (SpawnEnemyEndLess.ins.OnBulletEndLess != null)
        {
            SpawnEnemyEndLess.ins.OnBulletEndLess();
        }
        onEnemyEndLess.enabled = false;
        SpawnEnemyEndLess.ins.StopEndLess();

        n1++;
        Time.timeScale = 0;
    }
    /// <summary>
    /// Returns from the pause panel to the menu through CloseOver or CloseOverEndLess, depending on
    /// which mode was last started.
    /// </summary>
    public void BackHome()
    {
        imgPause.gameObject.SetActive(false);
        panelMain.SetActive(true);
        if (checkLevelMode)
        {
            CloseOver();
        }
        else
        {
            Debug.Log("backEndLess");
            CloseOverEndLess();
        }
    }

    public void BackHomeSetting()
    {

    }
    /// <summary>
    /// Opens this app's store page, built from Application.identifier.
    /// </summary>
    public void LinkGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void LinkGame1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    /// <summary>
    /// On Android with a rewarded video ready, plays it and revives through RevivalLevelMode; in
    /// every other case it shows the no-video text.
    /// </summary>
    public void ButtonVideoLevelMode()
    {
        if (Application.platform == RuntimePlatform.Android)
        {          
                if (Advertisements.Instance.IsRewardVideoAvailable())
                {
                    Advertisements.Instance.ShowRewardedVideo(RevivalLevelMode);
                }
                else
                {
                    NoVideoLevelMode();
                }           
        }

        else
        {
            NoVideoLevelMode();
        }
    }
    /// <summary>
    /// Endless counterpart of ButtonVideoLevelMode, reviving through RevivalEndLess or falling back
    /// to NoVideoEndLess.
    /// </summary>
    public void ButtonVideoEndLess()
    {
        if (Application.platform == RuntimePlatform.Android)
        {         
                if (Advertisements.Instance.IsRewardVideoAvailable())
                {
                    Advertisements.Instance.ShowRewardedVideo(RevivalEndLess);
                }
                else
                {
                    NoVideoEndLess();
                }           
        }
        else
        {
            NoVideoEndLess();             
        }
    }
    
}
