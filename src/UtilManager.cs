/*
 * Keeps player progress (coins, best score, XP, level and hints) in one object that survives scene
 * loads, and stores it in PlayerPrefs. Start loads the saved values, shows them on the main menu
 * and fills the fake-name list from a text resource. Other scenes call the spend and award
 * methods, which change the values and write them back. The class also times each focused session
 * for analytics and handles the back/Escape key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class UtilManager : Singleton<UtilManager>
{
	public string[] FakeNames;
    /// <summary>
    /// Filled in Start by SplitCustom, which appends entries to whatever is already there.
    /// </summary>
    public List<string> FakeNamesList;
    
    /// <summary>
    /// Seconds since the app last gained focus, sent to analytics when focus is lost.
    /// </summary>
    public float SessionLength { get; set; }

    public string PlayerName { get; set; }

    public int HintCount { get; set; }

    public int CoinAmount { get; set; }

    public int BestScore { get; set; }

    public int XpPoints { get; set; }

    public int Level { get; set; }

    /// <summary>
    /// Set only by FindRequiredXp.
    /// </summary>
    public int RequiredXp { get; set; }

    /// <summary>
    /// Hides Singleton.Awake, so the base is called explicitly before the object is kept across
    /// scenes.
    /// </summary>
    public void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        SessionLength = 0;
    }

	// Use this for initialization
	void Start()
	{
        // Defaults when nothing is saved: 1000 coins, level 1, and zero for the rest.
        CoinAmount = PlayerPrefs.GetInt("coinAmount", 1000);
        BestScore = PlayerPrefs.GetInt("bestScore", 0);
        XpPoints = PlayerPrefs.GetInt("xpPoints", 0);
        Level = PlayerPrefs.GetInt("level", 1);
        HintCount = PlayerPrefs.GetInt("hintCount", 0);

        // Needs Level to be loaded first.
        FindRequiredXp();

        // MainMenuManager.Instance has to exist when this Start runs.
        MainMenuManager.Instance.SetBestScoreText(BestScore);
        MainMenuManager.Instance.SetCoinAmountText(CoinAmount);

        GetFakePlayerNames(Resources.Load<TextAsset>("nicknamewithpower"));
	}

    void Update()
    {
        // On Android the back key arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(Application.platform == RuntimePlatform.Android){
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Sends the activity to the background instead of ending the app.
            jo.Call<bool>("moveTaskToBack", true);
            }else{
                Application.Quit();
            }
            
        }


        SessionLength +=  Time.deltaTime;
    }

    void OnApplicationFocus(bool hasFocus){
      if(hasFocus)
      {
        SessionLength = 0;
      }
      else{
        // Fractional seconds are dropped before the value is sent.
        int intSessionLength = (int)SessionLength;
        AnalyticsEvent.Custom("sessionEnded",new Dictionary<string, object>
        {
            { "sessionLength", intSessionLength }
        });
      }
    }

    /// <summary>
    /// Uppercases one character at a time. 'i' becomes the dotted capital 'İ', as in Turkish, and
    /// every other character uses string.ToUpper; for example, "kitap" becomes "KİTAP". Each
    /// character is also printed.
    /// </summary>
    public string ToUpper(string str){
        string upperVersion = string.Empty;
        
        foreach(char c in str){
            string val = c.ToString();
                
            print("c: " + c);
            print("ch: " + val);
                
            if(c.Equals('i')){
                 val = "İ";   
            }else{
                val = c.ToString().ToUpper();
            }
                
            upperVersion += val;
        }

        return upperVersion;
    }

    /// <summary>
    /// Costs 100 coins, and nothing is taken when fewer are held. For example, 150 leaves 50 and
    /// disables the hint button.
    /// </summary>
    public void UseCoinForHint(){
        if(CoinAmount>=100){
            CoinAmount -=100;
            print("coin used");
        }else{
            print("not enough coin ");
        }
        // This runs whether or not coins were taken, so the button stays in step with the balance.
        if(CoinAmount < 100)
            GameController.Instance.HintButton.interactable = false;

        GameController.Instance.CoinAmountText.text = CoinAmount.ToString();

        PlayerPrefs.SetInt("coinAmount", CoinAmount);
        PlayerPrefs.Save();
    }

    public void UseCoinForContinue(){
        // Below 500 coins the method does nothing at all, and play does not continue.
        if(CoinAmount >= 500){
            CoinAmount -= 500;
            GameController.Instance.CoinAmountText.text = CoinAmount.ToString();
            if(CoinAmount < 100)
                GameController.Instance.HintButton.interactable = false;

            PlayerPrefs.SetInt("coinAmount", CoinAmount);
            PlayerPrefs.Save();

            GameController.Instance.ContinuePlaying();
        }
            
    }

    /// <summary>
    /// The count never goes below 0, and the value is saved in both cases.
    /// </summary>
    public void UseHint(){
        if(HintCount > 0){
            HintCount --;
        }else{
            HintCount = 0;
        }

        PlayerPrefs.SetInt("hintCount", HintCount);
        PlayerPrefs.Save();
    }

    public void GetFakePlayerNames(TextAsset file){
        SplitCustom(file.text, '\n');
     
    }
    /// <summary>
    /// Adds only the pieces that end with splitChar, so text after the last one is left out. For
    /// example, "a\nb\nc" adds "a" and "b". Two separators in a row add an empty string, and empty
    /// text adds nothing.
    /// </summary>
    public void SplitCustom(string text, char splitChar)
    {
        int comparisonStartIndex = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == splitChar)
            {
                FakeNamesList.Add(text.Substring(comparisonStartIndex, i - comparisonStartIndex));
                comparisonStartIndex = i + 1;
            }
        }
    }

    /// <summary>
    /// Saves right away, so the balance persists even if the app closes before the scene changes.
    /// </summary>
    public void AddCoin(int amount){
        CoinAmount +=amount;

        PlayerPrefs.SetInt("coinAmount", CoinAmount);
        PlayerPrefs.Save();

        print("COIN AMOUNT: "+CoinAmount);
    }

    /// <summary>
    /// Levels up only when XP strictly exceeds RequiredXp, at most once per call, and carries the
    /// excess. For example, 90+40 with 100 required gives level+1 and 30 XP. RequiredXp is found
    /// first for the current level, which may have risen since Start.
    /// </summary>
    public void AddXpPoints(int amount){
        FindRequiredXp();
        XpPoints += amount;

        if(XpPoints > RequiredXp){
            Level ++;
            // RequiredXp stays at the old level's value until the next call recomputes it.
            XpPoints = XpPoints - RequiredXp;

            PlayerPrefs.SetInt("level", Level);
        }

        PlayerPrefs.SetInt("xpPoints", XpPoints);
    }
    
    private void FindRequiredXp(){
        // The loop ends with i = Level, giving 100 + (Level-1)*30; level 3 needs 160. A Level
        // below 1 leaves RequiredXp unchanged.
        for(int i =1 ; i <= Level; i++){
            RequiredXp = 100 + (i-1) * 30;
        }
    }
}
