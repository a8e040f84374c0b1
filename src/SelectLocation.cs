using UnityEngine;

public class SelectLocation : MonoBehaviour
{
    public bool isOpen;

    void Start()
    {
        // UnlockMap flags a bought map by this object's name.
        if(PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            isOpen = true;
        }
    }
}
