/*
 * Startup scene that restores the saved language, or picks one from the device language when none
 * is saved. It then shows the matching loading image and loads MainMenuScene after a short
 * coroutine delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KochavaSceneScript : MonoBehaviour
{
    public GameObject YukleniyorImage;
    public GameObject LoadingImage;
    void Start()
    {
        string lastLanguage = PlayerPrefs.GetString("language", string.Empty);

        // Empty is the default passed to GetString, so a first launch with no saved key falls back
        // to the system language.
        if (lastLanguage.Equals(string.Empty))
        {
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                LanguageManager.SetTurkishLanguage();
            }
            else
            {
                LanguageManager.SetEnglishLanguage();
            }
        }

        else
        {
            // Any saved value other than "Turkish" selects English.
            if (lastLanguage.Equals("Turkish"))
            {
                LanguageManager.SetTurkishLanguage();
            }
            else
            {
                LanguageManager.SetEnglishLanguage();
            }
        }

        if (LanguageManager.IsTurkish())
        {
            YukleniyorImage.SetActive(true);
        }

        else
        {
            LoadingImage.SetActive(true);
        }
        StartCoroutine(OpenMainMenu());
    }
    void Update()
    {
        
    }

    public IEnumerator OpenMainMenu()
    {
        // WaitForSeconds uses scaled time, so the 0.3 second wait stretches if timeScale is
        // lowered.
        yield return new WaitForSeconds(0.3F);

        SceneManager.LoadScene("MainMenuScene");
    }
}
