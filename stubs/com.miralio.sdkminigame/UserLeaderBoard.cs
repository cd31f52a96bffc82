// Stand-in for the social SDK's UserLeaderBoard (com.miralio.sdkminigame): one Facebook user in a
// leaderboard or a friends list, with the score kept for them.
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class UserLeaderBoard
    {
        public string id;
        public string userName;
        public int score;
        public Sprite avatar;
    }
}
