using System.Collections.Generic;
using com.miralio.sdkminigame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The friends' leaderboard panel: one row per friend of SocialController.listUser (place, name, score)
/// and the player's own place.
/// </summary>
public class HandlePanelLeaderBoard : MonoBehaviour
{
    public static HandlePanelLeaderBoard instance;

    public Text[] rows;
    public Text txtRankPlayer;

    private void Awake()
    {
        instance = this;
    }

    public void ShowLeaderBoard()
    {
        List<UserLeaderBoard> users = SocialController.instance.listUser;
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].gameObject.SetActive(i < users.Count);
            if (i < users.Count)
            {
                rows[i].text = (i + 1) + ". " + users[i].userName + " " + users[i].score;
            }
        }
        txtRankPlayer.text = ParaSocial.rankNow >= 0 ? "YOUR RANK: " + (ParaSocial.rankNow + 1) : string.Empty;
    }
}
