/*
 * Plays rounds with scripted drags, clicks and waits and checks the round's rules: prices of hints
 * and continues, XP and levels, the list of played puzzles, shuffling, new letters, undoing a
 * letter, clearing, and the shaking of idle buttons. Several tests set saved coins, XP or history
 * before the menu opens so that the round starts from known numbers. The helpers at the end read
 * tile places rounded to whole units and the letters of live hidden words.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : PlayerTest
{
    [Fact]
    public void AHintCostsAHundredCoinsAndWithTooFewTheHintAndCoinContinueAreOff()
    {
        // 150 coins buy one hint at 100, leaving 50, which is too few for a second hint or for the
        // coin continue.
        PlayerPrefs.SetInt("coinAmount", 150);
        OpenMainMenu();
        StartRound();
        Run("drag D U S T");
        // Letters already open are counted after DUST, so the hint must open exactly one more.
        int revealed = ClosedLetters().Count(l => l.gameObject.activeSelf);

        Run("click HintButton");
        Assert.Equal(revealed + 1, ClosedLetters().Count(l => l.gameObject.activeSelf));
        Assert.Equal(50, UtilManager.Instance.CoinAmount);
        Assert.Equal("50", Game.CoinAmountText.text);
        Assert.False(Game.HintButton.interactable);

        Run("wait 90");
        Assert.Contains("[ContinueBackground/ContinueWithCoinButton] (not interactable)", Show());
    }

    [Fact]
    public void ContinueWithCoinsCostsFiveHundredAndTheSecondTimeUpEndsTheRoundWithItsXp()
    {
        // 98 XP plus 4 for DUST makes 102. Level 1 needs 100, which leaves level 2 with 2 XP once
        // the round ends.
        PlayerPrefs.SetInt("xpPoints", 98);
        OpenMainMenu();
        StartRound();
        Run("drag D U S T", "wait 90", "click ContinueWithCoinButton", "wait 1");
        // 1000 starting coins minus 500 for the continue.
        Assert.Equal(500, UtilManager.Instance.CoinAmount);
        Assert.Equal("00:29", Game.LeftTimeText.text);

        Run("wait 30");
        Assert.Equal("ResultScene", PlayerLoop.ActiveScene);
        Assert.Equal(2, UtilManager.Instance.Level);
        Assert.Equal(2, UtilManager.Instance.XpPoints);
    }

    [Fact]
    public void TheLetterHintOpensEveryPlaceOfOneLetter()
    {
        OpenMainMenu();
        StartRound();
        Run("click LetterHintButton");
        var shown = ClosedLetters().Where(l => l.gameObject.activeSelf).ToList();
        Assert.NotEmpty(shown);
        Assert.Single(shown.Select(l => l.text).Distinct());
        // Every hidden place of the revealed letter, in every word, must be open, not only one of
        // them.
        Assert.All(ClosedLetters().Where(l => l.text == shown[0].text), l => Assert.True(l.gameObject.activeSelf));
    }

    [Fact]
    public void ShuffleMovesTheTilesAmongTheirPlaces()
    {
        OpenMainMenu();
        StartRound();
        Run("drag D U S T");
        // Places are compared as rounded "x y" strings. The sorted list shows that the set of
        // places stays the same, and the concatenation in boxArr order shows that the tiles
        // swapped places.
        var places = Game.boxArr.Select(b => Place(b)).OrderBy(p => p).ToList();
        string before = string.Concat(Game.boxArr.Select(b => Place(b)));

        Run("click ShuffleButton");
        // The button stays disabled while the tiles move and comes back after 0.6 s.
        Assert.False(Game.ShuffleButton.enabled);
        Run("wait 0.6");
        Assert.True(Game.ShuffleButton.enabled);
        Assert.Equal(places, Game.boxArr.Select(b => Place(b)).OrderBy(p => p));
        Assert.NotEqual(before, string.Concat(Game.boxArr.Select(b => Place(b))));
    }

    [Fact]
    public void FindingEveryWordEndsTheRoundWithTheSecondsLeftAsABonusCountedInTheRankingRewardAndLevel()
    {
        PlayerPrefs.SetInt("xpPoints", 98);
        OpenMainMenu();
        StartRound();
        // The first bot is given 60 in both its tag and the score list, and the result screen must
        // still rank the player first.
        Game.ScoreTags[0].Score = Game.PlayersScore[0] = 60;
        string[] words = Game.AllWords.Values.SelectMany(w => w).ToArray();
        // Every hidden word is dragged, and the analytics lines printed by these drags and by the
        // following second are gathered to count Game Over events.
        string printed = Printed(words.Select(w => "drag " + string.Join(" ", w.ToCharArray())).ToArray());
        Assert.False(Game.ContinueBackground.gameObject.activeSelf);
        printed += Printed("wait 1");
        Assert.Equal("ResultScene", PlayerLoop.ActiveScene);
        Run("wait 5");

        // found is the sum of word lengths, the score the words give. The remaining 75 to 85
        // points are the bonus for the seconds left.
        int found = words.Sum(w => w.Length);
        Assert.InRange(Game.currentScore - found, 75, 85);
        Assert.Single(printed.Split('\n'), line => line.StartsWith("[kochava] Game Over"));
        ScoreTag first = ResultSceneController.Instance.ScoreTags[0];
        Assert.Equal(UtilManager.Instance.PlayerName + " " + Game.currentScore, first.NameText.text + " " + first.ScoreText.text);
        // The reward adds the whole round score to the 1000 starting coins.
        Assert.Equal(1000 + Game.currentScore, UtilManager.Instance.CoinAmount);
        int xp = UtilManager.Instance.XpPoints;
        // 98 + currentScore passes the 100 of level 1, so currentScore - 2 XP is carried over.
        Assert.Equal(Game.currentScore - 2, xp);
        Assert.Equal("2", ResultSceneController.Instance.LevelText.text);

        // Level 2 asks for 130 XP, even in the same session.
        Run("click ContinueButton", "wait 0.1");
        StartRound();
        Run("wait 90", "click DontContinueButton", "wait 1");
        // The second round finds no word, so the rise to level 3 comes from the XP carried over,
        // with 130 taken off.
        Assert.Equal(3, UtilManager.Instance.Level);
        Assert.Equal(xp - 130, UtilManager.Instance.XpPoints);
    }

    [Fact]
    public void TheListOfPlayedPuzzlesDropsItsOldestPastTwoHundredCharactersAndKeepsOutOnlyTheNumbersInIt()
    {
        string History() => PlayerPrefs.GetString("last30Words");
        // The list ends with a star, so [^2] is the last number and [^1] the empty string after
        // it.
        int Drawn() => int.Parse(History().Split('*')[^2]);
        // Forty played puzzles fill the list's 200 characters.
        string played = string.Concat(Enumerable.Range(2000, 40).Select(n => n + "*"));
        PlayerPrefs.SetString("last30Words", played);
        OpenMainMenu();
        StartRound();
        // Starting a round appends the drawn puzzle, and 2000* is dropped to keep the list at 200
        // characters.
        Assert.StartsWith("2001*", History());
        int draws = 0;
        // New letters is clicked, up to 20 times, until a puzzle under 1000 is drawn, so that "1"
        // + drawn below is a different number whose digits contain it.
        for (; draws < 20 && Drawn() >= 1000; draws++) Run("click NewLettersButton", "wait 1");
        Assert.InRange(Drawn(), 0, 999);
        string drawn = Drawn().ToString();

        // The same draws again, after a played puzzle whose number holds that one.
        NewPlayer();
        // For example, with drawn 345 the list ends in 1345*. The final assert requires 345 to be
        // drawn again, so only exact numbers in the list are kept out.
        PlayerPrefs.SetString("last30Words", played + "1" + drawn + "*");
        OpenMainMenu();
        StartRound();
        for (int i = 0; i < draws; i++) Run("click NewLettersButton", "wait 1");
        Assert.EndsWith("*" + drawn + "*", History());
    }

    [Fact]
    public void AHintOnAWordOffANarrowScreenScrollsTheStripEvenBeforeAnyWordIsFound()
    {
        // The tutorial is marked as played, so this round does not start with the tutorial puzzle.
        PlayerPrefs.SetInt("tutorialPlayed", 1);
        OpenMainMenu();
        Run("click StartButton", "wait 4");
        // The size changes between the countdown and the puzzle layout 4 s later, so the layout is
        // made on the widened view.
        Camera.main.orthographicSize = 100;
        Run("wait 4");
        Transform strip = ClosedWordsManager.Instance.transform;
        float x = strip.position.x;
        // Up to ten hints a second apart, stopping as soon as the strip's x moves.
        for (int i = 0; i < 10 && strip.position.x == x; i++) Run("click HintButton", "wait 1");
        Assert.NotEqual(x, strip.position.x);
    }

    [Fact]
    public void NewLettersReplaceThePuzzleWithTheNextOneOnSixTilesAndItsOwnHiddenWords()
    {
        OpenMainMenu();
        StartRound();
        Run("drag D U S T", "click NewLettersButton", "wait 2");
        string seed = Game.AllWords["6"][0];
        var words = Game.AllWords.Values.SelectMany(w => w).ToList();
        // Tiles are taken from all live active objects with a LetterBox, not from boxArr, so any
        // active tile left over from the old puzzle would break the letter match.
        var tiles = PlayerLoop.LiveObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<LetterBox>()).Where(t => t != null).ToList();
        Assert.NotEqual("ADJUST", seed);
        Assert.Equal(seed.OrderBy(c => c), tiles.SelectMany(t => t.Letter).OrderBy(c => c));
        Assert.All(tiles, t => Assert.True(t.GetComponent<MeshRenderer>().enabled));
        Assert.Equal(words.OrderBy(w => w), LiveClosedWords().Select(w => w.Word).OrderBy(w => w));
        Assert.Equal("0 / " + words.Count, Game.FoundWordsText.text);

        string word = Game.AllWords["4"][0];
        Run("drag " + string.Join(" ", word.ToCharArray()));
        // 4 from DUST plus 4 from this four-letter word.
        Assert.Equal(8, Game.ScoreTags[4].Score);
        Assert.All(ClosedWordsManager.Instance.FindClosedWord(word).Letters, l => Assert.True(l.gameObject.activeSelf));
        Assert.Equal("1 / " + words.Count, Game.FoundWordsText.text);

        Run("wait 90", "click DontContinueButton", "wait 1");
        Transform list = ResultSceneController.Instance.ScrollViewContent.transform;
        // The result list holds the new puzzle's words in AllWords order.
        Assert.Equal(words, PlayerLoop.LiveObjects().Where(o => o.transform.parent == list).Select(o => o.GetComponent<Text>().text));
    }

    [Fact]
    public void DraggingBackOntoThePreviousTileUndoesTheLastLetter()
    {
        OpenMainMenu();
        StartRound();
        // Moving back onto U removes S, so the tiles give JUT, worth 3.
        Run("drag J U S U T");
        Assert.Equal(3, Game.ScoreTags[4].Score);
        Assert.Equal(new[] { "JUT" }, Game.FoundWords);
        Assert.All(ClosedWordsManager.Instance.FindClosedWord("JUT").Letters, l => Assert.True(l.gameObject.activeSelf));
    }

    [Fact]
    public void ClearEmptiesTheWordBeingFormedAndGivesTheTilesTheirIdleColour()
    {
        OpenMainMenu();
        StartRound();
        Press("D", "U", "S");
        Run("click ClearButton");
        Assert.Equal("_", Game.WordText.text);
        Assert.Empty(Game.usedLetters);
        // Every tile, not only the three pressed, must be back in this idle colour.
        Assert.All(Game.boxArr, b => Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 0.8666667f), b.GetComponent<TextMesh>().color));
    }

    [Fact]
    public void TenSecondsWithoutAWordShakeTheShuffleButtonAndTheHintButtonWhileThereAreCoins()
    {
        OpenMainMenu();
        StartRound();
        Run("drag D U S T");
        Vector3 shuffle = Game.ShuffleButton.transform.position;
        Vector3 hint = Game.HintButton.transform.position;
        // Finding JUST 8 s after DUST restarts the ten-second count, so 3 s later nothing has
        // moved.
        Run("wait 8", "drag J U S T", "wait 3");
        Assert.Equal(shuffle, Game.ShuffleButton.transform.position);

        // 7 s more make 10 since JUST, and both buttons shake.
        Run("wait 7");
        Assert.NotEqual(shuffle, Game.ShuffleButton.transform.position);
        Assert.NotEqual(hint, Game.HintButton.transform.position);

        // With no coins only the shuffle button shakes. 13 s is long enough for a new ten-second
        // gap.
        UtilManager.Instance.CoinAmount = 0;
        Run("wait 13");
        Assert.NotEqual(shuffle, Game.ShuffleButton.transform.position);
        Assert.Equal(hint, Game.HintButton.transform.position);
    }

    /// <summary>
    /// Rounding to whole units makes small float differences after moves count as the same place.
    /// </summary>
    private static string Place(GameObject tile) =>
        (int)System.Math.Round(tile.transform.position.x) + " " + (int)System.Math.Round(tile.transform.position.y);

    /// <summary>
    /// Word != null keeps only ClosedWord objects that hold a word.
    /// </summary>
    private static ClosedWord[] LiveClosedWords() =>
        PlayerLoop.LiveObjects().Select(o => o.GetComponent<ClosedWord>()).Where(w => w != null && w.Word != null).ToArray();

    private static TextMesh[] ClosedLetters() => LiveClosedWords().SelectMany(w => w.Letters).ToArray();
}
