using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using System;
using UnityEngine;
using System.Text;

namespace ALLATRO.Sdk.Services.Authentication
{
    /// <summary>
    /// Holds the access token, its expiry and the user id, mirrored in PlayerPrefs so they survive
    /// restarts.
    /// </summary>
    public class TokenController
    {
        /// <summary>
        /// Access token to use services of server
        /// </summary>
        public string accessToken { get; private set; }
        /// <summary>
        /// Time to expire accessToken
        /// Token invalid after expired
        /// The token will be refreshed if the token is expire
        /// </summary>
        public DateTime expireTime { get; private set; }
        /// <summary>
        /// User Id use to call other services
        /// </summary>
        public long userId { get; private set; }

        public TokenController()
        {
            LoadFromCache();
        }

        private void LoadFromCache()
        {
            // Empty when no token has been stored.
            accessToken = PlayerPrefs.GetString("ALLATRO.Sdk.Services.Authentication_access_token", string.Empty);
            DateTime tempDate;
            // The stored time is parsed with the current culture, the same culture ToString uses
            // when saving.
            if (DateTime.TryParse(PlayerPrefs.GetString("ALLATRO.Sdk.Services.Authentication_expire_time", string.Empty), out tempDate))
            {
                expireTime = tempDate;
            }
            else
            {
                // An unreadable or missing expiry is set one day in the past, so the token counts
                // as expired.
                expireTime = DateTime.Now.AddDays(-1);
            }

            long userIdTemp;
            // A missing or unreadable user id becomes 0, which IsTokenValid rejects.
            if (Int64.TryParse(PlayerPrefs.GetString("ALLATRO.Sdk.Services.Authentication_user_id", "0"), out userIdTemp))
            {
                userId = userIdTemp;
            }
            else
            {
                userId = 0;
            }
        }

        public void SaveToCache(TokenResponse tokenResponse)
        {
            if (tokenResponse.accessToken != null)
                accessToken = tokenResponse.accessToken;
            else
                accessToken = string.Empty;
            try
            {
                // expires_in is counted from the moment the response is handled; for example, 3600
                // expires one hour from now. If AddSeconds overflows, the catch marks the token as
                // already expired.
                expireTime = DateTime.Now.AddSeconds(tokenResponse.expireTime);
            }
            catch
            {
                expireTime = DateTime.Now.AddDays(-1);
            }

            // Non-positive ids are stored as 0, so that token never passes IsTokenValid.
            if (tokenResponse.userId > 0)
                userId = tokenResponse.userId;
            else
                userId = 0;

            PlayerPrefs.SetString("ALLATRO.Sdk.Services.Authentication_access_token", accessToken);
            // The expiry is stored as local time, matching the DateTime.Now comparison in
            // IsTokenValid.
            PlayerPrefs.SetString("ALLATRO.Sdk.Services.Authentication_expire_time", expireTime.ToString());
            PlayerPrefs.SetString("ALLATRO.Sdk.Services.Authentication_user_id", userId.ToString());
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Check access token if is stull valid or missing
        /// If the token is valid and not expire then return true
        /// If the token invalid or expired then return false
        /// If the token is invalid or expired please request new token
        /// </summary>
        /// <returns> true - if token still valid or false - if token invalid or expire</returns>
        public bool IsTokenValid()
        {
            // All three must hold: a non-empty token, a future expiry and a positive user id.
            if (!string.IsNullOrEmpty(accessToken) && (expireTime > DateTime.Now) && userId > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
