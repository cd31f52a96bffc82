/*
 * Implements the analytics helper contract with empty methods, so calls routed to it have no
 * effect.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class GAHelper : IAnalyticsHelper
    {
        public void StartSession()
        {
        }

        public void StopSession()
        {
        }

        public void LogActivity(ActivityType actionType, string typeExtend = "", int amount = 0)
        {
        }
    }
}
