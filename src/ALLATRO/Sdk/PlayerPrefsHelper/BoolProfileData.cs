/*
 * A bool setting kept encrypted in PlayerPrefs through ProfileData, which also does all loading
 * and saving; it can be read directly as a bool.
 */
using ALLATRO.Sdk.SecurityHelper;

namespace ALLATRO.Sdk.PlayerPrefsHelper
{
    public class BoolProfileData : ProfileData<bool>
    {
        public BoolProfileData(string key, bool defaultValue, DataEncryption encryption)
            : base(key, defaultValue, encryption)
        {
        }

        public static implicit operator bool(BoolProfileData profileData)
        {
            return profileData.data;
        }
    }
}
