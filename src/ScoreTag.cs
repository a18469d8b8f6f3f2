using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the ranking: a name and a score; setting Score also shows it.
/// </summary>
public class ScoreTag : MonoBehaviour
{
    public Text NameText;
    public Text ScoreText;

    private int score;
    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            ScoreText.text = score.ToString();
        }
    }
}
