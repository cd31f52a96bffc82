/*
 * Signs a player in from a provider and provider key, reusing the cached token when it can.
 * AuthenticateAccount chooses between answering from the cache and calling GetAccessToken.
 * GetAccessToken sends a GET to auth/token with its parameters in the query string.
 * OnAuthenticateAccount stores the returned token in the shared TokenController and reports to the
 * listener pair set by RegisterAuthenticationListener. The last provider key used is kept in
 * PlayerPrefs, so switching keys forces a new request.
 */
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using System;
using System.Text;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Authentication
{
    public class AuthenticationByTokenHelper : AuthenticationHelper
    {
        public AuthenticationByTokenHelper(AuthenticationManager manager) : base(manager)
        {
        }

        private Action<string, long> onSuccess { get; set; }
        private Action<int, string> onFail { get; set; }

        public void RegisterAuthenticationListener(Action<string, long> onSuccess, Action<int, string> onFail)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;
        }

        /// <summary>
        /// Three paths: a refresh, or a key different from the stored one, always requests a new
        /// token; the same key with a valid cached token reports success at once with no network
        /// call; the same key with an invalid token requests a new one. Example: stored key "a",
        /// called with "a" and isRefresh false while the token is unexpired, gives an immediate
        /// onSuccess. The key is saved before the request is sent, so it stays stored even if the
        /// request then fails.
        /// </summary>
        public void AuthenticateAccount(AuthenticationProvider provider, string providerKey, bool isRefresh = true)
        {
            string oldProviderKey = PlayerPrefs.GetString("ALLATRO.Sdk.Services.Authentication_provider_key", string.Empty);
            if (isRefresh || !oldProviderKey.Equals(providerKey))
            {
                PlayerPrefs.SetString("ALLATRO.Sdk.Services.Authentication_provider_key", providerKey);
                PlayerPrefs.Save();
                GetAccessToken(provider, providerKey);
            }
            else if (tokenController.IsTokenValid())
            {
                if (onSuccess != null)
                {
                    onSuccess(tokenController.accessToken, tokenController.userId);
                }
            }
            else
            {
                PlayerPrefs.SetString("ALLATRO.Sdk.Services.Authentication_provider_key", providerKey);
                PlayerPrefs.Save();
                GetAccessToken(provider, providerKey);
            }
        }

        #region Execute

        private void GetAccessToken(AuthenticationProvider provider, string providerKey)
        {
            try
            {
                int deviceOs = 0;
                                               
                StringBuilder path = new StringBuilder();
                path.Append("auth/token");
                path.Append("?provider=" + ((int)provider));
                // The key is URI-escaped because it goes into the query string; the provider is
                // sent as its enum's integer value.
                path.Append("&provider_key=" + Uri.EscapeDataString(providerKey));
                path.Append("&device_os=" + deviceOs);
                //Make new request
                HTTPRequest request;
                // No auth header is attached here, since this is the call that obtains the token.
                if (SdkManager.Instance.PrepareRequest(path.ToString(), BestHTTP.HTTPMethods.Get, OnAuthenticateAccount, out request))
                {
                    request.Send();
                }
                else if (onFail != null)
                {
                    onFail(400, "Bad Request: Sdk manager is not initialized");
                }
            }
            catch (Exception ex)
            {
                if (onFail != null)
                {
                    onFail(400, "Bad Request: " + ex);
                }
            }
        }

        #endregion

        #region Events

        private void OnAuthenticateAccount(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                if (onFail != null)
                {
                    onFail(408, "Request Time-out: Network connection problems");
                }
            }
            else if (response.IsSuccess)
            {
                // A 2xx reply is still checked through the envelope's own success test; only then
                // is data parsed as a TokenResponse and saved.
                ServerResponse<object> serverResponse = JsonConvert.DeserializeObject<ServerResponse<object>>(response.DataAsText);
                if (serverResponse.IsSuccess())
                {
                    TokenResponse tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(serverResponse.data.ToString());
                    tokenController.SaveToCache(tokenResponse);
                    if (onSuccess != null)
                    {
                        onSuccess(tokenController.accessToken, tokenController.userId);
                    }
                }
                else if (onFail != null)
                {
                    // On failure the first argument is either the envelope code or the HTTP
                    // status, so listeners see both kinds of code in the same parameter.
                    onFail(serverResponse.code, serverResponse.data?.ToString());
                }
            }
            else if (onFail != null)
            {
                onFail(response.StatusCode, response.Message + ": " + response.DataAsText);
            }
        }

        #endregion
    }
}
