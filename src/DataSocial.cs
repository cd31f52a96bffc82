using UnityEngine;

/// <summary>
/// The player's social data: the best packed leaderboard score (kept in ParaSocial.highScore) and the
/// player's downloaded avatar.
/// </summary>
public class DataSocial : MonoBehaviour
{
    public static DataSocial instance;

    public Texture2D avatarPlayer;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>Keeps the score when it beats the best one (scores are packed by SocialController.SetScore).</summary>
    public void SetScoreSocial(int score)
    {
        if (score > ParaSocial.highScore)
        {
            ParaSocial.highScore = score;
        }
    }
}
