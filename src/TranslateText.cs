/*
 * Sets this object's Text to the Russian or English string according to the lang preference. The
 * preference is reread every frame, so a language switch updates every such label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateText : MonoBehaviour
{
    public string TextRUS;
    public string TextENG;

    public string language;

    private void Update()
    {
        // A value other than ru or en leaves the text unchanged.
        language = PlayerPrefs.GetString("lang", "en");

        if (language == "ru")
        {
            transform.GetComponent<Text>().text = TextRUS;
        }

        if(language == "en")
        {
            transform.GetComponent<Text>().text = TextENG;
        }
    }

    public void SetLanguageToRussian()
    {
        PlayerPrefs.SetString("lang", "ru");
        language = "ru";
    }

    public void SetLanguageToEnglish()
    {
        PlayerPrefs.SetString("lang", "en");
        language = "en";
    }
}
