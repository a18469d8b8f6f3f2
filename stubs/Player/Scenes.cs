// Stand-in for the game's four Unity scenes: each builder makes the objects that the scene's scripts reference, with blank placeholder art, and sets their fields as the editor would.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.RegisterScene("KochavaScene", BuildKochavaScene);
        PlayerLoop.RegisterScene("MainMenuScene", BuildMainMenuScene);
        PlayerLoop.RegisterScene("GameScene", BuildGameScene);
        PlayerLoop.RegisterScene("ResultScene", BuildResultScene);
    }

    private static void BuildKochavaScene()
    {
        var script = Make("KochavaSceneScript").AddComponent<KochavaSceneScript>();
        script.YukleniyorImage = Make<Image>("YukleniyorImage", active: false).gameObject;
        script.LoadingImage = Make<Image>("LoadingImage", active: false).gameObject;
    }

    private static void BuildMainMenuScene()
    {
        Make("UtilManager").AddComponent<UtilManager>();
        var themeManager = Make("ThemeManager").AddComponent<ThemeManager>();
        themeManager.Themes = new Theme[]
        {
            MakeTheme<IceTheme>(themeManager.transform, 0f),
            MakeTheme<MountainTheme>(themeManager.transform, 0.1f),
            MakeTheme<StarTheme>(themeManager.transform, 0.2f),
        };
        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.BackgroundAudio = Make<AudioSource>("BackgroundAudio", audio.transform);
        audio.BackgroundAudio.clip = new AudioClip { name = "Music" };
        audio.EffectsAudio = Make<AudioSource>("EffectsAudio", audio.transform);
        audio.LetterClips = new AudioClip[6];
        for (int i = 0; i < 6; i++) audio.LetterClips[i] = new AudioClip { name = "Letter" + i };
        audio.HintClip = new AudioClip { name = "Hint" };
        audio.CoinClip = new AudioClip { name = "Coin" };
        audio.TadaaClip = new AudioClip { name = "Tadaa" };
        audio.TenSecondsWarningClip = new AudioClip { name = "TenSecondsWarning" };
        audio.CorrectClip = new AudioClip { name = "Correct" };
        audio.AlreadyFoundClip = new AudioClip { name = "AlreadyFound" };
        audio.WrongClip = new AudioClip { name = "Wrong" };
        audio.ShuffleClip = new AudioClip { name = "Shuffle" };
        audio.CountdownClip = new AudioClip { name = "Countdown" };
        Make("AdManager").AddComponent<AdManager>();

        var menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        menu.Logo = Make<Image>("Logo");
        menu.BestScoreText = Make<Text>("BestScoreText");
        menu.NameInputField = Make<InputField>("NameInputField");
        menu.NameInputField.image = menu.NameInputField.gameObject.AddComponent<Image>();
        menu.NameText = menu.NameInputField.textComponent = Make<Text>("NameText", menu.NameInputField.transform);
        menu.NameInputField.placeholder = Make<Text>("Placeholder", menu.NameInputField.transform);
        menu.UnderscoreText = Make<Text>("UnderscoreText", menu.NameInputField.transform);
        menu.UnderscoreText.text = "_";
        // In a Unity scene these events would be wired in the editor; here the listeners are added
        // in code, and the Player's type command raises both of them.
        menu.NameInputField.onValueChanged.AddListener(_ => menu.OnNameChanged());
        menu.NameInputField.onEndEdit.AddListener(_ => menu.OnEndEdit());
        menu.CoinBackground = Make<Image>("CoinBackground");
        menu.CoinAmountText = Make<TextMeshProUGUI>("CoinAmountText", menu.CoinBackground.transform);
        menu.LevelBarBackground = Make<Image>("LevelBarBackground");
        menu.LevelBarFill = Make<Image>("LevelBarFill", menu.LevelBarBackground.transform);
        menu.LevelBarFill.rectTransform.sizeDelta = new Vector2(36, 24);
        menu.LevelText = Make<TextMeshProUGUI>("LevelText", menu.LevelBarBackground.transform);
        menu.StartButton = MakeButton("StartButton", menu.StartGame);
        menu.HintButton = MakeButton("HintButton", menu.ShowRewardedAd);
        menu.HintCountText = Make<Text>("HintCountText", menu.HintButton.transform);
        menu.SettingsButton = MakeButton("SettingsButton", menu.ShowHideButtons);
        menu.SoundButton = MakeButton("SoundButton", menu.SwitchSound, menu.SetSoundButtonImage);
        menu.MusicButton = MakeButton("MusicButton", menu.SwitchMusic, menu.SetMusicButtonImage);
        menu.SoundButton.transform.localPosition = menu.MusicButton.transform.localPosition = new Vector3(34, 34);
        menu.SoundOnImage = new Sprite { name = "SoundOn" };
        menu.SoundOffImage = new Sprite { name = "SoundOff" };
        menu.MusicOnImage = new Sprite { name = "MusicOn" };
        menu.MusicOffImage = new Sprite { name = "MusicOff" };
        menu.VibrationOnImage = new Sprite { name = "VibrationOn" };
        menu.VibrationOffImage = new Sprite { name = "VibrationOff" };
        menu.LanguageButton = MakeButton("LanguageButton", menu.LanguageButtonClick);
        menu.LanguagePopup = Make("LanguagePopup", active: false);
        menu.LanguagePopupTitleText = Make<Text>("LanguagePopupTitleText", menu.LanguagePopup.transform);
        menu.TurkishButton = MakeButton("TurkishButton", menu.TurkishButtonClick);
        menu.EnglishButton = MakeButton("EnglishButton", menu.EnglishButtonClick);
        menu.CloseLanguagePopupButton = MakeButton("CloseLanguagePopupButton", menu.CloseLanguagePopupButtonClick);
        menu.TurkishButton.transform.SetParent(menu.LanguagePopup.transform);
        menu.EnglishButton.transform.SetParent(menu.LanguagePopup.transform);
        menu.CloseLanguagePopupButton.transform.SetParent(menu.LanguagePopup.transform);
        menu.TipBackground = Make<Image>("TipBackground", active: false);
        menu.TipImageTurkish = Make<Image>("TipImageTurkish", menu.TipBackground.transform, false);
        menu.TipImageEnglish = Make<Image>("TipImageEnglish", menu.TipBackground.transform, false);
        menu.TipText = Make<Text>("TipText", menu.TipBackground.transform);
        menu.Tips = new[]
        {
            "Harflerin üzerinde parmağını kaydırarak kelime bul.",
            "Takıldığında ipucu bir harfi açar.",
            "Karıştır düğmesi harflerin yerini değiştirir.",
        };
        menu.EnglishTips = new[]
        {
            "Drag across the letters to find a word.",
            "Stuck? A hint opens one letter.",
            "Shuffle moves the letters around.",
        };
        menu.CoinParticleSystemPrefab = MakePrefab<ParticleSystem>("CoinParticleSystem").gameObject;
    }

    private static void BuildGameScene()
    {
        // No MainCamera tag is set, which Unity's Camera.main would need; this stub's Camera.main
        // finds the camera by its type alone.
        var camera = Make<Camera>("Main Camera");
        // With the stub's fixed 1080x1920 screen and the camera at the origin, a size of 160 shows
        // y from -160 to 160 and x from -90 to 90 (160 × 1080 / 1920); in Unity the width would
        // follow the device's aspect.
        camera.orthographicSize = 160;
        camera.transform.position = new Vector3(0, 0, -10);
        camera.gameObject.AddComponent<CameraController>();

        var closedWords = Make("ClosedWordsManager").AddComponent<ClosedWordsManager>();
        var closedWord = MakePrefab<ClosedWord>("ClosedWord");
        closedWord.ClosedWordLetterPrefab = MakePrefab<TextMesh>("ClosedWordLetter", false).gameObject;
        closedWord.ClosedWordLetterPrefab.GetComponent<TextMesh>().fontSize = 60;
        closedWord.BoxPrefab = MakePrefab<SpriteRenderer>("ClosedWordBox", false).gameObject;
        closedWords.ClosedWordPrefab = closedWord.gameObject;
        closedWords.HintParticlePrefab = MakePrefab<ParticleSystem>("HintParticleSystem").gameObject;
        var harfTopla = Make("HarfTopla").AddComponent<HarfTopla>();

        var game = Make("GameController").AddComponent<GameController>();
        game.num_of_boxes = 6;
        game.boxArr = new GameObject[6];
        game.shakeMagnitude = 0.5f;
        game.ScoreTags = MakeScoreTags(true);
        game.LeftTimeText = Make<Text>("LeftTimeText");
        game.FoundWordsText = Make<Text>("FoundWordsText");
        game.scoreTxt = Make<Text>("ScoreText");
        game.bestScoreTxt = Make<Text>("BestScoreText");
        game.WordText = Make<TextMesh>("WordText", active: false);
        // Unity adds a MeshRenderer along with a TextMesh by itself; this builder adds it by hand,
        // here and on the letter tile.
        game.WordText.gameObject.AddComponent<MeshRenderer>();
        game.WordText.transform.position = new Vector3(0, -25, 0);
        game.CopyWordText = Make<TextMesh>("CopyWordText");
        game.CopyWordText.transform.position = new Vector3(0, -25, -2);
        game.ShuffleButton = MakeButton("ShuffleButton", game.Shuffle);
        game.HintButton = MakeButton("HintButton", closedWords.ShowHint);
        game.ShuffleButton.gameObject.SetActive(false);
        game.HintButton.gameObject.SetActive(false);
        MakeButton("LetterHintButton", closedWords.ShowRandomLetterHint);
        MakeButton("ClearButton", harfTopla.whenClick);
        MakeButton("NewLettersButton", harfTopla.whenClick2);
        game.LevelBarBackground = Make<Image>("LevelBarBackground", active: false);
        game.LevelBarFill = Make<Image>("LevelBarFill", game.LevelBarBackground.transform);
        game.LevelBarFill.rectTransform.sizeDelta = new Vector2(36, 24);
        game.LevelText = Make<TextMeshProUGUI>("LevelText", game.LevelBarBackground.transform);
        game.CoinAmountBackground = Make<Image>("CoinAmountBackground", active: false);
        game.CoinAmountText = Make<TextMeshProUGUI>("CoinAmountText", game.CoinAmountBackground.transform);

        game.RandomLetter = MakePrefab<LetterBox>("LetterTile").gameObject;
        game.RandomLetter.AddComponent<TextMesh>().color = new Color(0.2f, 0.2f, 0.2f, 0.8666667f);
        game.RandomLetter.AddComponent<MeshRenderer>();
        // The radius is this stub's own property: its Physics.Raycast takes the tile when the
        // pointer's world x and y fall within 12 units of the tile's centre, while Unity's base
        // Collider has no radius.
        game.RandomLetter.AddComponent<Collider>().radius = 12;
        game.lines = MakePrefab<Line>("Line").gameObject;
        game.lines.AddComponent<SpriteRenderer>();

        game.ThreeSprite = Make<SpriteRenderer>("ThreeSprite").gameObject;
        game.TwoSprite = Make<SpriteRenderer>("TwoSprite", active: false).gameObject;
        game.OneSprite = Make<SpriteRenderer>("OneSprite", active: false).gameObject;
        game.BaslaSprite = Make<SpriteRenderer>("BaslaSprite", active: false).gameObject;
        game.GoSprite = Make<SpriteRenderer>("GoSprite", active: false).gameObject;
        game.TutorialFinger = Make<SpriteRenderer>("TutorialFinger", active: false).gameObject;

        game.ContinueBackground = Make<Image>("ContinueBackground", active: false);
        Transform popup = game.ContinueBackground.transform;
        game.AskToContinueText = Make<Text>("AskToContinueText", popup);
        game.ContinueWithAdButton = MakeButton("ContinueWithAdButton", game.ContinueWithAdButtonClick);
        game.ContinueWithCoinButton = MakeButton("ContinueWithCoinButton", game.ContinueWithCoinButtonClick);
        game.DontContinueButton = MakeButton("DontContinueButton", game.DontContinueButtonClick);
        game.ContinueWithAdButton.transform.SetParent(popup);
        game.ContinueWithCoinButton.transform.SetParent(popup);
        game.DontContinueButton.transform.SetParent(popup);
        game.ContinueWithAdButtonText = Make<Text>("ContinueWithAdButtonText", game.ContinueWithAdButton.transform);
        game.ContinueWithAdButtonText.text = "▶";
        game.ContinueWithAdButtonImage = Make<Image>("ContinueWithAdButtonImage", game.ContinueWithAdButton.transform);
        game.ContinueWithCoinButtonText = Make<Text>("ContinueWithCoinButtonText", game.ContinueWithCoinButton.transform);
        game.ContinueWithCoinButtonText.text = "●";
        game.ContinueWithCoinButtonCoinText = Make<Text>("ContinueWithCoinButtonCoinText", game.ContinueWithCoinButton.transform);
        game.ContinueWithCoinButtonCoinText.text = "500";
        game.ContinueWithCoinButtonImage = Make<Image>("ContinueWithCoinButtonImage", game.ContinueWithCoinButton.transform);
    }

    private static void BuildResultScene()
    {
        var result = Make("ResultSceneController").AddComponent<ResultSceneController>();
        result.SureDolduImage = Make<Image>("SureDolduImage", active: false).gameObject;
        result.TimeIsUpImage = Make<Image>("TimeIsUpImage", active: false).gameObject;
        result.ScoreTags = MakeScoreTags(false);
        result.Confetti = Make<ParticleSystem>("Confetti");
        result.horizontalLinePrefab = MakePrefab<Image>("HorizontalLine").gameObject;
        result.parentOfYandanCikanCubuk = Make("ScoreTagsParent");
        result.ustYazi = Make("Title");
        result.FoundWordsText = Make<TextMeshProUGUI>("FoundWordsText");
        result.WordsText = Make<TextMeshProUGUI>("WordsText");
        result.ScrollViewContent = Make("ScrollViewContent");
        result.ResultWordTextPrefab = MakePrefab<Text>("ResultWordText").gameObject;
        result.BoldFont = new Font { name = "Bold" };
        var levelBar = Make<Image>("LevelBarBackground");
        result.LevelBarFill = Make<Image>("LevelBarFill", levelBar.transform);
        result.LevelBarFill.rectTransform.sizeDelta = new Vector2(36, 24);
        result.LevelText = Make<TextMeshProUGUI>("LevelText", levelBar.transform);
        result.CoinAmountText = Make<TextMeshProUGUI>("CoinAmountText", Make<Image>("CoinBackground").transform);
        result.CoinPrefab = MakePrefab<SpriteRenderer>("Coin").gameObject;
        result.CoinParticleSystemPrefab = MakePrefab<ParticleSystem>("CoinParticleSystem").gameObject;
        result.DoubleRewardButton = MakeButton("DoubleRewardButton", result.DoubleRewardButtonClick);
        result.ContinueButtonText = Make<Text>("ContinueButtonText", MakeButton("ContinueButton", result.ContinueButtonClick).transform);
    }

    private static T MakeTheme<T>(Transform parent, float shade) where T : Theme
    {
        var theme = Make<T>(typeof(T).Name, parent);
        theme.BackgroundImage = new Sprite { name = typeof(T).Name + "Background" };
        theme.TopLayerSprite = new Sprite { name = typeof(T).Name + "TopLayer" };
        theme.CorrectColor = new Color(shade, 0.8f, 0.3f);
        theme.WrongColor = new Color(0.9f, shade, 0.2f);
        theme.AlreadyFoundColor = new Color(0.9f, 0.8f, shade);
        theme.SixLettersColor = new Color(shade, 0.5f, 0.9f);
        theme.WordColor = new Color(0.2f, 0.2f, shade);
        theme.ClosedWordBoxColor = new Color(shade, 0.6f, 0.8f);
        theme.ClosedWordTextColor = new Color(0.1f, shade, 0.3f);
        theme.LineColor = new Color(0.3f, shade, 0.9f);
        theme.ResultSceneFoundWordColor = new Color(shade, 0.7f, 0.2f);
        return theme;
    }

    /// <summary>Four bots, then the player; the result screen's rows appear one by one.</summary>
    private static ScoreTag[] MakeScoreTags(bool active)
    {
        var tags = new ScoreTag[5];
        for (int i = 0; i < 5; i++)
        {
            tags[i] = Make<ScoreTag>("ScoreTag" + (i + 1), active: active);
            ((RectTransform)tags[i].transform).sizeDelta = new Vector2(216, 60);
            tags[i].NameText = Make<Text>("NameText", tags[i].transform);
            tags[i].ScoreText = Make<Text>("ScoreText", tags[i].transform);
            tags[i].ScoreText.text = "0";
        }
        return tags;
    }

    private static Button MakeButton(string name, params Action[] onClick)
    {
        var button = Make<Button>(name);
        button.image = button.gameObject.AddComponent<Image>();
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    private static GameObject prefabs;

    /// <summary>A prefab sits under an inactive holder, so it gets no messages; its clones do.</summary>
    private static T MakePrefab<T>(string name, bool active = true) where T : Component
    {
        if (prefabs == null)
        {
            // Unity keeps prefabs as project assets outside every scene; here they are scene
            // objects, made once under a single inactive holder that this static field keeps.
            prefabs = Make("Prefabs", active: false);
        }
        return Make<T>(name, prefabs.transform, active);
    }

    private static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    private static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }
}
