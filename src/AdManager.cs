using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Rewarded videos and the interstitial; survives scene loads. A video's reward goes to the screen
/// that asked for it, and a closed ad loads the next one.
/// </summary>
public class AdManager : Singleton<AdManager>
{
    // Google's sample ad units, which always serve test ads.
    private const string RewardBasedVideoUnitId = "ca-app-pub-3940256099942544/5224354917";
    private const string InterstitialUnitId = "ca-app-pub-3940256099942544/1033173712";

    private RewardBasedVideoAd RewardBasedVideo;
    private InterstitialAd Interstitial;

    private void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    // A copy made by a later main menu is destroyed before its Start, so only the kept one listens.
    void Start()
    {
        RewardBasedVideo = RewardBasedVideoAd.Instance;
        RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
        RequestInterstitial();
    }

    void OnDestroy()
    {
        if (RewardBasedVideo != null)
        {
            RewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            RewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        }
    }

    public bool IsRewardBasedVideoLoaded()
    {
        return RewardBasedVideo.IsLoaded();
    }

    public void ShowRewardBasedVideo()
    {
        RewardBasedVideo.Show();
    }

    /// <summary>
    /// Loads the main menu when the interstitial closes, or at once when none is loaded.
    /// </summary>
    public void ShowInterstitial()
    {
        if (Interstitial.IsLoaded())
        {
            Interstitial.Show();
        }
        else
        {
            SceneManager.LoadScene("MainMenuScene");
        }
    }

    private void RequestRewardBasedVideo()
    {
        RewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), RewardBasedVideoUnitId);
    }

    private void RequestInterstitial()
    {
        Interstitial = new InterstitialAd(InterstitialUnitId);
        Interstitial.OnAdClosed += HandleInterstitialClosed;
        Interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// The result screen doubles its reward, a round continues, and the main menu adds the coins.
    /// The result screen is asked first, because the game's controller lives on into it.
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (ResultSceneController.Instance != null)
        {
            ResultSceneController.Instance.DoubleRewardAction();
        }
        else if (GameController.Instance != null)
        {
            GameController.Instance.ContinuePlaying();
        }
        else if (MainMenuManager.Instance != null)
        {
            int oldCoinAmount = UtilManager.Instance.CoinAmount;
            UtilManager.Instance.AddCoin((int)args.Amount);
            MainMenuManager.Instance.AnimateCoinIncrease(oldCoinAmount, (int)args.Amount);
        }
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    private void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
        SceneManager.LoadScene("MainMenuScene");
    }
}
