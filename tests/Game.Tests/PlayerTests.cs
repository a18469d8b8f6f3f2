/*
 * Plays one full round from the loading scene: it names the player, finds DUST, lets 90 s run out,
 * declines the continue and returns from the result screen. Each screen is checked through the
 * text that Show returns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : PlayerTest
{
    [Fact]
    public void PlaysOneRoundFromTheLoadingScreenToTheResultScreenAndBack()
    {
        SceneManager.LoadScene("KochavaScene");
        Run("wait 0.5", "type ALİ", "click StartButton");
        Assert.Contains("TipText: ", Show());

        Run("wait 8", "drag D U S T", "wait 90");
        string round = Show();
        // The player's tag is ScoreTag5, and DUST scores 4.
        Assert.Contains("ScoreTag5/NameText: ALİ", round);
        Assert.Contains("ScoreTag5/ScoreText: 4", round);
        Assert.Contains("[ContinueBackground/DontContinueButton]", round);

        Run("click DontContinueButton", "wait 1");
        string result = Show();
        Assert.StartsWith("scene ResultScene", result);
        Assert.Contains("FoundWordsText: FOUND WORDS: 1", result);
        Assert.Contains("ScrollViewContent/ResultWordText: DUST", result);

        Run("click ContinueButton", "wait 0.1");
        Assert.StartsWith("scene MainMenuScene", Show());
    }
}
