/*
 * Lets the player buy a location, paying the price shown on the cost label from the Money
 * preference. A purchase stores 1 under both this object's name and the location's name. Start
 * then hides this object in later sessions.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UnlockMap : MonoBehaviour
{
    [SerializeField] Text cost;
    [SerializeField] Text noMoney;
    [SerializeField] GameObject unlockable;

    int frame;

    public int money;
    public bool unlock;

    void Start()
    {
        if(PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            unlock = true;
        }

        if (unlock)
        {
            gameObject.SetActive(false);
        }
    }
    void Update()
    {
        frame++;

        money = PlayerPrefs.GetInt("Money");

        // The not-enough-money message is cleared roughly every 200 frames.
        if (frame > 200)
        {
            frame = 0;
            noMoney.text = string.Empty;
        }
    }

    public void TryUnlock()
    {
        // The balance must be strictly greater than the price, so a price of 100 is refused with
        // exactly 100 money.
        if(Convert.ToInt32(cost.text) < money)
        {
            noMoney.text = string.Empty;
            money -= Convert.ToInt32(cost.text);
            PlayerPrefs.SetInt("Money", money);
            unlockable.GetComponent<SelectLocation>().isOpen = true;
            PlayerPrefs.SetInt(unlockable.gameObject.name, 1);
            PlayerPrefs.SetInt(gameObject.name, 1);
            gameObject.SetActive(false); 
        }
        else
        {
            if(PlayerPrefs.GetString("lang") == "ru")
            {
                noMoney.text = "Не хватает денег!";
            }
            else
            {
                noMoney.text = "Not enough money!";
            }
        }
         
    }
}
