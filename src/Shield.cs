/*
 * Keeps a shield on the player that absorbs enemy bullets and shows its remaining points in a UI
 * text. Addition tops the points up to a cap loaded from PlayerPrefs. Update hides the shield once
 * points reach zero, but only after FindPlayer has been called.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    [SerializeField] private GameObject player;
    [SerializeField] private GameObject shieldUI;
    [SerializeField] private GameObject shieldStatus;

    private int shieldHealth;

    public int maxShieldHealth;
    public int shieldAddition;
    public bool playerFinded;

    private void Start()
    {
        // A stored 0 falls back to 50; with no key saved, the default of 100 is used.
        maxShieldHealth = PlayerPrefs.GetInt("MaxShieldHealth", 100);
        
        if (maxShieldHealth == 0)
        {
            maxShieldHealth = 50;
        }

        shieldAddition = PlayerPrefs.GetInt("ShieldAddition", 25);

        if (shieldAddition == 0)
        {
            shieldAddition = 15;
        }   
    }
    private void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // The shield is re-centred on the Player-tagged object every frame.
        transform.position = player.transform.position;

        shieldStatus.GetComponent<UnityEngine.UI.Text>().text = shieldHealth.ToString() ;
        
        if(shieldHealth > 0)
        {
            shieldUI.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        // Until FindPlayer sets playerFinded, an empty shield stays visible.
        if (shieldHealth <= 0 && playerFinded)
        {
            shieldUI.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    public void Addition()
    {
        if(shieldHealth <= 0)
        {
            gameObject.SetActive(true);
            shieldUI.SetActive(true);
        }

        shieldHealth += shieldAddition;

        // Example with the default cap: 90 + 25 = 115 is clamped to 100.
        if(shieldHealth > maxShieldHealth)
        {
            shieldHealth = maxShieldHealth;
        }
    }
    private void OnTriggerEnter2D(Collider2D hit)
    {
        if(hit.gameObject.tag == "EnemyBullet")
        {
            // Damage can push the value below zero; Update treats any value at or below 0 as
            // empty.
            shieldHealth -= hit.gameObject.GetComponent<EnemyBullet>().dmg;
            hit.gameObject.GetComponent<EnemyBullet>().Death();
        }
    }

    public void FindPlayer()
    {
        playerFinded = true;
    }
}
