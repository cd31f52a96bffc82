/*
 * Opens the profile stores in Awake so they are ready before Start uses them. On the first run,
 * Start migrates saved progress from the old store into Constants, guarded by the "Check Get Data"
 * flag. It also applies a one-time first-launch grant. The "lan_dau_tien" flag goes from missing
 * (read as 1) to 0 on the first launch and to -1 on every launch after. FIRhelper requires -1
 * before showing an event notice.
 */
using UnityEngine;

public class GetData : MonoBehaviour {

	void Awake () 
	{
		ProfileManagerOld.init ("old_profile_store", "YOUR_PROFILE_PASSWORD");
		ProfileManager.Init ("profile_store", "YOUR_PROFILE_PASSWORD");
	}
    void Start()
    {
		if (PlayerPrefs.GetInt ("Check Get Data", 0) == 0) 
		{
			SetDataOldVersion ();
		}
        if (PlayerPrefs.GetInt("lan_dau_tien", 1) == 1)
        {
            PlayerPrefs.SetInt("lan_dau_tien", 0);
            // Tops the crystal balance up to 20 only if it is below 20; a higher balance is kept.
            if (Constants.GetCrystal() < 20)
            {
                Constants.SetCrystal(20);
            }
            Constants.SetLockPlane(1, 1);
            Constants.SetLevelPlane(0, 2);
        }
        else
        {
            PlayerPrefs.SetInt("lan_dau_tien", -1);
        }
    }

	public void SetDataOldVersion()
	{
		// Phần Sức mạnh
		Constants.SetRocket (GetDataOld.GetRocket ());
		Constants.SetShield (GetDataOld.GetShield ());
		Constants.SetSupport (GetDataOld.GetSupport ());
		Constants.lastCoin.Value = GetDataOld.GetGold ();
		Constants.lastCrystal.Value = GetDataOld.GetCrystal ();
		Constants.energyToPlay.Value = GetDataOld.GetEnergy ();
		Constants.SaveCoin();
		Constants.SaveCrystal();
		Constants.SaveEnergy();

		// Phần Level 
		Constants.SetTotalHighScore (GetDataOld.GetTotalHighScore());
		Constants.SetLevelCompleted (GetDataOld.GetLevelCompleted());
		Constants.SetLevelMissile (GetDataOld.GetLevelMissile());
		Constants.SetLevelSupport (GetDataOld.GetLevelSupport());
		Constants.SetLevelShield (GetDataOld.GetLevelShield());

		// Phần máy bay
		for (int i = 0; i < 12; i++) 
		{
			Constants.SetLevelPlane (i, GetDataOld.GetLevelPlane (i));
			Constants.SetLockPlane (i, GetDataOld.GetLockPlane (i));
		}
		// Mỗi màn
		for (int i = 0; i < 60; i++) 
		{
			Constants.SetHighScore (i, GetDataOld.GetHighScore (i));
			Constants.SetLevelStar (i, GetDataOld.GetLevelStar (i));
		}
		// Remove ADs
		PlayerPrefs.SetInt ("RemoveAds",GetDataOld.LoadDataRemoveAds());

		// The flag is set only after every copy, so an interrupted migration runs again on the
		// next launch.
		PlayerPrefs.SetInt ("Check Get Data", 1);
	}


}
