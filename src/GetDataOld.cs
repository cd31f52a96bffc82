/*
 * Each getter reads one int from the old save under its own "old_" key and hands
 * PlayerPrefs.GetInt a default for a missing key. The general counters and the per-plane values
 * default to the current value from Constants. The per-level score, the stars and the remove-ads
 * flag default to 0 instead.
 */
using UnityEngine;

/// <summary>
/// Reads the previous version's save (its own PlayerPrefs keys, prefixed "old_") for GetData's one-time
/// migration. A value the old save does not have reads as this version's own, so the copy leaves it as it is.
/// </summary>
public static class GetDataOld
{
    public static int GetGold()
    {
        return PlayerPrefs.GetInt("old_gold", Constants.GetGold());
    }

    public static int GetCrystal()
    {
        return PlayerPrefs.GetInt("old_crystal", Constants.GetCrystal());
    }

    public static int GetEnergy()
    {
        return PlayerPrefs.GetInt("old_energy", Constants.GetEnergy());
    }

    public static int GetRocket()
    {
        return PlayerPrefs.GetInt("old_rocket", Constants.GetRocket());
    }

    public static int GetShield()
    {
        return PlayerPrefs.GetInt("old_shield", Constants.GetShield());
    }

    public static int GetSupport()
    {
        return PlayerPrefs.GetInt("old_support", Constants.GetSupport());
    }

    public static int GetLevelMissile()
    {
        return PlayerPrefs.GetInt("old_level_missile", Constants.GetLevelMissile());
    }

    public static int GetLevelSupport()
    {
        return PlayerPrefs.GetInt("old_level_support", Constants.GetLevelSupport());
    }

    public static int GetLevelShield()
    {
        return PlayerPrefs.GetInt("old_level_shield", Constants.GetLevelShield());
    }

    public static int GetTotalHighScore()
    {
        return PlayerPrefs.GetInt("old_total_high_score", Constants.GetTotalHighScore());
    }

    public static int GetLevelCompleted()
    {
        return PlayerPrefs.GetInt("old_level_completed", Constants.GetLevelCompleted());
    }

    /// <summary>
    /// The key carries the plane number exactly as given, so plane 3 reads "old_level_plane_3" and,
    /// if that key is absent, Constants.GetLevelPlane(3).
    /// </summary>
    public static int GetLevelPlane(int plane)
    {
        return PlayerPrefs.GetInt("old_level_plane_" + plane, Constants.GetLevelPlane(plane));
    }

    public static int GetLockPlane(int plane)
    {
        return PlayerPrefs.GetInt("old_lock_plane_" + plane, Constants.GetLockPlane(plane));
    }

    /// <summary>
    /// Unlike the getters above, a level missing from the old save reads 0 here rather than this
    /// version's value; level 5 reads "old_high_score_5".
    /// </summary>
    public static int GetHighScore(int level)
    {
        return PlayerPrefs.GetInt("old_high_score_" + level, 0);
    }

    public static int GetLevelStar(int level)
    {
        return PlayerPrefs.GetInt("old_level_star_" + level, 0);
    }

    /// <summary>
    /// The old remove-ads flag is read as an int and is 0 when the key is absent.
    /// </summary>
    public static int LoadDataRemoveAds()
    {
        return PlayerPrefs.GetInt("old_remove_ads", 0);
    }
}
