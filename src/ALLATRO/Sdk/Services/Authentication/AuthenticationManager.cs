using UnityEngine;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using BestHTTP;
using System;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Authentication
{
    /// <summary>
    /// Authentication manager to authenticate account
    /// </summary>
    public class AuthenticationManager : MonoBehaviour, IAuthenticationManager
    {
        /// <summary>
        /// Singleton reference; the first manager to run Awake keeps it for the rest of the
        /// session.
        /// </summary>
        private static AuthenticationManager instance;
        /// <summary>
        /// Token controller of this game
        /// Cache access token from authentication
        /// </summary>
        public TokenController tokenController { get; private set; }

        #region Unity Monobehaviour Methods
        /// <summary>
        /// Unity internal callback.
        /// </summary>
        private void Awake()
        {
            //Singleton pattern
            if (instance == null)
            {
                // The instance is set before Init, and Init must finish before any Register call,
                // because the helpers are null until then.
                instance = this;
                // The manager survives scene loads, so the cached token stays in memory across
                // scenes.
                DontDestroyOnLoad(this.gameObject);
                SdkManager.Instance.RegisterService(ServiceType.AUTHENTICATION, this);
                Init();
            }
            else if (this != instance)
            {
                // A later copy destroys itself, so only one manager is ever registered with the
                // SDK.
                Destroy(this.gameObject);
            }
        }

        void OnDestroy()
        {
            // Also runs for duplicates destroyed in Awake, and passes that duplicate itself.
            SdkManager.Instance.UnregisterService(ServiceType.AUTHENTICATION, this);
        }
        #endregion

        #region IAuthenticationManager
        private AuthenticationByTokenHelper authenByTokenHelper;
        private LinkAccountHelper linkAccountHelper;
        private AuthenticationByCodeHelper authenByCodeHelper;

        /// <summary>
        /// The helpers read tokenController through the manager each time they use it, so creating
        /// it after them is fine; their constructors only store the manager.
        /// </summary>
        private void Init()
        {
            authenByTokenHelper = new AuthenticationByTokenHelper(this);
            linkAccountHelper = new LinkAccountHelper(this);
            authenByCodeHelper = new AuthenticationByCodeHelper(this);
            tokenController = new TokenController();
        }

        /// <summary>
        /// Register listeners of authentication
        /// </summary>
        /// <param name="onSuccess"></param>
        /// <param name="onFail"></param>
        public void RegisterAuthenticationListener(Action<string, long> onSuccess, Action<int, string> onFail)
        {
            authenByTokenHelper.RegisterAuthenticationListener(onSuccess, onFail);
        }

        /// <summary>
        /// Authenticate account to exist account provider key
        /// </summary>
        /// <param name="provider">Provider of provider key</param>
        /// <param name="providerKey">ALLATRO get from platform provider key</param>
        /// <param name="isRefresh">Force refresh token on every fire</param>
        public void AuthenticateAccount(AuthenticationProvider provider, string providerKey, bool isRefresh = false)
        {
            authenByTokenHelper.AuthenticateAccount(provider, providerKey, isRefresh);
        }

        /// <summary>
        /// Get access token from cache
        /// </summary>
        /// <returns>Old exist access token(maybe expired)</returns>
        public string GetCachedAccessToken()
        {
            // Expiry is not checked here; the result can be an empty string when nothing has been
            // cached.
            return tokenController.accessToken;
        }

        /// <summary>
        /// Get user id from cache
        /// </summary>
        /// <returns>Old exist user Id</returns>
        public long GetCachedUserId()
        {
            // Returns 0 when no user has been cached.
            return tokenController.userId;
        }

        /// <summary>
        /// Register listener for link account events
        /// Listener to works with other listeners
        /// </summary>
        /// <param name="onSuccess">Function used when action is success</param>
        /// <param name="onFail">Function used when action is fail</param>
        public void RegisterLinkAccountListener(Action onSuccess, Action<int, string> onFail)
        {
            linkAccountHelper.RegisterLinkAccountListener(onSuccess, onFail);
        }

        /// <summary>
        /// Link current account with other account in game
        /// Other account defined by provider key
        /// </summary>
        /// <param name="provider">The authentication provider</param>
        /// <param name="providerKey">ALLATRO get from platform provider key</param>
        public void LinkAccount(AuthenticationProvider provider, string providerKey)
        {
            linkAccountHelper.LinkAccount(provider, providerKey);
        }

        /// <summary>
        /// Register listener for account link code events
        /// Listener to works with other listeners
        /// </summary>
        /// <param name="onGetLinkCodeSuccess">Function used when get code is success</param>
        /// <param name="onGetLinkCodeFail">Function used when get code is fail</param>
        /// <param name="onAuthenticateLinkCodeSuccess">Function used when authenticate account link code is success</param>
        /// <param name="onAuthenticateLinkCodeFail">Function used when authenticate account link code is fail</param>
        public void RegisterAccountLinkCodeListener(Action<string> onGetLinkCodeSuccess,
            Action<int, string> onGetLinkCodeFail, Action<string, long> onAuthenticateLinkCodeSuccess,
            Action<int, string> onAuthenticateLinkCodeFail)
        {
            // Replaces any link-code listeners registered earlier; only one set is kept.
            authenByCodeHelper.RegisterAccountLinkCodeListener(onGetLinkCodeSuccess, onGetLinkCodeFail, 
                onAuthenticateLinkCodeSuccess, onAuthenticateLinkCodeFail);
        }

        /// <summary>
        /// Request account link code
        /// </summary>
        public void GetAccountLinkCode()
        {
            authenByCodeHelper.GetAccountLinkCode();
        }

        /// <summary>
        /// Authenticate account using account link code
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="providerKey"></param>
        /// <param name="accountLinkCode"></param>
        public void AuthenticateAccountLinkCode(AuthenticationProvider provider, string providerKey, string accountLinkCode)
        {
            authenByCodeHelper.AuthenticateAccountLinkCode(provider, providerKey, accountLinkCode);
        }

        #endregion
    }
}
