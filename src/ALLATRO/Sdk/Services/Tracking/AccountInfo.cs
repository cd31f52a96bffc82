/*
 * Keeps the account name and id attached to tracking events, and persists them in PlayerPrefs
 * across launches.
 */
using System;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class AccountInfo
    {
        public AccountInfo()
        {
            // The device name is only a default: LoadAccount then overwrites it with the cached
            // name, which is empty when nothing was saved.
            accountName = SystemInfo.deviceName;
            accountId = 0;
            LoadAccount();
        }

        public string accountName { get; private set; }

        public long accountId { get; private set; }
        
        
        public void LoadAccount()
        {
            // load from cache
            try
            {
                accountName = PlayerPrefs.GetString(Constants.CACHE_ACCOUNT_NAME_KEY, string.Empty);
                // An unparsable cached id throws here and is ignored. The name already read is
                // kept, and accountId stays 0.
                accountId = Int64.Parse(PlayerPrefs.GetString(Constants.CACHE_ACCOUNT_ID_KEY, "0"));
            }
            catch (Exception)
            {
            }
        }
        
        public void SaveAccount(string accountName, long accountId)
        {
            this.accountName = accountName;
            this.accountId = accountId;

            PlayerPrefs.SetString(Constants.CACHE_ACCOUNT_NAME_KEY, accountName);
            PlayerPrefs.SetString(Constants.CACHE_ACCOUNT_ID_KEY, accountId.ToString());
            PlayerPrefs.Save();
        }
    }
}
