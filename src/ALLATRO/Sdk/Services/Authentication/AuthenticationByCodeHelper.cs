/*
 * Lets a player get a short account link code on one device and redeem it on another to sign in to
 * the same account. GetAccountLinkCode sends a GET to auth/code. AuthenticateAccountLinkCode posts
 * the code, a provider and a provider key to auth/code/verify. Each reply arrives in its own
 * private callback. Results reach the caller only through the four delegates set by
 * RegisterAccountLinkCodeListener, so that must be called first or outcomes are dropped. A
 * verified code yields a token that is saved into the TokenController owned by the manager, which
 * the other helpers read as well.
 */
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using System;
using UnityEngine;
namespace ALLATRO.Sdk.Services.Authentication
{
    public class AuthenticationByCodeHelper : AuthenticationHelper
    {
        public AuthenticationByCodeHelper(AuthenticationManager manager) : base(manager)
        {
        }

        /// <summary>
        /// Listener delegates stay null until RegisterAccountLinkCodeListener runs, and every call
        /// site checks for null before invoking one.
        /// </summary>
        private Action<String> onGetCodeSuccess { get; set; }
        private Action<int, String> onGetCodeFail { get; set; }
        private Action<String, long> onAuthenticateCodeSuccess { get; set; }
        private Action<int, String> onAuthenticateCodeFail { get; set; }

        public void RegisterAccountLinkCodeListener(
            Action<String> onGetLinkCodeSuccess, Action<int, String> onGetLinkCodeFail,
            Action<String, long> onAuthenticateLinkCodeSuccess,Action<int, String> onAuthenticateLinkCodeFail)
        {
            // Registering again replaces all four delegates, so only the latest listener gets
            // results; passing null for one of them silences that outcome.
            this.onGetCodeSuccess = onGetLinkCodeSuccess;
            this.onGetCodeFail = onGetLinkCodeFail;
            this.onAuthenticateCodeSuccess = onAuthenticateLinkCodeSuccess;
            this.onAuthenticateCodeFail = onAuthenticateLinkCodeFail;
        }

        public void GetAccountLinkCode()
        {
            try
            {
                //Make new request
                HTTPRequest request;
                // PrepareRequest reports through its bool whether a request could be built; on
                // false nothing is sent and the fail listener gets status 400 at once.
                if (SdkManager.Instance.PrepareRequest("auth/code", BestHTTP.HTTPMethods.Get,
                    OnGetAccountLinkCode, out request))
                {
                    // The token header is attached only when the cached token is non-empty,
                    // unexpired and has a positive user id; otherwise the request goes out without
                    // it.
                    if (tokenController.IsTokenValid())
                    {
                        request.AddHeader("X-Auth-Token", tokenController.accessToken);
                    }
                    request.Send();
                }
                else if (onGetCodeFail != null)
                {
                    onGetCodeFail(400, "Bad Request: Sdk manager is not initialized");
                }
            }
            catch (Exception ex)
            {
                // Any exception while building or sending becomes a 400 failure carrying the
                // exception text, instead of propagating to the caller.
                if (onGetCodeFail != null)
                {
                    onGetCodeFail(400, "Bad Request: " + ex);
                }
            }
        }

        public void AuthenticateAccountLinkCode(AuthenticationProvider provider, string providerKey, string accountLinkCode)
        {
            try
            {
                //Make new request
                HTTPRequest request;
                if (SdkManager.Instance.PrepareRequest("auth/code/verify", BestHTTP.HTTPMethods.Post,
                    OnAuthenticateAccountLinkCode, out request))
                {
                    if (tokenController.IsTokenValid())
                    {
                        request.AddHeader("X-Auth-Token", tokenController.accessToken);
                    }
                    request.AddField("code", accountLinkCode);
                    // The provider enum is sent as its integer value in text form, the same
                    // encoding the other helpers use.
                    request.AddField("provider", ((int)provider).ToString());
                    request.AddField("provider_key", providerKey);
                    request.Send();
                }
                else if (onAuthenticateCodeFail != null)
                {
                    onAuthenticateCodeFail(400, "Bad Request: Sdk manager is not initialized");
                }
            }
            catch (Exception ex)
            {
                if (onAuthenticateCodeFail != null)
                {
                    onAuthenticateCodeFail(400, "Bad Request: " + ex);
                }
            }
        }
        #region Request Callbacks

        /// <summary>
        /// Runs when the GET completes; a null response is treated as a lost connection and
        /// reported as 408.
        /// </summary>
        private void OnGetAccountLinkCode(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                if (onGetCodeFail != null)
                {
                    onGetCodeFail(408, "Request Time-out: Network connection problems");
                }
            }
            else if (response.IsSuccess)
            {
                // The body is parsed as a LinkCodeResponse, but only its code reaches the
                // listener; the expires_in value is not passed on.
                LinkCodeResponse linkCodeResponse = JsonConvert.DeserializeObject<LinkCodeResponse>(response.DataAsText);
                if (onGetCodeSuccess != null)
                {
                    onGetCodeSuccess(linkCodeResponse.code);
                }
            }
            else if (onGetCodeFail != null)
            {
                // A non-success HTTP status is passed through unchanged, with the status message
                // and body joined by a colon.
                onGetCodeFail(response.StatusCode, response.Message + ":" + response.DataAsText);
            }
        }

        private void OnAuthenticateAccountLinkCode(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                if (onAuthenticateCodeFail != null)
                {
                    onAuthenticateCodeFail(408, "Request Time-out: Network connection problems");
                }
            }
            else if (response.IsSuccess)
            {
                // A 2xx reply can still carry a failure: the body is an envelope whose own code
                // decides success, and whose data holds either the token payload or an error
                // description.
                ServerResponse<object> serverResponse = JsonConvert.DeserializeObject<ServerResponse<object>>(response.DataAsText);
                if (serverResponse.IsSuccess())
                {
                    // The data payload is turned back into text with ToString and parsed again as
                    // a TokenResponse.
                    TokenResponse tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(
                        serverResponse.data.ToString());
                    // Saving replaces the shared token, expiry and user id and persists them to
                    // PlayerPrefs before the listener runs, so the listener is handed the new
                    // values read back from tokenController.
                    tokenController.SaveToCache(tokenResponse);
                    if (onAuthenticateCodeSuccess != null)
                    {
                        onAuthenticateCodeSuccess(tokenController.accessToken, tokenController.userId);
                    }
                }
                else if (onAuthenticateCodeFail != null)
                {
                    // data is read with a null-conditional, so an envelope without data still
                    // reports its code, with a null message.
                    onAuthenticateCodeFail(serverResponse.code, serverResponse.data?.ToString());
                }
            }
            else if (onAuthenticateCodeFail != null)
            {
                onAuthenticateCodeFail(response.StatusCode, response.Message + ": " + response.DataAsText);
            }
        }

        #endregion
    }
}
