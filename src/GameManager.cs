/*
 * Keeps the game's lasting progress in PlayerPrefs and exposes it through one shared instance.
 * Awake registers that instance and, on the first launch only, writes a full set of starting
 * values so that later reads find every key present. Each stored value has a getter that reads it
 * straight from PlayerPrefs. Each also has a mutator that reads the value, adds the given amount
 * and writes it back, so callers pass negative amounts to lower a value. Nothing is cached in
 * fields, so PlayerPrefs is the only shared state.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set to the most recent GameManager to run Awake, and null until then; other scripts reach
    /// the stored values through it.
    /// </summary>
    public static GameManager ins;

    /// <summary>
    /// These are PlayerPrefs key names. Changing a string hides any progress already saved under
    /// the old name, and its getter returns 0 until something writes the new key.
    /// </summary>
    private const string SCORE_ENEMY = "ScoreEnemy";
    private const string SCORE_UP_TEXT_LEVEL = "ScoreUpTextLevel";
    private const string SET_UP_VALUE_WIN = "SetUpValueWin";
    private const string VALUE_LIMIT = "ValueLimit";
    private const string VALUE_A = "ValueA";
    private const string VALUE_B = "ValueB";
    private const string HEALTH_BOSS = "HealthBoss";
    private const string CHECK_BOSS = "CheckBoss";
    private const string HIGH_SCORE = "HighScore";
    private const string SCORE_GOLD = "ScoreGold";
    private const string SPEED_LV = "Speed";
    private const string POWER_LV = "Power";
    private const string COIN_LV = "Coin";
    private const string SPEED_BASE_CHANGE = "SpeedBaseChange";
    private const string UP_LV_SPEED = "UpLevelSpeed";
    private const string UP_LV_POWER = "UpLevelPower";
    private const string UP_LV_COIN = "UpLevelCoin";
    private const string MONEY_GOLD = "MoneyGold";
    private const string MONEY_KC = "MoneyKC";
    private const string MONEY_BUY_PLAYER = "MoneyBuyPlayer";
    private const string CHANGE_PLAYER = "ChangePlayer";
    private const string MONEY_BUY_PLAYER_1 = "MoneyBuyPlayer1";
    private const string CHANGE_PLAYER_1 = "ChangePlayer1";
    private const string CHANGE_PLAYER_FREE = "ChangePlayerFree";
    private const string N = "n";

    
    /// <summary>
    /// Registering the instance before the first-run check means the defaults are already stored by
    /// the time any Start method reads them through ins.
    /// </summary>
    void Awake()
    {
        ins = this;
        IsFirstPlay();
    }

    public void IsFirstPlay()
    {

        // The marker key is only checked for presence, never for its value. Once it exists,
        // SetDefaults is not called from here again, so removing this key makes the next launch
        // reset every value.
        if (!PlayerPrefs.HasKey("IsFirstPLay"))
        {
            PlayerPrefs.SetInt("IsFirstPLay", 1);
            SetDefaults();
            Debug.Log("AAAAA");
        }
    }

    /// <summary>
    /// Overwrites every tracked key with its starting value. Because it is public, calling it later
    /// resets gold, high score, prices and character values to these numbers.
    /// </summary>
    public void SetDefaults()
    {
        PlayerPrefs.SetInt(SCORE_ENEMY, 1);
        PlayerPrefs.SetInt(SCORE_UP_TEXT_LEVEL, 1); 
        // This value and SPEED_BASE_CHANGE are stored as floats, and their getters and mutators
        // use the float calls to match.
        PlayerPrefs.SetFloat(SET_UP_VALUE_WIN, 10f);
        PlayerPrefs.SetInt(VALUE_LIMIT, 15);
        PlayerPrefs.SetInt(VALUE_A, 2);
        PlayerPrefs.SetInt(VALUE_B, 1);
        PlayerPrefs.SetInt(HEALTH_BOSS, 30);
        PlayerPrefs.SetInt(CHECK_BOSS, 1);
        PlayerPrefs.SetInt(HIGH_SCORE, 0);
        PlayerPrefs.SetInt(SCORE_GOLD, 0);
        PlayerPrefs.SetInt(SPEED_LV, 1);
        PlayerPrefs.SetInt(POWER_LV, 1);
        PlayerPrefs.SetInt(COIN_LV, 1);
        PlayerPrefs.SetFloat(SPEED_BASE_CHANGE, 1f);
        PlayerPrefs.SetInt(UP_LV_SPEED, 100);
        PlayerPrefs.SetInt(UP_LV_POWER, 100);
        PlayerPrefs.SetInt(UP_LV_COIN, 100);
        PlayerPrefs.SetInt(MONEY_GOLD, 0);
        PlayerPrefs.SetInt(MONEY_KC, 0);
        // Starting prices for the two buyable characters; UpBuyPlayer and UpBuyPlayer1 change them
        // only while they are above zero.
        PlayerPrefs.SetInt(MONEY_BUY_PLAYER, 8000);
        PlayerPrefs.SetInt(MONEY_BUY_PLAYER_1, 15000);
        PlayerPrefs.SetInt(CHANGE_PLAYER, 1);
        PlayerPrefs.SetInt(CHANGE_PLAYER_1, 1);
        PlayerPrefs.SetInt(CHANGE_PLAYER_FREE, 1);
        PlayerPrefs.SetInt(N, 0);
    }

    /// <summary>
    /// Every Up method follows this pattern of reading the value, adding data and writing it back:
    /// UpN(3) on a stored 0 leaves 3, and UpN(-1) then leaves 2.
    /// </summary>
    public void UpN(int data)
    {
        int n = GetN();
        n = n + data;
        PlayerPrefs.SetInt(N, n);

    }

    /// <summary>
    /// Returns 0 when the key is missing, which is also the value SetDefaults writes.
    /// </summary>
    public int GetN()
    {
        return PlayerPrefs.GetInt(N);
    }


    public void UpScoreGold(int data)
    {
        int scoreGold = GetScoreGold();
        scoreGold = scoreGold + data;
        PlayerPrefs.SetInt(SCORE_GOLD, scoreGold);
    }

    public int GetScoreGold()
    {
        return PlayerPrefs.GetInt(SCORE_GOLD);
    }

    /// <summary>
    /// Adds to the stored high score rather than comparing with it: with 120 stored,
    /// UpHighScore(50) stores 170.
    /// </summary>
    public void UpHighScore(int data)
    {
        int score = GetHighScore();
        score = score + data;
        PlayerPrefs.SetInt(HIGH_SCORE, score);
    }

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt(HIGH_SCORE);
    }

    public void UpValueCheckBoss(int data)
    {
        int valueCheckBoss = GetValueCheckBoss();
        valueCheckBoss = valueCheckBoss + data;
        PlayerPrefs.SetInt(CHECK_BOSS, valueCheckBoss);
    }
        
    public int GetValueCheckBoss()
    {
        return PlayerPrefs.GetInt(CHECK_BOSS);
    }

    public void UpValueScoreEnemy(int data)
    {
        int scoreEnemy = GetValueScoreEnemy();
        scoreEnemy = scoreEnemy + data;
        PlayerPrefs.SetInt(SCORE_ENEMY, scoreEnemy);
    }

    public int GetValueScoreEnemy()
    {
        return PlayerPrefs.GetInt(SCORE_ENEMY);
    }

    public void UpTextScoreUpLevel(int data)
    {
        int upText = GetTextScoreUpLevel();
        upText = upText + data;
        PlayerPrefs.SetInt(SCORE_UP_TEXT_LEVEL, upText);
    }

    public int GetTextScoreUpLevel()
    {
        return PlayerPrefs.GetInt(SCORE_UP_TEXT_LEVEL);
    }

    /// <summary>
    /// Subtracts data instead of adding it, unlike the other mutators: from the default 10,
    /// UpValueSetUpValueWin(0.5f) stores 9.5.
    /// </summary>
    public void UpValueSetUpValueWin(float data)
    {
        float setUpValueWin = GetValueSetUpValueWin();
        setUpValueWin = setUpValueWin - data;
        PlayerPrefs.SetFloat(SET_UP_VALUE_WIN, setUpValueWin);
    }

    public float GetValueSetUpValueWin()
    {
        return PlayerPrefs.GetFloat(SET_UP_VALUE_WIN);

    }

    public void UpValueScoreLimitEnemy(int data)
    {
        int valueScoreEnemy = GetValueScoreLimitEnemy();
        valueScoreEnemy = valueScoreEnemy + data;
        PlayerPrefs.SetInt(VALUE_LIMIT, valueScoreEnemy);
    }

    public int GetValueScoreLimitEnemy()
    {
        return PlayerPrefs.GetInt(VALUE_LIMIT);
    }

    public void UpValueA(int data)
    {
        int valueA = GetValueA();
        valueA = valueA + data;
        PlayerPrefs.SetInt(VALUE_A, valueA);
    }

    public int GetValueA()
    {
        return PlayerPrefs.GetInt(VALUE_A);
    }

    public void UpValueB(int data)
    {
        int valueB = GetValueB();
        valueB = valueB + data;
        PlayerPrefs.SetInt(VALUE_B, valueB);
    }

    public int GetValueB()
    {
        return PlayerPrefs.GetInt(VALUE_B);
    }

    /// <summary>
    /// Boss health starts at 30, so UpValueHealthBoss(10) after the defaults stores 40, which is
    /// read back through GetValueHealBoss.
    /// </summary>
    public void UpValueHealthBoss(int data)
    {
        int healthBoss = GetValueHealBoss();
        healthBoss = healthBoss + data;
        PlayerPrefs.SetInt(HEALTH_BOSS, healthBoss);
    }

    public int GetValueHealBoss()
    {
        return PlayerPrefs.GetInt(HEALTH_BOSS);
    }

    public void UpgradeSpeedLV(int data)
    {
        int speedLv = GetSpeedLV();
        speedLv = speedLv + data;
        PlayerPrefs.SetInt(SPEED_LV, speedLv);

    }
    public int GetSpeedLV()
    {
        return PlayerPrefs.GetInt(SPEED_LV);
    }

    public void UpgradeCoinLV(int data)
    {
        int coinLv = GetCoinLV();
        coinLv = coinLv + data;
        PlayerPrefs.SetInt(COIN_LV, coinLv);
    }
    public int GetCoinLV()
    {
        return PlayerPrefs.GetInt(COIN_LV);
    }

    public void UpgradePowerLV(int data)
    {
        int powerLv = GetPowerLV();
        powerLv = powerLv + data;
        PlayerPrefs.SetInt(POWER_LV, powerLv);
    }
    public int GetPowerLV()
    {
        return PlayerPrefs.GetInt(POWER_LV);
    }

    /// <summary>
    /// Float counterpart of the level mutators: starting from 1, UpgradeSpeedBaseLV(0.1f) stores
    /// about 1.1, within float precision.
    /// </summary>
    public void UpgradeSpeedBaseLV(float data)
    {
        float baseSpeed = GetSpeedBaseLV();
        baseSpeed = baseSpeed + data;
        PlayerPrefs.SetFloat(SPEED_BASE_CHANGE, baseSpeed);
    }

    public float GetSpeedBaseLV()
    {
        return PlayerPrefs.GetFloat(SPEED_BASE_CHANGE);
    }

    /// <summary>
    /// The UP_LV_* values start at 100 and change independently of the matching level, so raising
    /// SpeedLV leaves this value as it is.
    /// </summary>
    public void UpTextSpeedLV(int data)
    {
        int upLvSpeedText = GetTextSpeedLV();
        upLvSpeedText = upLvSpeedText + data;
        PlayerPrefs.SetInt(UP_LV_SPEED, upLvSpeedText);
    }

    public int GetTextSpeedLV()
    {
        return PlayerPrefs.GetInt(UP_LV_SPEED);
    }

    public void UpTextPowerLV(int data)
    {
        int upLvPowerText = GetTextPowerLV();
        upLvPowerText = upLvPowerText + data;
        PlayerPrefs.SetInt(UP_LV_POWER, upLvPowerText);
    }

    public int GetTextPowerLV()
    {
        return PlayerPrefs.GetInt(UP_LV_POWER);
    }

    public void UpTextCoinLV(int data)
    {
        int upLvCoinText = GetTextCoinLV();
        upLvCoinText = upLvCoinText + data;
        PlayerPrefs.SetInt(UP_LV_COIN, upLvCoinText);
    }

    public int GetTextCoinLV()
    {
        return PlayerPrefs.GetInt(UP_LV_COIN);
    }

    public void UpMoneyGold(int data)
    {
        int moneyGold = GetMoneyGold();
        moneyGold = moneyGold + data;
        PlayerPrefs.SetInt(MONEY_GOLD, moneyGold);
    }

    public int GetMoneyGold()
    {
        return PlayerPrefs.GetInt(MONEY_GOLD);
    }

    public void UpMoneyKC(int data)
    {
        int moneyKC = GetMoneyKC();
        moneyKC = moneyKC + data;
        PlayerPrefs.SetInt(MONEY_KC, moneyKC);
    }

    public int GetMoneyKC()
    {
        return PlayerPrefs.GetInt(MONEY_KC);
    }

    /// <summary>
    /// Adds data only while the stored price is above 0, and otherwise writes the old value back
    /// unchanged: 8000 with data -8000 gives 0, and later calls keep it at 0.
    /// </summary>
    public void UpBuyPlayer(int data)
    {
        int buyPlayer = GetBuyPlayer();
        if(buyPlayer > 0)
        {
            buyPlayer = buyPlayer + data;
        }
        
        PlayerPrefs.SetInt(MONEY_BUY_PLAYER, buyPlayer);
    }

    public int GetBuyPlayer()
    {
        return PlayerPrefs.GetInt(MONEY_BUY_PLAYER);
    }

    /// <summary>
    /// The second character's price follows the same rule: from 15000, UpBuyPlayer1(-15000) stores
    /// 0, and later calls leave it there.
    /// </summary>
    public void UpBuyPlayer1(int data)
    {
        int buyPlayer1 = GetBuyPlayer1();
        if (buyPlayer1 > 0)
        {
            buyPlayer1 = buyPlayer1 + data;
        }
        PlayerPrefs.SetInt(MONEY_BUY_PLAYER_1, buyPlayer1);
    }

    public int GetBuyPlayer1()
    {
        return PlayerPrefs.GetInt(MONEY_BUY_PLAYER_1);
    }

    /// <summary>
    /// Adds data with no guard, unlike the price mutators, so the stored value can pass zero in
    /// either direction.
    /// </summary>
    public void UpChangePlayer(int data)
    {
        int changePlayer = GetChangePlayer();
        changePlayer = changePlayer + data;
        PlayerPrefs.SetInt(CHANGE_PLAYER, changePlayer);
    }

    public int GetChangePlayer()
    {

        return PlayerPrefs.GetInt(CHANGE_PLAYER);
    }

    public void UpChangePlayer1(int data)
    {
        int changePlayer1 = GetChangePlayer1();
        changePlayer1 = changePlayer1 + data;
        PlayerPrefs.SetInt(CHANGE_PLAYER_1, changePlayer1);
    }

    public int GetChangePlayer1()
    {
        return PlayerPrefs.GetInt(CHANGE_PLAYER_1);
    }

    public void UpChangePlayerFree(int data)
    {
        int changePlayerFree = GetChangePlayerFree();
        changePlayerFree = changePlayerFree + data;
        PlayerPrefs.SetInt(CHANGE_PLAYER_FREE, changePlayerFree);
    }

    public int GetChangePlayerFree()
    {
        return PlayerPrefs.GetInt(CHANGE_PLAYER_FREE);
    }

}
