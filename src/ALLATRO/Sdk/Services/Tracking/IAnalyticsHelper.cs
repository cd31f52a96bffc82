namespace ALLATRO.Sdk.Services.Tracking
{
    /// <summary>
    /// An analytics service that tracking events are also handed to.
    /// </summary>
    public interface IAnalyticsHelper
    {
        void StartSession();

        void StopSession();

        void LogActivity(ActivityType actionType, string typeExtend = "", int amount = 0);
    }
}
