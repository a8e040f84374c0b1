using System;
using UnityEngine;

public class Statistics : MonoBehaviour
{
    public int KilledEnemiesInGame;
    int moneyInStart;

    public int LongestGame;

    int tempKilledEnemiesInGame;
    int tempEarnedMoneyInGame;
    int tempLongestGame;

    void Start()
    {
        moneyInStart = PlayerPrefs.GetInt("Money");

        tempKilledEnemiesInGame = PlayerPrefs.GetInt("MaxKilledEnemiesInGame", 0);
        tempEarnedMoneyInGame = PlayerPrefs.GetInt("MaxEarnedMoneyInGame", 0);
        tempLongestGame = PlayerPrefs.GetInt("LongestGame", 0);
    }

    private void Update()
    {
        // Time.time counts seconds since the application started, rounded to whole seconds.
        LongestGame = Convert.ToInt32(Time.time);
    }

    /// <summary>
    /// Each record is written only when this game beats the stored best loaded in Start.
    /// </summary>
    public void EndGame()
    {
        if(KilledEnemiesInGame > tempKilledEnemiesInGame)
        {
            PlayerPrefs.SetInt("MaxKilledEnemiesInGame", KilledEnemiesInGame);
        }

        if(LongestGame > tempLongestGame)
        {
            PlayerPrefs.SetInt("LongestGame", LongestGame);
        }

        if(PlayerPrefs.GetInt("Money") - moneyInStart > tempEarnedMoneyInGame)
        {
            PlayerPrefs.SetInt("MaxEarnedMoneyInGame", PlayerPrefs.GetInt("Money") - moneyInStart);
        }

        // Adds the whole current balance, not just this game's earnings, to the EarnedMoney total.
        PlayerPrefs.SetInt("EarnedMoney", PlayerPrefs.GetInt("EarnedMoney", 0) + PlayerPrefs.GetInt("Money"));
    }

    public void KillEnemy()
    {
        KilledEnemiesInGame += 1;

        // The lifetime kill count is written immediately, independent of EndGame.
        PlayerPrefs.SetInt("KilledEnemies", PlayerPrefs.GetInt("KilledEnemies", 0) + 1);
    }
}
