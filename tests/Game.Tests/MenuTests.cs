/*
 * Checks choices that must last across a restart (language and name), the fallback to the device
 * language, the analytics session report on focus loss, and quitting with the back key. Restart
 * resets the loop without clearing the saved preferences and loads KochavaScene for two frames.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : PlayerTest
{
    private static void Restart()
    {
        PlayerLoop.Reset();
        // The static language is set to English first, so a Turkish result after loading must come
        // from the saved choice or from the device language.
        LanguageManager.SetEnglishLanguage();
        SceneManager.LoadScene("KochavaScene");
        PlayerLoop.RunFrame();
        PlayerLoop.RunFrame();
    }

    [Fact]
    public void TheChosenLanguageAndNameAreShownSavedAndRestoredAtTheNextStart()
    {
        OpenMainMenu();
        Run("click LanguageButton", "click TurkishButton");
        Assert.Equal("Dil", MainMenuManager.Instance.LanguagePopupTitleText.text);
        Run("click CloseLanguagePopupButton", "type ALİ");
        // The placeholder is in Turkish, and the name typed with a dotted İ comes back unchanged
        // after the restart.
        Assert.Equal("İSİM YAZ", ((Text)MainMenuManager.Instance.NameInputField.placeholder).text);
        Assert.Equal("En yüksek: 0", MainMenuManager.Instance.BestScoreText.text);

        Restart();
        Assert.True(LanguageManager.IsTurkish());
        // The loading image with the Turkish name shows that the loading scene already follows the
        // restored language.
        Assert.True(GameObject.Find("YukleniyorImage") != null);
        Run("wait 0.5");
        Assert.Equal("ALİ", MainMenuManager.Instance.NameInputField.text);
    }

    [Fact]
    public void WithNoSavedLanguageTheDeviceLanguageDecides()
    {
        // LANG is saved and put back in finally, so later tests see the original environment.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            Environment.SetEnvironmentVariable("LANG", "tr_TR.UTF-8");
            Restart();
            Assert.True(LanguageManager.IsTurkish());
            // A device language other than Turkish, here German, falls back to English.
            Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
            Restart();
            Assert.True(LanguageManager.IsEnglish());
            Assert.True(GameObject.Find("LoadingImage") != null);
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void LosingFocusReportsTheWholeSecondsSinceFocusWasLastGained()
    {
        OpenMainMenu();
        // sessionLength counts whole seconds since focus was last gained. 2.5 s gives 2. After
        // focus returns, the 3 s before it no longer count, so 1.2 s gives 1.
        Assert.Contains("[analytics] sessionEnded {\"sessionLength\":2}", Printed("wait 2.5", "focus off"));
        Assert.Contains("[analytics] sessionEnded {\"sessionLength\":1}", Printed("wait 3", "focus on", "wait 1.2", "focus off"));
    }

    [Fact]
    public void BackQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        OpenMainMenu();
        Run("key escape");
        // The handler comes off the static event before the assert, so a failing assert leaves it
        // detached.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
