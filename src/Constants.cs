using UnityEngine;

/// <summary>
/// The player's shared state: values stored in PlayerPrefs (GetX / SetX) and the session's live values.
/// </summary>
public static class Constants
{
    public static string[] listTip;
    public static string[] listSlogan;

    public static int GetCrystal()
    {
        return PlayerPrefs.GetInt("crystal", 0);
    }

    public static void SetCrystal(int value)
    {
        PlayerPrefs.SetInt("crystal", value);
    }

    /// <summary>1 once the limited-time crystal bonus was claimed.</summary>
    public static int GetReceiveVietNam()
    {
        return PlayerPrefs.GetInt("receive_viet_nam", 0);
    }

    public static void SetReceiveVietNam(int value)
    {
        PlayerPrefs.SetInt("receive_viet_nam", value);
    }
}
