using System;
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Google Play Games for the game: isAuthenticate marks that a sign-in was asked for, and LoadGame loads
/// the player's saved game. A saved game holds the player's stored values (PlayerPrefs ints by key).
/// </summary>
public class PlayGameServiceManager : Singleton<PlayGameServiceManager>
{
    public bool isAuthenticate;

    /// <summary>Loads the first saved game (the one the select UI offers) into PlayerPrefs, then reports the status.</summary>
    public void LoadGame(Action<SavedGameRequestStatus> callback)
    {
        ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
        client.FetchAllSavedGames(DataSource.ReadCacheOrNetwork, (status, games) =>
        {
            client.ReadBinaryData(games[0], (readStatus, data) =>
            {
                if (readStatus == SavedGameRequestStatus.Success)
                {
                    foreach (KeyValuePair<string, int> value in JsonConvert.DeserializeObject<Dictionary<string, int>>(Encoding.UTF8.GetString(data)))
                    {
                        PlayerPrefs.SetInt(value.Key, value.Value);
                    }
                }
                callback(readStatus);
            });
        });
    }
}
