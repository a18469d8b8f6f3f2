/*
 * Runs the main menu scene. On Start it picks a theme, starts music, pulses the start and hint
 * buttons, and fills the name field, best score, coins, level and XP bar from the shared
 * UtilManager and saved PlayerPrefs. Handlers toggle and persist sound and music, slide the sound
 * and music buttons in or out, save the player name and switch language through LanguageManager.
 * iTween value tweens call the public Move and Fade methods by name on each update. StartGame
 * hides the menu, shows a random tip for three seconds, then loads GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class MainMenuManager : Singleton<MainMenuManager>
{
    public InputField NameInputField;
    public Button SoundButton;
    public Button MusicButton;
    public Sprite SoundOnImage;
    public Sprite SoundOffImage;
    public Sprite MusicOnImage;
    public Sprite MusicOffImage;
    public Sprite VibrationOnImage;
    public Sprite VibrationOffImage;
    public Button StartButton;
    public Button HintButton;
    public Button SettingsButton;

    public Button TurkishButton;
    public Button EnglishButton;
    public Button LanguageButton;
    public Button CloseLanguagePopupButton;

    public GameObject LanguagePopup;
    public Text LanguagePopupTitleText;
    public Text NameText;
    public Text UnderscoreText;
    public Text BestScoreText;
    public Text HintCountText;
    public Image Logo;

    public Image CoinBackground;
    public Image LevelBarBackground;

    public TextMeshProUGUI CoinAmountText;
    public TextMeshProUGUI LevelText;
    public Image LevelBarFill;

    public string[] Tips;
    public string[] EnglishTips;

    public Image TipBackground;
    public Image TipImageTurkish;
    public Image TipImageEnglish;
    public Text TipText;

    public GameObject CoinParticleSystemPrefab;

    /// <summary>
    /// Whether the sound and music buttons are expanded; only ShowHideButtons flips it, and it
    /// starts false to match the transparent buttons set in Start.
    /// </summary>
    private bool ShowingButtons = false;
    private int ScaleDirection = 1;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the device screen from dimming while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Singleton<ThemeManager>.Instance.PickRandomTheme();
        Singleton<AudioManager>.Instance.PlayMusic();

        // Both buttons start invisible, which matches the collapsed state that the first
        // ShowHideButtons call expands from.
        this.FadeSoundButton(0F);
        this.FadeMusicButton(0F);

        // Loops forever: the button grows over 0.8 seconds and then shrinks back.
        iTween.ScaleBy(this.StartButton.gameObject,
            iTween.Hash("amount", new Vector3(1.1F, 1.1F, 0F),
                        "time", 0.8F,
                        "looptype", iTween.LoopType.pingPong,
                        "easetype", iTween.EaseType.linear));

        iTween.ScaleBy(this.HintButton.gameObject,
            iTween.Hash("amount", new Vector3(1.1F, 1.1F, 0F),
                        "time", 0.8F,
                        "looptype", iTween.LoopType.pingPong,
                        "easetype", iTween.EaseType.linear));



        // A rewarded video must already be loaded for the hint button to work; nothing in this
        // class enables it again.
        if (!Singleton<AdManager>.Instance.IsRewardBasedVideoLoaded())
        {
            this.HintButton.interactable = false;
        }

        Singleton<UtilManager>.Instance.PlayerName = PlayerPrefs.GetString("playerName", string.Empty);

        

        this.NameInputField.placeholder.GetComponent<UnityEngine.UI.Text>().text = LanguageManager.Placeholder;

        // The saved name is only copied in when it is not empty, so the placeholder shows on a
        // first visit.
        if (!Singleton<UtilManager>.Instance.PlayerName.Equals(string.Empty))
        {
            this.NameInputField.text = Singleton<UtilManager>.Instance.PlayerName;
        }

        LanguagePopupTitleText.text = LanguageManager.LanguageText;
        this.SetBestScoreText(Singleton<UtilManager>.Instance.BestScore);
        this.SetCoinAmountText(Singleton<UtilManager>.Instance.CoinAmount);
        this.LevelText.text = Singleton<UtilManager>.Instance.Level.ToString();

        // The bar fill is a 36 pixel base plus up to 124 pixels in proportion to XP. Casting
        // XpPoints to float avoids integer division; for example 30 of 60 XP gives 62 + 36 = 98.
        float fillWidth = ((float) Singleton<UtilManager>.Instance.XpPoints) / Singleton<UtilManager>.Instance.RequiredXp * 124F;
        fillWidth += 36F;
        this.LevelBarFill.rectTransform.sizeDelta = new Vector2(fillWidth, this.LevelBarFill.rectTransform.sizeDelta.y);
        this.SetSoundButtonImage();
        this.SetMusicButtonImage();        
    }

    public void ShowRewardedAd()
    {
        // Disabled before the ad is shown so that repeated taps cannot request it again.
        this.HintButton.interactable = false;
        Singleton<AdManager>.Instance.ShowRewardBasedVideo();
    }


    public void OnNameChanged()
    {
        // Moves the underscore's x to the right edge of the name text's rect, so it follows the
        // typed text.
        this.UnderscoreText.rectTransform.anchoredPosition = new Vector2(this.NameText.rectTransform.rect.xMax, this.UnderscoreText.rectTransform.anchoredPosition.y);
    }

    /// <summary>
    /// Saves whatever the field holds, including an empty string, and flushes PlayerPrefs at once.
    /// </summary>
    public void OnEndEdit()
    {
        Singleton<UtilManager>.Instance.PlayerName = this.NameInputField.text;

        PlayerPrefs.SetString("playerName", Singleton<UtilManager>.Instance.PlayerName);
        PlayerPrefs.Save();
    }

    public void ShowHideButtons()
    {
        float SoundButtonAnchoredY = 0.0F;
        float MusicButtonAnchoredY = 0.0F;
        float Alpha = 1.0F;

        RectTransform SoundButtonRectTransform = this.SoundButton.GetComponent<RectTransform>();

        // When expanded the buttons sit at y 140 and 261 at full alpha. When collapsed both return
        // to y 34 at alpha 0.
        if (!this.ShowingButtons)
        {
            SoundButtonAnchoredY = 140.0F;
            MusicButtonAnchoredY = 261.0F;
            Alpha = 1F;
            this.ShowingButtons = true;
        }

        else
        {
            SoundButtonAnchoredY = 34F;
            MusicButtonAnchoredY = 34F;
            Alpha = 0F;
            this.ShowingButtons = false;
        }

        // Each update of this 0.3 second tween sends the interpolated Vector2 to MoveSoundButton
        // by name, so renaming that method stops the movement.
        iTween.ValueTo(SoundButtonRectTransform.gameObject, iTween.Hash(
            "from", SoundButtonRectTransform.anchoredPosition,
            "to", new Vector2(SoundButtonRectTransform.anchoredPosition.x, SoundButtonAnchoredY),
            "time", 0.3F,
            "onupdatetarget", this.gameObject,
            "onupdate", "MoveSoundButton",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        // The fade always starts from the opposite extreme (0 to 1 when showing, 1 to 0 when
        // hiding), not from the current alpha.
        iTween.ValueTo(SoundButtonRectTransform.gameObject, iTween.Hash(
            "from", 1F - Alpha,
            "to", Alpha,
            "time", 0.3F,
            "onupdatetarget", this.gameObject,
            "onupdate", "FadeSoundButton"
        ));
        RectTransform MusicButtonRectTransform = this.MusicButton.GetComponent<RectTransform>();

        iTween.ValueTo(MusicButtonRectTransform.gameObject, iTween.Hash(
            "from", MusicButtonRectTransform.anchoredPosition,
            "to", new Vector2(MusicButtonRectTransform.anchoredPosition.x, MusicButtonAnchoredY),
            "time", 0.3F,
            "onupdatetarget", this.gameObject,
            "onupdate", "MoveMusicButton",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        iTween.ValueTo(MusicButtonRectTransform.gameObject, iTween.Hash(
            "from", 1F - Alpha,
            "to", Alpha,
            "time", 0.3F,
            "onupdatetarget", this.gameObject,
            "onupdate", "FadeMusicButton"
        ));

    }


    /// <summary>
    /// SwitchSound does not call this, so the sprite changes only when this method is invoked on
    /// its own.
    /// </summary>
    public void SetSoundButtonImage()
    {
        if (Singleton<AudioManager>.Instance.SoundOn)
        {
            this.SoundButton.image.sprite = this.SoundOnImage;
        }

        else
        {
            this.SoundButton.image.sprite = this.SoundOffImage;
        }
    }

    public void SetMusicButtonImage()
    {
        if (Singleton<AudioManager>.Instance.MusicOn)
        {
            this.MusicButton.image.sprite = this.MusicOnImage;
        }

        else
        {
            this.MusicButton.image.sprite = this.MusicOffImage;
        }
    }

    /// <summary>
    /// Callback for the position tween in ShowHideButtons; it overwrites anchoredPosition on every
    /// tween update.
    /// </summary>
    public void MoveSoundButton(Vector2 pos)
    {
        this.SoundButton.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    public void MoveMusicButton(Vector2 pos)
    {
        this.MusicButton.GetComponent<RectTransform>().anchoredPosition = pos;
    }

    /// <summary>
    /// Keeps the rgb values and replaces only alpha; used by Start and by the fade tween.
    /// </summary>
    public void FadeSoundButton(float alpha)
    {
        Color currentColor = this.SoundButton.image.color;
        this.SoundButton.image.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
    }

    public void FadeMusicButton(float alpha)
    {
        Color currentColor = this.MusicButton.image.color;
        this.MusicButton.image.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
    }

    public void StartGame()
    {
        // The scene change happens inside ShowTip after its delay, not here.
        this.StartCoroutine(ShowTip());
    }

    public void SetBestScoreText(int score)
    {
        this.BestScoreText.text = LanguageManager.BestScore + ": " + score;
    }

    public void SetCoinAmountText(int coinAmount)
    {
        this.CoinAmountText.text = coinAmount.ToString();
    }

    /// <summary>
    /// Doubles the scale and ping-pongs back over one second, repeating.
    /// </summary>
    public void StartButtonAnimation()
    {
        iTween.ScaleBy(this.StartButton.gameObject,
            iTween.Hash("amount", new Vector3(2F, 2F, 2F),
                        "time", 1,
                        "looptype", iTween.LoopType.pingPong
            )
        );
    }

    /// <summary>
    /// Spawns a copy of the coin particle prefab and plays it. It queues the coin sound and counts
    /// the displayed number from startAmount up to startAmount + amount over one second; for
    /// example 1200 plus 500 ends at 1700.
    /// </summary>
    public void AnimateCoinIncrease(int startAmount, int amount)
    {
        GameObject copy = GameObject.Instantiate(this.CoinParticleSystemPrefab);
        ParticleSystem particles = copy.GetComponent<ParticleSystem>();

        particles.Play();
        StartCoroutine(PlayAudioCoroutine());

        int finalAmount = startAmount + amount;
        // The tween runs on the LevelBarFill object, but its updates go to ChangeCoinAmountText on
        // this object.
        iTween.ValueTo(this.LevelBarFill.gameObject, iTween.Hash(
            "from", startAmount,
            "to", finalAmount,
            "time", 1F,
            "onupdatetarget", this.gameObject,
            "onupdate", "ChangeCoinAmountText",
            "easetype", iTween.EaseType.easeInOutQuad
        ));
    }

    private void ChangeCoinAmountText(float newAmount)
    {
        // The tweened value is a float, so it is truncated to a whole number for display.
        this.CoinAmountText.text = ((int)newAmount).ToString();
    }

    /// <summary>
    /// Plays the coin sound one frame after the particles start.
    /// </summary>
    private IEnumerator PlayAudioCoroutine()
    {
        // wait one frame with yield
        yield return null;
        Singleton<AudioManager>.Instance.PlayCoinSound();
    }

    /// <summary>
    /// Flips the shared SoundOn flag and persists it as 0 or 1 under "soundOn".
    /// </summary>
    public void SwitchSound()
    {
        if (Singleton<AudioManager>.Instance.SoundOn)
        {
            Singleton<AudioManager>.Instance.SoundOn = false;
            PlayerPrefs.SetInt("soundOn", 0);
        }

        else
        {
            Singleton<AudioManager>.Instance.SoundOn = true;
            PlayerPrefs.SetInt("soundOn", 1);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlike SwitchSound, this also stops or restarts BackgroundAudio at once, and it persists the
    /// flag under "musicOn".
    /// </summary>
    public void SwitchMusic()
    {
        if (Singleton<AudioManager>.Instance.MusicOn)
        {
            Singleton<AudioManager>.Instance.MusicOn = false;
            Singleton<AudioManager>.Instance.BackgroundAudio.Stop();
            PlayerPrefs.SetInt("musicOn", 0);

        }

        else
        {
            Singleton<AudioManager>.Instance.MusicOn = true;
            Singleton<AudioManager>.Instance.BackgroundAudio.Play();
            PlayerPrefs.SetInt("musicOn", 1);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Tips and EnglishTips must not be empty. The int form of Random.Range excludes Length, so
    /// with four tips the index is 0 to 3.
    /// </summary>
    IEnumerator ShowTip()
    {
        this.HideUIElements();

        this.TipBackground.gameObject.SetActive(true);

        if (LanguageManager.IsTurkish())
        {
            this.TipImageTurkish.gameObject.SetActive(true);
            int random = UnityEngine.Random.Range(0, Tips.Length);
            this.TipText.text = Tips[random];
        }

        else
        {
            this.TipImageEnglish.gameObject.SetActive(true);
            int random = UnityEngine.Random.Range(0, EnglishTips.Length);
            this.TipText.text = EnglishTips[random];
        }

        yield return new WaitForSeconds(3F);

        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// The tip background and tip images are not in this list, so they stay visible while ShowTip
    /// runs.
    /// </summary>
    private void HideUIElements()
    {
        this.StartButton.gameObject.SetActive(false);
        this.HintButton.gameObject.SetActive(false);
        this.BestScoreText.gameObject.SetActive(false);
        this.NameInputField.gameObject.SetActive(false);
        this.SoundButton.gameObject.SetActive(false);
        this.MusicButton.gameObject.SetActive(false);
        this.SettingsButton.gameObject.SetActive(false);
        this.CoinBackground.gameObject.SetActive(false);
        this.LevelBarBackground.gameObject.SetActive(false);
        this.Logo.gameObject.SetActive(false);
        this.LanguageButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Marks the current language's button green and the other white before showing the popup.
    /// </summary>
    public void LanguageButtonClick()
    {
        this.LanguagePopup.SetActive(true);

        if (LanguageManager.IsTurkish())
        {
            this.TurkishButton.image.color = Color.green;
            this.EnglishButton.image.color = Color.white;
        }

        else if (LanguageManager.IsEnglish())
        {
            this.TurkishButton.image.color = Color.white;
            this.EnglishButton.image.color = Color.green;
        }
    }

    /// <summary>
    /// Only the popup title is refreshed here; the best score and placeholder are updated in
    /// CloseLanguagePopupButtonClick.
    /// </summary>
    public void TurkishButtonClick()
    {
        LanguageManager.SetTurkishLanguage();
        this.TurkishButton.image.color = Color.green;
        this.EnglishButton.image.color = Color.white;
        LanguagePopupTitleText.text = LanguageManager.LanguageText;

        // Saved as "Turkish", the exact string KochavaSceneScript compares against on the next
        // launch.
        PlayerPrefs.SetString("language", "Turkish");
        PlayerPrefs.Save();
    }

    public void EnglishButtonClick()
    {
        LanguageManager.SetEnglishLanguage();
        this.EnglishButton.image.color = Color.green;
        this.TurkishButton.image.color = Color.white;
        LanguagePopupTitleText.text = LanguageManager.LanguageText;
        // Any value other than "Turkish" loads as English, so this string only needs to differ
        // from it.
        PlayerPrefs.SetString("language", "English");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Refreshes only the best score text and the name placeholder; other labels set in Start keep
    /// the previous language.
    /// </summary>
    public void CloseLanguagePopupButtonClick()
    {
        this.LanguagePopup.gameObject.SetActive(false);
        this.SetBestScoreText(Singleton<UtilManager>.Instance.BestScore);
        this.NameInputField.placeholder.GetComponent<UnityEngine.UI.Text>().text = LanguageManager.Placeholder;

               
    }
}
