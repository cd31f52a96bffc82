// Stand-in for Google Play Games' saved games (GooglePlayGames.BasicApi.SavedGame and DataSource): the
// select UI picks the first saved game (or is closed when there is none); fetching lists them and reading
// gives a game's data. Each answer comes on the next frame, as the service answers later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        BadInputError = -4
    }

    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2
    }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback);
        void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    internal sealed class SavedGameClient : ISavedGameClient
    {
        private sealed class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public byte[] data;
        }

        private readonly List<Metadata> games = new List<Metadata>();

        internal void Add(string filename, byte[] data)
        {
            games.RemoveAll(g => g.Filename == filename);
            games.Add(new Metadata { Filename = filename, data = data });
        }

        /// <summary>
        /// The title and the create and delete flags are ignored, and a maxDisplayedSavedGames of
        /// zero counts as closing the UI.
        /// </summary>
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI, Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            Metadata chosen = games.Count > 0 && maxDisplayedSavedGames > 0 ? games[0] : null;
            Engine.RunOnMainThread(() => callback(chosen != null ? SelectUIStatus.SavedGameSelected : SelectUIStatus.UserClosedUI, chosen));
        }

        /// <summary>
        /// The DataSource argument is ignored; both sources list the same in-memory games.
        /// </summary>
        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            List<ISavedGameMetadata> list = new List<ISavedGameMetadata>(games);
            Engine.RunOnMainThread(() => callback(SavedGameRequestStatus.Success, list));
        }

        /// <summary>
        /// Any game still in the list is read without being opened, where the real client needs
        /// metadata returned by an open call.
        /// </summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            Metadata game = games.Find(g => g == metadata);
            Engine.RunOnMainThread(() => completedCallback(game != null ? SavedGameRequestStatus.Success : SavedGameRequestStatus.BadInputError, game?.data));
        }
    }
}
