/*
 * Keeps the game language in one static field and returns UI strings for it. Every property checks
 * only for Turkish and returns English otherwise. KochavaSceneScript and MainMenuManager set the
 * language. Text is chosen when a property is read, so a label that was already assigned keeps its
 * old wording until code writes it again.
 */
using UnityEngine;

public static class LanguageManager
{
    public enum Language
    {
        Turkish,
        English
    };

    /// <summary>
    /// Never initialised here, so it defaults to Turkish, the first enum member, until a Set method
    /// runs.
    /// </summary>
    public static Language GameLanguage;

    public static void SetTurkishLanguage()
    {
        GameLanguage = Language.Turkish;
    }

    public static void SetEnglishLanguage()
    {
        GameLanguage = Language.English;
    }

    /// <summary>
    /// With only two members, exactly one of IsTurkish and IsEnglish returns true.
    /// </summary>
    public static bool IsTurkish()
    {
        return GameLanguage == Language.Turkish;
    }

    public static bool IsEnglish()
    {
        return GameLanguage == Language.English;
    }

    public static string Continue
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "DEVAM";
            }

            else
            {
                return "CONTINUE";
            }
        }
    }

    public static string FoundWords
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "BULUNAN KELİMELER";
            }

            else
            {
                return "FOUND WORDS";
            }
        }
    }

    public static string TimeIsUp
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "SÜRE DOLDU";
            }

            else
            {
                return "TIME IS UP";
            }
        }
    }

    public static string Words
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "KELİMELER";
            }

            else
            {
                return "WORDS";
            }
        }
    }

    public static string Coin
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "ALTIN";
            }

            else
            {
                return "COIN";
            }
        }
    }

    public static string Hint
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "İPUCU";
            }

            else
            {
                return "HINT";
            }
        }
    }

    /// <summary>
    /// Mixed case, unlike most labels; SetBestScoreText appends ": " and the score, giving for
    /// example "Best: 120".
    /// </summary>
    public static string BestScore
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "En yüksek";
            }

            else
            {
                return "Best";
            }
        }
    }

    /// <summary>
    /// MainMenuManager writes this into the language popup title on Start and after each language
    /// button click.
    /// </summary>
    public static string LanguageText
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "Dil";
            }

            else
            {
                return "Language";
            }
        }
    }

    public static string AskToContinue
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "Devam etmek ister misin?";
            }

            else
            {
                return "Do you want to continue?";
            }
        }
    }

    /// <summary>
    /// Written into the name field's placeholder on Start and again when the language popup closes.
    /// </summary>
    public static string Placeholder
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "İSİM YAZ";
            }

            else
            {
                return "TYPE YOUR NAME";
            }
        }
    }


    /// <summary>
    /// Returns TRWords or ENWords, so a language switch changes this value for any later reader.
    /// </summary>
    public static string FolderName
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "TRWords";
            }

            else
            {
                return "ENWords";
            }
        }
    }

    /// <summary>
    /// Same pattern as the other properties: Turkish text only when GameLanguage is Turkish,
    /// English in every other case.
    /// </summary>
    public static string Guest
    {
        get
        {
            if (GameLanguage == Language.Turkish)
            {
                return "Misafir";
            }

            else
            {
                return "Guest";
            }
        }
    }
}
