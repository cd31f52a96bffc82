/*
 * Event tracking contract: Init takes the account and reports its outcome through the callback,
 * and LogEvent sends an action type with optional extra text and amount.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// Event tracking, reached through SdkManager.Instance.TrackingManager.
    /// </summary>
    public interface ITrackingManager : IG2Service
    {
        void Init(string accountName, long accountId, Action<bool> onInitCompleted);

        void LogOpenAppEvent();

        void LogLoginEvent();

        void LogEvent(int actionType, string typeExtend = "", int amount = 0);
    }
}
