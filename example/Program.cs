// The start: one scene of the game on the engine stand-in; each key=value argument is a saved preference.
using System;
using UnityEngine;
using UnityEngine.UI;

// Split('=', 2) cuts at the first '=' only, so "name=a=b" stores "a=b"; every argument needs an
// '=', because pair[1] is read without a check.
foreach (var pair in Array.ConvertAll(args, arg => arg.Split('=', 2)))
{
    // Numeric values are saved as ints and the rest as strings; GetInt on a key saved as a string
    // returns its default, so "Money=500" only counts as money while it parses.
    if (int.TryParse(pair[1], out var number)) PlayerPrefs.SetInt(pair[0], number);
    else PlayerPrefs.SetString(pair[0], pair[1]);
}

var spawner = new GameObject("Spawner").AddComponent<SpawnPlayer>();
spawner.transform.position = new Vector3 { x = 4, y = -2 };
var tanks = new[] { new GameObject("LightTank") { tag = "Player" }, new GameObject("HeavyTank") { tag = "Player" } };
// The prefabs are deactivated so that the tag lookup below skips them and finds only the spawned
// copy.
Array.ForEach(tanks, prefab => prefab.SetActive(false));
// Engine.Set writes private serialized fields by reflection, as a scene file would.
Engine.Set(spawner, "playerTanks", tanks);

var shieldLabel = new GameObject("ShieldStatus").AddComponent<Text>();
var shield = new GameObject("Shield").AddComponent<Shield>();
Engine.Set(shield, "shieldUI", new GameObject("ShieldUI"));
Engine.Set(shield, "shieldStatus", shieldLabel.gameObject);

var statistics = new GameObject("Statistics").AddComponent<Statistics>();

var label = new GameObject("PlayLabel").AddComponent<Text>();
var translate = label.gameObject.AddComponent<TranslateText>();
translate.TextRUS = "Играть";
translate.TextENG = "Play";

var unlock = new GameObject("UnlockDesertButton").AddComponent<UnlockMap>();
var cost = new GameObject("Cost").AddComponent<Text>();
cost.text = "100";
var noMoney = new GameObject("NoMoney").AddComponent<Text>();
var map = new GameObject("Desert").AddComponent<SelectLocation>();
Engine.Set(unlock, "cost", cost);
Engine.Set(unlock, "noMoney", noMoney);
Engine.Set(unlock, "unlockable", map.gameObject);

new GameObject("ShotFlash") { tag = "Effect" }.AddComponent<ShootEffect>();
var bullet = new GameObject("Bullet") { tag = "EnemyBullet" };
bullet.AddComponent<EnemyBullet>().dmg = 10;

// The first frame runs each behaviour's Start once, before its FixedUpdate and Update.
Engine.Frame();
var player = GameObject.FindGameObjectWithTag("Player");
Console.WriteLine($"Spawned tank: {player.name} at {player.transform.position}");
shield.Addition();
Engine.Frame();
Console.Write($"Shield: {shieldLabel.text}");
Engine.Trigger(shield.gameObject, bullet.AddComponent<Collider2D>());
Engine.Frame();
Console.WriteLine($", after the hit: {shieldLabel.text}");
Engine.Frame();
Engine.Frame();
// By now the flash has seen five frames, the count on which the tests expect it to be gone.
Console.WriteLine($"Shot flash gone: {GameObject.FindGameObjectWithTag("Effect") == null}");

// A kill, its reward, a minute of play.
statistics.KillEnemy();
PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 25);
// A 60-second frame moves Time.time on by a minute before EndGame records how long the game ran.
Engine.Frame(60);
statistics.EndGame();
foreach (var key in new[] { "KilledEnemies", "MaxKilledEnemiesInGame", "LongestGame", "MaxEarnedMoneyInGame", "EarnedMoney" })
    Console.Write($"{key}={PlayerPrefs.GetInt(key)} ");

// The cost label reads 100, and the tests show that a balance equal to the cost is refused, so the
// result depends on the Money argument plus the 25 added above.
unlock.TryUnlock();
Console.WriteLine($"\nUnlock [{noMoney.text}] money: {PlayerPrefs.GetInt("Money")}, map open: {map.isOpen}");
Console.Write($"Label: {label.text}");
if (translate.language == "ru") translate.SetLanguageToEnglish();
else translate.SetLanguageToRussian();
Engine.Frame();
Console.WriteLine($", after the language button: {label.text}");
