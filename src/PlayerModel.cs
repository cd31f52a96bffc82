using UnityEngine;

/// <summary>
/// The player's online profile (who is logged in, with which account type, and the online record),
/// kept in PlayerPrefs.
/// </summary>
public class PlayerModel
{
    public string userid = string.Empty;
    public string disname = string.Empty;
    /// <summary>1 for a Facebook account, 0 for the other login.</summary>
    public int typeuser;
    public int islogin;
    public int money;
    public int win;
    public int lose;
    public int level;

    public void getMemUser()
    {
        userid = PlayerPrefs.GetString("mem_userid", string.Empty);
        disname = PlayerPrefs.GetString("mem_disname", string.Empty);
        typeuser = PlayerPrefs.GetInt("mem_typeuser", 0);
        islogin = PlayerPrefs.GetInt("mem_islogin", 0);
        money = PlayerPrefs.GetInt("mem_money", 0);
        win = PlayerPrefs.GetInt("mem_win", 0);
        lose = PlayerPrefs.GetInt("mem_lose", 0);
        level = PlayerPrefs.GetInt("mem_level", 0);
    }

    public void savedata()
    {
        PlayerPrefs.SetString("mem_userid", userid);
        PlayerPrefs.SetString("mem_disname", disname);
        PlayerPrefs.SetInt("mem_typeuser", typeuser);
        PlayerPrefs.SetInt("mem_islogin", islogin);
        PlayerPrefs.SetInt("mem_money", money);
        PlayerPrefs.SetInt("mem_win", win);
        PlayerPrefs.SetInt("mem_lose", lose);
        PlayerPrefs.SetInt("mem_level", level);
        PlayerPrefs.Save();
    }
}
