/*
 * Checks two one-time steps run at Start: the grants of a first launch, and the copy of an older
 * save's old_ keys into the current keys. Results are read back through Constants and PlayerPrefs.
 * The flags lan_dau_tien and Check Get Data keep each step from running again, so a second Start
 * keeps values changed in between, even while the old_ keys hold other numbers.
 */
using UnityEngine;
using Xunit;

public class SharedStateTests : HostTest
{
    [Fact]
    public void FirstLaunchGrantsCrystalsAndPlanesOnceAndMarksLaterLaunches()
    {
        Start();
        // A first launch gives 20 crystals, unlocks plane 1 and starts plane 0 at level 2.
        Assert.Equal(20, Constants.GetCrystal());
        Assert.Equal(1, Constants.GetLockPlane(1));
        Assert.Equal(2, Constants.GetLevelPlane(0));
        // After the first start lan_dau_tien is 0; the next start sets it to -1.
        Assert.Equal(0, PlayerPrefs.GetInt("lan_dau_tien"));
        // The migration ran too, with no old save: what it copied left the new player's values.
        Assert.Equal(100, Constants.GetEnergy());
        Assert.Equal(1, Constants.GetLevelPlane(2));

        // Values changed before quitting must survive the next Start, proving the grants are not
        // applied again.
        Run("pref crystal 5", "pref level_plane_0 3", "quit");
        Start();
        Assert.Equal(5, Constants.GetCrystal());
        Assert.Equal(3, Constants.GetLevelPlane(0));
        Assert.Equal(-1, PlayerPrefs.GetInt("lan_dau_tien"));
    }

    [Fact]
    public void OldSaveIsCopiedIntoTheNewKeysOnce()
    {
        // The previous version's save on the device; "Check Get Data" is not set yet.
        PlayerPrefs.SetInt("old_gold", 5000);
        PlayerPrefs.SetInt("old_crystal", 70);
        PlayerPrefs.SetInt("old_energy", 40);
        PlayerPrefs.SetInt("old_rocket", 3);
        PlayerPrefs.SetInt("old_level_completed", 12);
        PlayerPrefs.SetInt("old_lock_plane_4", 1);
        PlayerPrefs.SetInt("old_level_plane_4", 5);
        PlayerPrefs.SetInt("old_level_star_2", 3);
        PlayerPrefs.SetInt("old_remove_ads", 1);
        // The old keys are saved before Start so the migration finds them.
        PlayerPrefs.Save();

        Start();
        Assert.Equal(5000, Constants.GetGold());
        Assert.Equal(70, Constants.GetCrystal());
        Assert.Equal(40, Constants.GetEnergy());
        Assert.Equal(3, Constants.GetRocket());
        Assert.Equal(12, Constants.GetLevelCompleted());
        Assert.Equal(1, Constants.GetLockPlane(4));
        Assert.Equal(5, Constants.GetLevelPlane(4));
        Assert.Equal(3, Constants.GetStar());
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // Check Get Data set to 1 marks the migration as done.
        Assert.Equal(1, PlayerPrefs.GetInt("Check Get Data"));

        Run("pref gold 10", "pref old_gold 9999", "quit");
        Start();
        // A later change to old_gold is ignored, and the gold set in the current key stays 10.
        Assert.Equal(10, Constants.GetGold());
    }
}
