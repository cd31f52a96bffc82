using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The points an enemy gave, shown where it died for a moment (GameManager's score pool).
/// </summary>
public class ShowScoreText : SpineTextEff
{
    public Text txtScore;

    public void SetInfo(int score, Vector3 pos)
    {
        txtScore.text = "+" + score;
        SetInfo(pos);
    }
}
