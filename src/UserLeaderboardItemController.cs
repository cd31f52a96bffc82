using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the web leaderboard: the user's name, position and points.
/// </summary>
public class UserLeaderboardItemController : MonoBehaviour
{
    public Text Name;
    public Text Position;
    public Text Points;
}
