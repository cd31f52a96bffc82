/*
 * Links another provider key to the account that is currently signed in. LinkAccount checks the
 * shared token first, then posts the provider and key to auth/provider/link with the token header.
 * OnLinkAccount reads the reply and reports to the listener pair set by
 * RegisterLinkAccountListener. No token data changes here, so the success callback carries no
 * values.
 */
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using BestHTTP;
using Newtonsoft.Json;
using System;
using UnityEngine;
namespace ALLATRO.Sdk.Services.Authentication
{
    public class LinkAccountHelper : AuthenticationHelper
    {
        public LinkAccountHelper(AuthenticationManager manager) : base(manager)
        {
        }

        private Action onSuccess { get; set; }
        private Action<int, string> onFail { get; set; }

        public void RegisterLinkAccountListener(Action onSuccess, Action<int, string> onFail)
        {
            this.onSuccess = onSuccess;
            this.onFail = onFail;
        }

        public void LinkAccount(AuthenticationProvider provider, string providerKey)
        {
            // Linking needs a signed-in account: without a valid cached token nothing is sent and
            // the listener gets 400 straight away.
            if (tokenController.IsTokenValid())
            {
                try
                {
                    //Make new request
                    HTTPRequest request;
                    if (SdkManager.Instance.PrepareRequest("auth/provider/link", BestHTTP.HTTPMethods.Post,
                        OnLinkAccount, out request))
                    {
                        // The header is added unconditionally here because token validity was
                        // already checked above.
                        request.AddHeader("X-Auth-Token", tokenController.accessToken);
                        request.AddField("provider", ((int)provider).ToString());
                        request.AddField("provider_key", providerKey);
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
            else if (onFail != null)
            {
                onFail(400, "You have to login before link account");
            }
        }

        #region Event Listeners

        private void OnLinkAccount(HTTPRequest request, HTTPResponse response)
        {
            // A null response means the request did not complete, and it is reported as 408.
            if (response == null)
            {
                if (onFail != null)
                {
                    onFail(408, "Request Time-out: Network connection problems");
                }
            }
            else if (response.IsSuccess)
            {
                ServerResponse<object> serverResponse = JsonConvert.DeserializeObject<ServerResponse<object>>(response.DataAsText);
                // Success is judged by comparing the envelope code with SdkReturnCode.SUCCESS, not
                // by calling IsSuccess as the other helpers do.
                if (serverResponse.code == SdkReturnCode.SUCCESS)
                {
                    if (onSuccess != null)
                    {
                        onSuccess();
                    }
                }
                else if (onFail != null)
                {
                    onFail(serverResponse.code, serverResponse.data?.ToString());
                }
            }
            else if (onFail != null)
            {
                // A non-success HTTP status is passed through with the message and body joined by
                // a colon.
                onFail(response.StatusCode, response.Message + ": " + response.DataAsText);
            }
        }

        #endregion
    }
}
