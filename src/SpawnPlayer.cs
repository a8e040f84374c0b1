/*
 * Spawns the tank prefab whose index is stored under Tank, at this transform.
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    [SerializeField] private GameObject[] playerTanks;

    void Start()
    {
        int i = PlayerPrefs.GetInt("Tank", 0);

        Instantiate(playerTanks[i], transform.position, transform.rotation);
    }
}
