/*
 * Unity component for driving the authentication service by hand. Its public methods pass the
 * inspector-set provider and key to the manager. Its callbacks log results and keep the latest
 * token, user id and link code. Start must run before any public method, because the manager
 * reports only through the listeners registered there. A code received through GetAccountLinkCode
 * is stored and later sent by AuthenticateAccountLinkCode.
 */
using UnityEngine;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.Interfaces;

namespace ALLATRO.Sdk.Services.Authentication
{
    public class AuthenticationTest : MonoBehaviour
    {
        private string accessToken;
        private long userId;
        private string accountLinkCode;

        public AuthenticationProvider provider = AuthenticationProvider.GOOGLE;
        public string providerKey = "1000";

        // Use this for initialization
        void Start()
        {
            SdkManager.Instance.AuthenticationManager.RegisterAuthenticationListener(OnAuthenticateAccountSuccess, OnAuthenticateAccountFail);
            SdkManager.Instance.AuthenticationManager.RegisterLinkAccountListener(OnLinkAccountSuccess, OnLinkAccountFail);
            // The account sign-in handlers are also passed as the link-code verification handlers,
            // so a successful code redemption updates accessToken and userId through
            // OnAuthenticateAccountSuccess.
            SdkManager.Instance.AuthenticationManager.RegisterAccountLinkCodeListener(OnGetLinkCodeSuccess, OnGetLinkCodeFail,
                OnAuthenticateAccountSuccess, OnAuthenticateAccountFail);
        }

        /// <summary>
        /// Authenticate new account by provider key
        /// </summary>
        public void AuthenticateAccount()
        {
            // isRefresh false lets the helper answer from the cached token when the key matches
            // the last one used.
            SdkManager.Instance.AuthenticationManager.AuthenticateAccount(provider, providerKey, false);
        }

        /// <summary>
        /// Link exist account to provider provider key
        /// </summary>
        public void LinkAccount()
        {
            SdkManager.Instance.AuthenticationManager.LinkAccount(provider, providerKey);
        }

        /// <summary>
        /// Get link code for account to link on another device
        /// </summary>
        public void GetAccountLinkCode()
        {
            SdkManager.Instance.AuthenticationManager.GetAccountLinkCode();
        }

        /// <summary>
        /// Authenticate account by link code and provider key for new devicd
        /// </summary>
        public void AuthenticateAccountLinkCode()
        {
            // accountLinkCode is set only after OnGetLinkCodeSuccess has run, so
            // GetAccountLinkCode has to succeed first.
            SdkManager.Instance.AuthenticationManager.AuthenticateAccountLinkCode(provider, providerKey, accountLinkCode);
        }

        /// <summary>
        /// Logs the values stored by the last success callback; before any success they are null
        /// and 0.
        /// </summary>
        public void PrintAuthenticationInfo()
        {
            Debug.Log("Access token: " + accessToken);
            Debug.Log("User Id: " + userId);
        }

        void OnAuthenticateAccountSuccess(string accessToken, long userId)
        {
            Debug.Log(string.Format("OnAuthenticateAccountSuccess: accessToken={0}, UserId={1}", accessToken, userId));
            this.accessToken = accessToken;
            this.userId = userId;
        }

        /// <summary>
        /// httpStatusCode holds either an HTTP status or a server envelope code, depending on where
        /// the failure arose.
        /// </summary>
        void OnAuthenticateAccountFail(int httpStatusCode, string message)
        {
            Debug.Log("OnAuthenticateAccountFail: " + httpStatusCode + " - " + message);
        }

        void OnLinkAccountSuccess()
        {
            Debug.Log("OnLinkAccountSuccess");
        }
        void OnLinkAccountFail(int httpStatusCode, string message)
        {
            Debug.Log("OnLinkAccountFail: " + httpStatusCode + " - " + message);
        }

        void OnGetLinkCodeSuccess(string accountLinkCode)
        {
            Debug.Log("OnGetLinkCodeSuccess: " + accountLinkCode);
            this.accountLinkCode = accountLinkCode;
        }
        void OnGetLinkCodeFail(int httpStatusCode, string message)
        {
            Debug.Log("OnGetLinkCodeFail: " + httpStatusCode + " - " + message);
        }

        void OnAuthenticateAccountLinkCodeSuccess(string accessToken, long userId)
        {
            Debug.Log("OnAuthenticateAccountLinkCodeSuccess: " + accessToken +"; UserId = " + userId);
            this.accessToken = accessToken;
            this.userId = userId;
        }

        void OnAuthenticateAccountLinkCodeFail(int httpStatusCode, string message)
        {
            Debug.Log("OnAuthenticateAccountLinkCodeFail: " + httpStatusCode + " - " + message);
        }
    }

}
