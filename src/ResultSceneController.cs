/*
 * Builds the end-of-round results screen. It copies the final ranking into the score tags,
 * highlights the player's name and plays confetti when the player ranks first, and lists every
 * word with the found ones styled. It also animates the coin count and level bar from the values
 * held before the reward. Start captures the starting coin amount and sets the bar, then credits
 * the round score to UtilManager as both XP and coins, so the delayed animations run from the old
 * amounts to the new ones. Leaving the scene goes through an interstitial ad, unless
 * DoubleRewardAction has marked the rewarded video as watched, in which case the main menu loads
 * directly.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class ResultSceneController : Singleton<ResultSceneController>
{
    public GameObject horizontalLinePrefab;
    public GameObject parentOfYandanCikanCubuk;
    public GameObject ustYazi;

    private bool shouldOthersAppear;

    public Button DoubleRewardButton;

    /// <summary>
    /// Chooses how ContinueButtonClick leaves the scene; only DoubleRewardAction sets it to true.
    /// </summary>
    private bool RewardBasedVideoWatched;
    /// <summary>
    /// The round score, used once as XP, once as coins, and again as the bonus in
    /// DoubleRewardAction.
    /// </summary>
    private int RewardAmount;

    public GameObject ResultWordTextPrefab;
    public GameObject ScrollViewContent;

    public Font BoldFont;
    public TextMeshProUGUI FoundWordsText;
    public TextMeshProUGUI WordsText;

    //score tags
    public ScoreTag[] ScoreTags;

    public GameObject CoinPrefab;

    public ParticleSystem Confetti;

    public GameObject SureDolduImage;
    public GameObject TimeIsUpImage;

    public TextMeshProUGUI CoinAmountText;

    public TextMeshProUGUI LevelText;
    public Image LevelBarFill;

    //start value
    private int CoinStartAmount;

    public GameObject CoinParticleSystemPrefab;

    public Text ContinueButtonText;

    private void Start()
    {
        // Keeps the device screen on while the results play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        shouldOthersAppear = false;

        // Turkish shows one "time is up" image, and every other language shows the other.
        if(LanguageManager.IsTurkish()){
            SureDolduImage.SetActive(true);
        }else{
            TimeIsUpImage.SetActive(true);   
        }


        // Each tag copies the entry of the same rank from FinalOrderList, so that list needs at
        // least as many entries as there are tags.
        for(int i=0;i<ScoreTags.Length;i++){
            ScoreTags[i].NameText.text = GameController.Instance.FinalOrderList[i].NameText.text;
            ScoreTags[i].ScoreText.text = GameController.Instance.FinalOrderList[i].ScoreText.text;

            if(ScoreTags[i].NameText.text == UtilManager.Instance.PlayerName){
                ScoreTags[i].NameText.color = ThemeManager.Instance.ActiveTheme.CorrectColor;
            }
        }

        // IsPlayerFirst reads the first tag's name, so this check has to come after the loop above
        // has filled the tags.
        if(IsPlayerFirst()){
            Confetti.Play();
            AudioManager.Instance.PlayTadaaSound();
        }

        StartCoroutine(ShowScoreTags());

        FillWordsList();

        FoundWordsText.text = LanguageManager.FoundWords + ": " + GameController.Instance.FoundWords.Count;
        WordsText.text = LanguageManager.Words;

        ContinueButtonText.text = LanguageManager.Continue;

        RewardBasedVideoWatched = false;


        // The bar is 36 px wide at zero XP and gains up to 124 px, so 160 px means full; the float
        // cast avoids integer division. For example, 50 of 100 XP gives 50/100*124+36 = 98 px.
        float levelBarValue = (UtilManager.Instance.XpPoints / (float)UtilManager.Instance.RequiredXp) * 124 + 36;
        LevelBarFill.rectTransform.sizeDelta = new Vector2(levelBarValue,LevelBarFill.rectTransform.sizeDelta.y);

        LevelText.text = UtilManager.Instance.Level.ToString();

        CoinAmountText.text = UtilManager.Instance.CoinAmount.ToString();

        // Captured before AddCoin below, so the counting animation starts from the old amount.
        CoinStartAmount = UtilManager.Instance.CoinAmount;

        RewardAmount = GameController.Instance.currentScore;

        // The coroutine only waits at this point, and the rewards below are applied during this
        // same Start call, before any animation step runs.
        StartCoroutine(PlayAnimations());

        // This may raise the level. LevelText was set above, so it keeps the old level until
        // ChangeLevelBarFillWidth passes 160 px.
        UtilManager.Instance.AddXpPoints(RewardAmount);
        UtilManager.Instance.AddCoin(RewardAmount);
    }

    /// <summary>
    /// The GameController object is looked up by name and destroyed before leaving. Without a
    /// watched video the move on is left to AdManager's interstitial; with one, the main menu loads
    /// here.
    /// </summary>
    public void ContinueButtonClick(){
        Destroy(GameObject.Find("GameController"));

        if(!RewardBasedVideoWatched)
            AdManager.Instance.ShowInterstitial();
        else
            SceneManager.LoadScene("MainMenuScene");
    }

    public void DoubleRewardButtonClick(){
        // The bonus itself is applied in DoubleRewardAction, not here.
        AdManager.Instance.ShowRewardBasedVideo();
    }

    /// <summary>
    /// Unlike AddCoin, this sets the property directly, so nothing is written to PlayerPrefs and
    /// CoinAmountText is not updated in this method.
    /// </summary>
    public void DoubleRewardAction(){
        RewardBasedVideoWatched = true;

        DoubleRewardButton.gameObject.SetActive(false);

        UtilManager.Instance.CoinAmount += RewardAmount;
    }
   
    /// <summary>
    /// Coins start counting 1 s after Start, and the level bar 2.3 s after that, so the two
    /// animations do not overlap.
    /// </summary>
    private IEnumerator PlayAnimations(){
        yield return new WaitForSeconds(1);
        AnimateCoinIncrease(RewardAmount);
        yield return new WaitForSeconds(2.3f);
        AnimateLevelBarFill(RewardAmount);
    }
    /// <summary>
    /// Creates one text per word across all groups of AllWords. Found words get the theme's found
    /// colour and the bold font, and the rest keep the prefab's style.
    /// </summary>
    private void FillWordsList(){
        foreach(KeyValuePair<string, List<string>> entry in GameController.Instance.AllWords){
            foreach(string word in entry.Value){
                
                GameObject go = Instantiate(ResultWordTextPrefab);
                go.transform.SetParent(ScrollViewContent.transform);
                // Reparenting can leave a changed local scale, so it is reset to 1.
                go.GetComponent<RectTransform>().localScale = Vector3.one;

                Text currentText = go.GetComponent<Text>();
                if(GameController.Instance.FoundWords.Contains(word)){
                    currentText.text = word;
                    currentText.color = ThemeManager.Instance.ActiveTheme.ResultSceneFoundWordColor;
                    currentText.font = BoldFont;
                }else{
                    currentText.text = word;
                }
            }
        }
    }
    /// <summary>
    /// iTween calls an update method by its name with only the value, so each tag needs its own
    /// setter.
    /// </summary>
    public void MoveScoreTag1(Vector2 pos){
        ScoreTags[0].GetComponent<RectTransform>().anchoredPosition = pos;
    }
    public void MoveScoreTag2(Vector2 pos){
        ScoreTags[1].GetComponent<RectTransform>().anchoredPosition = pos;
    }
    public void MoveScoreTag3(Vector2 pos){
        ScoreTags[2].GetComponent<RectTransform>().anchoredPosition = pos;
    }
    public void MoveScoreTag4(Vector2 pos){
        ScoreTags[3].GetComponent<RectTransform>().anchoredPosition = pos;
    }
    public void MoveScoreTag5(Vector2 pos){
        ScoreTags[4].GetComponent<RectTransform>().anchoredPosition = pos;
    }

    /// <summary>
    /// Slides each of the first five tags horizontally to x = 0, keeping its y, over 0.4 s with a
    /// cubic ease-out. Each tag starts 0.1 s after the previous one. The method indexes tags 0 to
    /// 4, so it needs at least five.
    /// </summary>
    public IEnumerator MoveScoreTags(){
        float waitTime = 0.1f;

        float animationDuration = 0.4f;
        RectTransform stRect = ScoreTags[0].GetComponent<RectTransform>();
        iTween.ValueTo(stRect.gameObject, iTween.Hash(
            "from", stRect.anchoredPosition, "to", new Vector2(0,stRect.anchoredPosition.y), "time", animationDuration,
            "onupdatetarget", gameObject, "onupdate", "MoveScoreTag1", "easetype", iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(waitTime);

        RectTransform stRect1 = ScoreTags[1].GetComponent<RectTransform>();
        iTween.ValueTo(stRect1.gameObject, iTween.Hash(
            "from", stRect1.anchoredPosition, "to", new Vector2(0,stRect1.anchoredPosition.y), "time", animationDuration,
            "onupdatetarget", gameObject, "onupdate", "MoveScoreTag2", "easetype", iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(waitTime);

        RectTransform stRect2 = ScoreTags[2].GetComponent<RectTransform>();
        iTween.ValueTo(stRect2.gameObject, iTween.Hash(
            "from", stRect2.anchoredPosition, "to", new Vector2(0,stRect2.anchoredPosition.y), "time", animationDuration,
            "onupdatetarget", gameObject, "onupdate", "MoveScoreTag3", "easetype", iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(waitTime);

        RectTransform stRect3 = ScoreTags[3].GetComponent<RectTransform>();
        iTween.ValueTo(stRect3.gameObject, iTween.Hash(
            "from", stRect3.anchoredPosition, "to", new Vector2(0,stRect3.anchoredPosition.y), "time", animationDuration,
            "onupdatetarget", gameObject, "onupdate", "MoveScoreTag4", "easetype", iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(waitTime);

        RectTransform stRect4 = ScoreTags[4].GetComponent<RectTransform>();
        iTween.ValueTo(stRect4.gameObject, iTween.Hash(
            "from", stRect4.anchoredPosition, "to", new Vector2(0,stRect4.anchoredPosition.y), "time", animationDuration,
            "onupdatetarget", gameObject, "onupdate", "MoveScoreTag5", "easetype", iTween.EaseType.easeOutCubic));
    }

    /// <summary>
    /// Waits 0.1 s before revealing each tag, so n tags take n*0.1 s in all.
    /// </summary>
    public IEnumerator ShowScoreTags(){
        
        for(int i=0;i<ScoreTags.Length;i++){
            yield return new WaitForSeconds(0.1f);
            ScoreTags[i].gameObject.SetActive(true);
        }
    }

    public IEnumerator CoinAnimation(){
    
        // The loop runs once, moving one coin to (50,-110,0) over 0.5 s.
        for(int i=0;i<1;i++){
            GameObject coinGO = Instantiate(CoinPrefab);
            iTween.MoveTo(coinGO, iTween.Hash("position", new Vector3(50,-110,0), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));

            yield return new WaitForSeconds(0.15f);

        }
    }

    private void InitLevelBar(){
        LevelText.text = UtilManager.Instance.Level.ToString();
    }
    /// <summary>
    /// True when the top-ranked tag's name equals the player's name.
    /// </summary>
    private bool IsPlayerFirst(){
        if(ScoreTags[0].NameText.text == UtilManager.Instance.PlayerName)
            return true;
        else
            return false;
    }

    private void AnimateLevelBarFill(int amount){
        print("add xp amount"+amount);
        // This RequiredXp belongs to the level held before the reward, because AddXpPoints does
        // not recompute it after a level-up. For example, 40 XP at 100 required adds 49.6 px.
        float addedWidth =  (float)amount / UtilManager.Instance.RequiredXp * 124;

        RectTransform rt = LevelBarFill.GetComponent<RectTransform>();
        float width = rt.sizeDelta.x + addedWidth;

        // The tween is attached to the bar, but each value goes to ChangeLevelBarFillWidth on this
        // object.
        iTween.ValueTo(LevelBarFill.gameObject, iTween.Hash(
            "from", rt.sizeDelta.x, "to", width, "time", 1f, 
            "onupdatetarget", this.gameObject, "onupdate", "ChangeLevelBarFillWidth", "easetype", iTween.EaseType.easeInOutQuad));

    }

    /// <summary>
    /// At 160 the bar is full, so the width wraps back by 124 to show the overflow into the next
    /// level, and the level text shows the new level.
    /// </summary>
    private void ChangeLevelBarFillWidth(float width){
        RectTransform rt = LevelBarFill.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(width,rt.sizeDelta.y);

        // Every tween value past 160 is shifted down by 124, including the last one. For example,
        // 90/100 XP gives 147.6 px, and adding 40 XP tweens to 197.2, which lands at 73.2 = 36 +
        // 30/100*124, the carried-over 30 XP.
        if(rt.sizeDelta.x >= 160){
            rt.sizeDelta = new Vector2(width - 124, rt.sizeDelta.y);
            // Level was already raised by AddXpPoints in Start, so this shows the new level.
            LevelText.text = UtilManager.Instance.Level.ToString();
        }

    }

    private void AnimateCoinIncrease(int amount){
        GameObject particleSystem = Instantiate(CoinParticleSystemPrefab);
        ParticleSystem ps = particleSystem.GetComponent<ParticleSystem>();

        ps.Play();

        AudioManager.Instance.PlayCoinSound();

        // The end value of the count; the stored coins were already increased in Start.
        int addedCoinAmount = CoinStartAmount + amount;

        // Attached to the level bar's object, but the updates go to ChangeCoinAmountText on this
        // object.
        iTween.ValueTo(LevelBarFill.gameObject, iTween.Hash(
            "from", CoinStartAmount, "to", addedCoinAmount, "time", 1f, 
            "onupdatetarget", this.gameObject, "onupdate", "ChangeCoinAmountText", "easetype", iTween.EaseType.easeInOutQuad));
    }

    private void ChangeCoinAmountText(float newAmount){
        // Tweened values are fractional, so they are truncated for display.
        CoinAmountText.text = ((int)newAmount).ToString();
    }

    private void GiveLevelUpReward(){
        // Logs the name and amount of a newly constructed GameReward.
        GameReward gr = new GameReward();
        print("reward: "+ gr.Name + " amount: " + gr.Amount);
    }
}
