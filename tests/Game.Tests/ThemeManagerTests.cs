/*
 * Checks that the theme picked on the main menu colours the round: the word text and lines for
 * wrong, correct and already-found words, the line being dragged, and the found word's hidden
 * letters. It also checks the found word in the result list.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThemeManagerTests : PlayerTest
{
    private static Theme Theme => ThemeManager.Instance.ActiveTheme;

    /// <summary>Lines keep their own alpha.</summary>
    private static void AssertColour(Color expected, Color actual) => Assert.Equal(expected, new Color(actual.r, actual.g, actual.b));

    private static void AssertLinesAre(Color color)
    {
        Assert.NotEmpty(Game.linesArr);
        Assert.All(Game.linesArr, line => AssertColour(color, line.GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void TheMainMenuPicksOneOfItsThemesAndTheRoundAndResultShowItsColours()
    {
        OpenMainMenu();
        Assert.Contains(Theme, ThemeManager.Instance.Themes);
        // The three themes must differ in their correct colour, so a check against the wrong theme
        // would fail.
        Assert.Equal(3, ThemeManager.Instance.Themes.Select(t => t.CorrectColor).Distinct().Count());
        StartRound();

        // DUS is not a word, so it shows the wrong colour at release and the word colour again 0.3
        // s later.
        Press("D", "U", "S");
        Release();
        Assert.Equal(Theme.WrongColor, Game.WordText.color);
        AssertLinesAre(Theme.WrongColor);
        Run("wait 0.3");
        Assert.Equal(Theme.WordColor, Game.WordText.color);

        Press("D", "U", "S", "T");
        Release();
        Assert.Equal(Theme.CorrectColor, Game.WordText.color);
        AssertLinesAre(Theme.CorrectColor);
        Run("wait 0.3");
        Assert.All(ClosedWordsManager.Instance.FindClosedWord("DUST").Letters, l => Assert.Equal(Theme.ClosedWordTextColor, l.color));

        Press("D", "U");
        // While D and U are held, the line shows the theme's line colour, before any release.
        AssertColour(Theme.LineColor, Game.CurrentLine.GetComponent<SpriteRenderer>().color);
        Release();
        Run("wait 0.3");
        Press("D", "U", "S", "T");
        Release();
        // DUST a second time gives the already-found colour.
        Assert.Equal(Theme.AlreadyFoundColor, Game.WordText.color);

        Run("wait 90", "click DontContinueButton", "wait 1");
        Transform list = ResultSceneController.Instance.ScrollViewContent.transform;
        var rows = PlayerLoop.LiveObjects().Where(o => o.transform.parent == list).Select(o => o.GetComponent<Text>()).ToList();
        // There are 17 rows, one per hidden word. Only DUST was found and takes the found colour,
        // and the others stay white.
        Assert.Equal(17, rows.Count);
        Assert.Equal(Theme.ResultSceneFoundWordColor, rows.Single(t => t.text == "DUST").color);
        Assert.All(rows.Where(t => t.text != "DUST"), t => Assert.Equal(Color.white, t.color));
    }
}
