/*
 * Checks the live ranking 30 s into a round after DUST (order, text, row position, bar width) and
 * that the result screen lists the same names and scores in the final order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreTagTests : PlayerTest
{
    [Fact]
    public void TheRankingShowsScoresBestFirstWithWiderBarsAndTheResultScreenKeepsIt()
    {
        OpenMainMenu();
        StartRound();
        Run("drag D U S T", "wait 30");

        var order = Game.FinalOrderList;
        Assert.Equal(5, order.Count);
        Assert.Equal(Game.ScoreTags.OrderByDescending(t => t.Score), order);
        Assert.Equal(4, Game.ScoreTags[4].Score);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(order[i].Score.ToString(), order[i].ScoreText.text);
            var rect = order[i].GetComponent<RectTransform>();
            // Rows step down by 70 from -192, so the third row sits at -332.
            Assert.Equal(-(192 + 70 * i), rect.anchoredPosition.y);
            // The width is 216 plus 216 times the score over the leader's, so the leader gets 432
            // and half the leader's score gets 324.
            Assert.Equal(216f + 216f * order[i].Score / order[0].Score, rect.sizeDelta.x, 3);
        }

        Run("wait 70", "click DontContinueButton", "wait 1");
        var shown = ResultSceneController.Instance.ScoreTags;
        var final = Game.FinalOrderList;
        Assert.Equal(final.Select(t => t.NameText.text + " " + t.ScoreText.text), shown.Select(t => t.NameText.text + " " + t.ScoreText.text));
    }
}
