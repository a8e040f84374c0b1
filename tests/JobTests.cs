/*
 * xUnit tests drive the game scripts through Engine: each test builds objects, fills serialized
 * fields with Engine.Set, runs frames and asserts on saved preferences, label texts and active
 * flags. The scene, the started set and PlayerPrefs are static, so the constructor empties them
 * before every test. Time.time is not reset, and only the statistics test sets it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    public JobTests()
    {
        // xUnit creates a new instance for each test, so this runs before every one of them.
        Engine.Load();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Each call creates a fresh GameObject, which registers itself in the scene.
    /// </summary>
    static T Make<T>(string name = "") where T : Component, new() => new GameObject(name).AddComponent<T>();

    [Fact]
    public void SpawnsTheChosenTankAtTheSpawner()
    {
        PlayerPrefs.SetInt("Tank", 1);
        var spawner = Make<SpawnPlayer>();
        spawner.transform.position = new Vector3 { x = 3 };
        spawner.transform.rotation = new Quaternion { z = 1 };
        var prefab = new GameObject("Heavy") { tag = "Player" };
        prefab.SetActive(false);
        // Slot 0 is null and the saved Tank index 1 picks the inactive prefab, so the only active
        // Player found afterwards is the spawned copy.
        Engine.Set(spawner, "playerTanks", new[] { null, prefab });
        Engine.Frame();
        var tank = GameObject.FindGameObjectWithTag("Player").transform;
        Assert.Equal((spawner.transform.position, spawner.transform.rotation), (tank.position, tank.rotation));
    }

    static Shield MakeShield(out Text status, out GameObject ui)
    {
        // This stands in the scene as the player at x = 5, and the shield is expected to move
        // there.
        new GameObject("") { tag = "Player" }.transform.position = new Vector3 { x = 5 };
        ui = new GameObject("");
        ui.SetActive(false);
        status = Make<Text>();
        var shield = Make<Shield>();
        Engine.Set(shield, "shieldUI", ui);
        Engine.Set(shield, "shieldStatus", status.gameObject);
        Engine.Frame();
        return shield;
    }

    [Theory]
    [InlineData(false, 5, "100")]
    [InlineData(true, 3, "45")]
    public void AdditionRechargesAndShowsTheShieldThatFollowsThePlayer(bool storedZeros, int additions, string health)
    {
        // With nothing saved, five additions show "100"; with both keys saved as 0, three
        // additions show "45".
        if (storedZeros)
        {
            PlayerPrefs.SetInt("MaxShieldHealth", 0);
            PlayerPrefs.SetInt("ShieldAddition", 0);
        }
        var shield = MakeShield(out var status, out var ui);
        for (var i = 0; i < additions; i++) shield.Addition();
        Engine.Frame();
        Assert.Equal((true, health, 5f), (ui.activeSelf, status.text, shield.transform.position.x));
    }

    [Fact]
    public void ShieldAbsorbsBulletsAndHidesWhenEmptyOnceThePlayerIsFound()
    {
        var shield = MakeShield(out var status, out var ui);
        shield.Addition();
        var bullet = new GameObject("") { tag = "EnemyBullet" };
        bullet.AddComponent<EnemyBullet>().dmg = 30;
        // A bullet with 30 damage hits the shield once, after a single addition.
        Engine.Trigger(shield.gameObject, bullet.AddComponent<Collider2D>());
        Engine.Frame();
        // After the hit the status reads "-5" and the bullet is gone, yet the UI stays shown.
        Assert.Equal(("-5", null, true), (status.text, GameObject.FindGameObjectWithTag("EnemyBullet"), ui.activeSelf));
        // Only after FindPlayer and a frame do the shield and its UI hide, and the next Addition
        // shows both again without waiting for a frame.
        shield.FindPlayer();
        Engine.Frame();
        Assert.False(shield.gameObject.activeSelf || ui.activeSelf);
        shield.Addition();
        Assert.True(shield.gameObject.activeSelf && ui.activeSelf);
    }

    [Fact]
    public void ShotFlashIsDestroyedOnTheFifthPhysicsStep()
    {
        new GameObject("") { tag = "Effect" }.AddComponent<ShootEffect>();
        // Four frames leave the flash in place; the fifth removes it.
        for (var i = 0; i < 4; i++) Engine.Frame();
        Assert.NotNull(GameObject.FindGameObjectWithTag("Effect"));
        Engine.Frame();
        Assert.Null(GameObject.FindGameObjectWithTag("Effect"));
    }

    [Theory]
    [InlineData(0, 1, 2, 30)]
    [InlineData(99, 99, 99, 99)]
    public void StatisticsWriteOnlyTheRecordsThisGameBeats(int best, int kills, int longest, int earned)
    {
        var records = new[] { "MaxKilledEnemiesInGame", "LongestGame", "MaxEarnedMoneyInGame", "EarnedMoney" };
        foreach (var record in records) PlayerPrefs.SetInt(record, best);
        PlayerPrefs.SetInt("Money", 100);
        // The clock starts at 100 and two frames add 0.02 and 2 seconds, so the game lasts about 2
        // seconds, and Money rising from 100 to 130 earns 30.
        Time.time = 100;
        var statistics = Make<Statistics>();
        Engine.Frame();
        Engine.Frame(2);
        statistics.KillEnemy();
        Assert.Equal(1, PlayerPrefs.GetInt("KilledEnemies"));
        PlayerPrefs.SetInt("Money", 130);
        statistics.EndGame();
        // With records at 0, kills 1, length 2 and earnings 30 replace them; with records at 99
        // nothing is beaten and they stay. EarnedMoney gains 30 in both cases.
        Assert.Equal(new[] { kills, longest, earned, best + 30 }, records.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void LabelsFollowTheLanguageAndIgnoreAnUnknownOne()
    {
        var text = Make<Text>();
        var translate = text.gameObject.AddComponent<TranslateText>();
        translate.TextRUS = "ru";
        translate.TextENG = "en";
        Engine.Frame();
        Assert.Equal("en", text.text);
        translate.SetLanguageToRussian();
        Engine.Frame();
        Assert.Equal("ru", text.text);
        // An unknown language keeps the last text shown.
        PlayerPrefs.SetString("lang", "de");
        Engine.Frame();
        Assert.Equal("ru", text.text);
    }

    static UnlockMap MakeUnlock(out Text noMoney, out SelectLocation map)
    {
        // The map is named "Desert" because SelectLocation reads the saved flag stored under its
        // object's name.
        var unlock = Make<UnlockMap>("Button");
        var cost = Make<Text>();
        cost.text = "100";
        noMoney = Make<Text>();
        map = Make<SelectLocation>("Desert");
        Engine.Set(unlock, "cost", cost);
        Engine.Set(unlock, "noMoney", noMoney);
        Engine.Set(unlock, "unlockable", map.gameObject);
        Engine.Frame();
        return unlock;
    }

    [Fact]
    public void UnlockRefusesAnEqualBalanceThenBuysAMapThatStaysOpenOnLaterLoads()
    {
        PlayerPrefs.SetInt("Money", 100);
        PlayerPrefs.SetString("lang", "ru");
        var unlock = MakeUnlock(out var noMoney, out var map);
        unlock.TryUnlock();
        Assert.Equal(("Не хватает денег!", false), (noMoney.text, map.isOpen));
        // The refusal message is still shown 199 frames after the attempt, and the 200th frame
        // clears it.
        for (var i = 0; i < 199; i++) Engine.Frame();
        Assert.NotEmpty(noMoney.text);
        PlayerPrefs.SetInt("Money", 500);
        Engine.Frame();
        Assert.Empty(noMoney.text);
        unlock.TryUnlock();
        // Load clears the scene but keeps PlayerPrefs, so the rebuilt map reads its saved flag and
        // opens, the new button starts hidden, and Money is 500 − 100 = 400.
        Engine.Load();
        unlock = MakeUnlock(out _, out map);
        Assert.Equal((400, true, false), (PlayerPrefs.GetInt("Money"), map.isOpen, unlock.gameObject.activeSelf));
    }
}
