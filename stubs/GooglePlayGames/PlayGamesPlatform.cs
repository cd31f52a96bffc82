// Stand-in for Google Play Games' platform (GooglePlayGames): the saved games of the signed-in player,
// kept in memory per device. A test puts one there with the stand-in-only AddSavedGame.
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Instance
        {
            get { return instance; }
        }

        public ISavedGameClient SavedGame
        {
            get { return UnityEngine.StandinDevice.State<SavedGameClient>(); }
        }

        /// <summary>Stand-in only: the player has a saved game with this name and data in the cloud.</summary>
        public void AddSavedGame(string filename, byte[] data)
        {
            UnityEngine.StandinDevice.State<SavedGameClient>().Add(filename, data);
        }
    }
}
