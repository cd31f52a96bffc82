using System.Collections;
using System.Collections.Generic;
using ALLATRO.Sdk.Services.PlayerData;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// State of online play: the recorded plays downloaded for online matches and the player's online
/// record on the game server.
/// </summary>
public class OnlineManager
{
    private static OnlineManager instance;

    public List<DataPlayModel> listDataPlay = new List<DataPlayModel>();

    public static OnlineManager getInstance()
    {
        if (instance == null)
        {
            instance = new OnlineManager();
        }
        return instance;
    }

    /// <summary>Keeps the downloaded plays (a JSON list of DataPlayModel) for the next launch.</summary>
    public void saveDataPlays(string data)
    {
        PlayerPrefs.SetString("mem_dataplays", data);
    }

    public void loaddataplay(string data)
    {
        listDataPlay = JsonConvert.DeserializeObject<List<DataPlayModel>>(data);
    }

    /// <summary>Reloads the signed-in player's record (money, wins, losses, level) from the game server.</summary>
    public IEnumerator updatePlayer()
    {
        PlayerModel player = PlayerDataManager.Instance.mPlayer;
        string url = string.Format("http://game.example:7982/galaxy/login?username={0}&displayname={1}&password=&typelogin={2}",
            player.userid, WWW.EscapeURL(player.disname), player.typeuser == 1 ? 0 : 1);
        using (WWW www = new WWW(url))
        {
            yield return www;
            if (www.error == null)
            {
                LoginReModel record = JsonConvert.DeserializeObject<LoginReModel>(www.text);
                player.money = record.money;
                player.win = record.win;
                player.lose = record.lose;
                player.level = record.lelvel;
                player.savedata();
            }
        }
    }

    /// <summary>The map of the online match being played: its type (1: one of the levels 1 to 17) and its level.</summary>
    public int maptype;
    public int mapId;
}
