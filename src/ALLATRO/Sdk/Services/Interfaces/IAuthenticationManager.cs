/*
 * Declares the account calls: each operation reports only through callbacks registered beforehand,
 * so the matching Register listener call must come first.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Login by provider key or link code, and account linking, reached through
    /// SdkManager.Instance.AuthenticationManager.
    /// </summary>
    public interface IAuthenticationManager : IG2Service
    {
        void RegisterAuthenticationListener(Action<string, long> onSuccess, Action<int, string> onFail);

        void AuthenticateAccount(AuthenticationProvider provider, string providerKey, bool isRefresh = false);

        string GetCachedAccessToken();

        long GetCachedUserId();

        void RegisterLinkAccountListener(Action onSuccess, Action<int, string> onFail);

        void LinkAccount(AuthenticationProvider provider, string providerKey);

        /// <summary>
        /// Two pairs of callbacks: one for fetching a link code, one for logging in with such a
        /// code.
        /// </summary>
        void RegisterAccountLinkCodeListener(Action<string> onGetLinkCodeSuccess, Action<int, string> onGetLinkCodeFail,
            Action<string, long> onAuthenticateLinkCodeSuccess, Action<int, string> onAuthenticateLinkCodeFail);

        void GetAccountLinkCode();

        /// <summary>
        /// Reports through the second pair registered with RegisterAccountLinkCodeListener.
        /// </summary>
        void AuthenticateAccountLinkCode(AuthenticationProvider provider, string providerKey, string accountLinkCode);
    }
}
