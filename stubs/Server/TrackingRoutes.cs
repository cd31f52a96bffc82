// Stand-in server (see Server.cs): the SDK's tracking server. Each event posted to sdk/app/activity (a JSON
// object) is recorded in arrival order and printed in short; tests read the record through Events.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Standin
{
    public static class TrackingRoutes
    {
        private static readonly List<JObject> events = new List<JObject>();

        /// <summary>The events received so far, oldest first.</summary>
        public static JObject[] Events
        {
            get
            {
                lock (events) return events.ToArray();
            }
        }

        /// <summary>POST sdk/app/activity with an event as JSON: recorded.</summary>
        public static ServerReply Activity(ServerRequest request)
        {
            JObject activity;
            try
            {
                activity = JObject.Parse(request.Body);
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                return ServerReply.Text(400, "The event is not a JSON object");
            }
            lock (events) events.Add(activity);
            Console.WriteLine("Stand-in server: activity " + activity["activityType"] + " '" + activity["activityTypeExtend"]
                + "' account '" + activity["accountName"] + "' (" + activity["accountId"] + ")");
            return ServerReply.Json(new { code = 0 });
        }
    }
}
