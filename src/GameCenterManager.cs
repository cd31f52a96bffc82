/*
 * Wraps Unity's Social API. It authenticates the local user, maps numeric achievement ids to
 * platform string ids for progress reports, and reports high scores to one of two leaderboards
 * chosen by Constants.isEnless.
 */
using UnityEngine;

public class GameCenterManager : Singleton<GameCenterManager> {
	private static System.Action<bool> ajs;
	private void Start () {
	}
	public void Authenticate(System.Action<bool> callback)
	{
		Social.localUser.Authenticate (callback);
	}
	/// <summary>
	/// Ids 1 to 15 map to platform ids. Any other id leaves the string empty, and that empty id is
	/// still reported.
	/// </summary>
	public void UpdateAchievement(int id, float progressPercent = 100f,System.Action<bool> callback = null)
	{
		Debug.Log("call UpdateAchievement : ");
		string achiemntId = "";
		switch (id)
		{
			case 1:
				achiemntId = "upgrade1st_2";
				break;
			case 2:
				achiemntId = "missle1st_2";
				break;
			case 3:
				achiemntId = "galaxycrew1st_2";
				break;
			case 4:
				achiemntId = "shield1st_2";
				break;
			case 5:
				achiemntId = "upgrade2nd_2";
				break;
			case 6:
				achiemntId = "upgrade3rd_2";
				break;
			case 7:
				achiemntId = "upgrade4th_2";
				break;
			case 8:
				achiemntId = "shipunlock1st_2";
				break;
			case 9:
				achiemntId = "shipunlock2nd_2";
				break;
			case 10:
				achiemntId = "shipunlock3rd_2";
				break;
			case 11:
				achiemntId = "enemy100_2";
				break;
			case 12:
				achiemntId = "enemy500_2";
				break;
			case 13:
				achiemntId = "enemy1000_2";
				break;
			case 14:
				achiemntId = "facebooklike_2";
				break;
			case 15:
				achiemntId = "twitterfollow_2";
				break;
			
		}
		// The result is forwarded only when a callback was supplied.
		Social.ReportProgress(achiemntId, progressPercent, (bool result) => {

			if(callback != null)
				callback(result);
		});
	}
	public void AchievementProgressCallback(bool result) {
		Debug.Log("update achievement Poregress : "+result);
	}
	public void SaveHighScore(int newHighscore)
	{
		string leaderboardID;
		// A value of 0 selects the normal leaderboard; any other value selects the endless one.
		if (Constants.isEnless.Value == 0)
			leaderboardID = "YOUR_LEADERBOARD_ID_HIGHSCORE";
		else
			leaderboardID = "YOUR_LEADERBOARD_ID_ENDLESS_HIGHSCORE";
		Social.ReportScore(newHighscore, leaderboardID, success =>
			{
			});
	}
}
