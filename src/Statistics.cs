/*
 * Tracks one game's kills, duration and money earned, and EndGame writes the records and running
 * totals to PlayerPrefs. Start snapshots the money balance, the start time and the stored records.
 * EndGame therefore compares against the records as they stood when the game began.
 */
using System;
using UnityEngine;

public class Statistics : MonoBehaviour
{
    public int KilledEnemiesInGame;
    int moneyInStart;
    float timeInStart;

    public int LongestGame;

    int tempKilledEnemiesInGame;
    int tempEarnedMoneyInGame;
    int tempLongestGame;

    void Start()
    {
        moneyInStart = PlayerPrefs.GetInt("Money");
        timeInStart = Time.time;

        tempKilledEnemiesInGame = PlayerPrefs.GetInt("MaxKilledEnemiesInGame", 0);
        tempEarnedMoneyInGame = PlayerPrefs.GetInt("MaxEarnedMoneyInGame", 0);
        tempLongestGame = PlayerPrefs.GetInt("LongestGame", 0);
    }

    private void Update()
    {
        // Seconds since this game's Start, rounded to whole seconds.
        LongestGame = Convert.ToInt32(Time.time - timeInStart);
    }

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

        // Earnings are the current balance minus the balance at Start: for example, 340 - 200 =
        // 140.
        if(PlayerPrefs.GetInt("Money") - moneyInStart > tempEarnedMoneyInGame)
        {
            PlayerPrefs.SetInt("MaxEarnedMoneyInGame", PlayerPrefs.GetInt("Money") - moneyInStart);
        }

        // This game's earnings are added to the running total whether or not they set a record.
        PlayerPrefs.SetInt("EarnedMoney", PlayerPrefs.GetInt("EarnedMoney", 0) + PlayerPrefs.GetInt("Money") - moneyInStart);
    }

    public void KillEnemy()
    {
        // Both the per-game count and the lifetime KilledEnemies total rise together.
        KilledEnemiesInGame += 1;

        PlayerPrefs.SetInt("KilledEnemies", PlayerPrefs.GetInt("KilledEnemies", 0) + 1);
    }
}
