/*
 * Fans each session and activity call out to a list of analytics helpers, so G2Tracker talks to a
 * single IAnalyticsHelper. The list is filled once in the constructor and holds only a GAHelper.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class AnalyticsController : IAnalyticsHelper
    {
        private List<IAnalyticsHelper> analyticsHelpers;

        public AnalyticsController()
        {
            analyticsHelpers = new List<IAnalyticsHelper>();
            analyticsHelpers.Add(new GAHelper());
        }

        public void StartSession()
        {
            int helperCount = analyticsHelpers.Count;
            // The count is read once before looping, and helpers run in the order they were added.
            for (int i = 0; i < helperCount; i++)
            {
                analyticsHelpers[i].StartSession();
            }
        }

        public void StopSession()
        {
            int helperCount = analyticsHelpers.Count;
            for (int i = 0; i < helperCount; i++)
            {
                analyticsHelpers[i].StopSession();
            }
        }

        public void LogActivity(ActivityType actionType, string typeExtend = "", int amount = 0)
        {
            int helperCount = analyticsHelpers.Count;
            for (int i = 0; i < helperCount; i++)
            {
                analyticsHelpers[i].LogActivity(actionType, typeExtend, amount);
            }
        }
    }
}
