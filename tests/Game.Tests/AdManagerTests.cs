/*
 * Drives the main menu, a round and the result screen through scripted commands and checks what
 * the rewarded-video buttons change: the coin total, its saved value and counting text, the
 * round's timer after an ad continue, and where the result screen leads. The assertions take a
 * fresh player's coins as 1000.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdManagerTests : PlayerTest
{
    private static UtilManager Util => UtilManager.Instance;

    [Fact]
    public void TheMainMenuVideoAddsItsCoinsOnceWithACountUpAndSavesThem()
    {
        OpenMainMenu();
        SceneManager.LoadScene("MainMenuScene");
        Run("wait 0.1", "click HintButton");
        // The 100 coins are added and saved at the click itself, before the shown count has moved.
        Assert.Equal(1100, Util.CoinAmount);
        Assert.Equal(1100, PlayerPrefs.GetInt("coinAmount"));
        Assert.False(MainMenuManager.Instance.HintButton.interactable);

        Run("wait 0.5");
        // Half a second after the click the text must lie strictly between 1000 and 1100, so the
        // count-up is still running. At 1.1 s after the click it must show the total.
        int halfway = int.Parse(MainMenuManager.Instance.CoinAmountText.text);
        Assert.InRange(halfway, 1001, 1099);
        Run("wait 0.6");
        Assert.Equal("1100", MainMenuManager.Instance.CoinAmountText.text);
        Assert.True(AdManager.Instance.IsRewardBasedVideoLoaded());
    }

    [Fact]
    public void ContinueWithAdGivesTheRoundThirtyMoreSeconds()
    {
        OpenMainMenu();
        StartRound();
        // 90 s runs the round's time out and brings up the continue panel. After the ad continue
        // and one more second the timer reads 00:29, so the continue gave 30 s, and 30 s more
        // reach the result scene.
        Run("wait 90", "click ContinueWithAdButton", "wait 1");
        Assert.False(Game.gameOver);
        Assert.False(Game.ContinueBackground.gameObject.activeSelf);
        Assert.Equal("00:29", Game.LeftTimeText.text);

        Run("wait 30");
        Assert.Equal("ResultScene", PlayerLoop.ActiveScene);
    }

    [Fact]
    public void TheResultVideoDoublesTheCoinsAndContinueThenGoesStraightToTheMainMenu()
    {
        OpenMainMenu();
        StartRound();
        Run("drag D U S T", "wait 90", "click DontContinueButton", "wait 1");
        // DUST gives 4, so 1000 becomes 1004 at the end of the round, and the doubled reward adds
        // those 4 again.
        Assert.Equal(1004, Util.CoinAmount);

        Run("click DoubleRewardButton");
        Assert.Equal(1008, Util.CoinAmount);
        Assert.False(ResultSceneController.Instance.DoubleRewardButton.gameObject.activeSelf);

        Run("click ContinueButton", "wait 0.1");
        // The comparison uses == null so that Unity's equality operator counts a destroyed
        // controller as null.
        Assert.True(GameController.Instance == null);
        Assert.Equal("MainMenuScene", PlayerLoop.ActiveScene);
    }
}
