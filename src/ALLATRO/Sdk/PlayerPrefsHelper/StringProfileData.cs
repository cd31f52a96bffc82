/*
 * A string setting kept encrypted in PlayerPrefs; ProfileData does all loading, decrypting and
 * saving of it.
 */
using ALLATRO.Sdk.SecurityHelper;

namespace ALLATRO.Sdk.PlayerPrefsHelper
{
    public class StringProfileData : ProfileData<string>
    {
        public StringProfileData(string key, string defaultValue, DataEncryption encryption)
            : base(key, defaultValue, encryption)
        {
        }
    }
}
