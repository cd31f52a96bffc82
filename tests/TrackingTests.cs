using System.Linq;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json.Linq;
using Standin;
using UnityEngine;
using Xunit;
using ActivityType = ALLATRO.Sdk.Services.Tracking.ActivityType;

/// <summary>
/// The SDK's tracking through the SdkTest scene's helper Test and the stand-in tracking server.
/// </summary>
public class TrackingTests : HostTest
{
    [Fact]
    public void InitSavesTheAccountAndTheServerGetsEachEventWithItsAccountAndDevice()
    {
        Start("SdkTest");
        Run("set Test.accountName ann", "set Test.accountId 7", "call Test.Init");
        Assert.Equal("ann", PlayerPrefs.GetString("ALLATRO.Sdk.Tracking_AccountName"));
        Assert.Equal("7", PlayerPrefs.GetString("ALLATRO.Sdk.Tracking_AccountId"));
        // Null until the callback runs, so the assert fails when Init reports false and also when
        // it never calls back.
        bool? initialized = null;
        SdkManager.Instance.TrackingManager.Init("ann", 7, ok => initialized = ok);
        Assert.True(initialized);

        Run("call Test.LogOpen", "call Test.LogOpen", "call Test.LogLogin", "call Test.LogActivity");
        JObject[] sent = Sent();
        // Sorting by enum value makes the check independent of send order, so the expected list
        // must stay in ascending enum order. Its four entries mean the second LogOpen adds no
        // event.
        Assert.Equal(new[] { ActivityType.OTHER, ActivityType.INSTALLED, ActivityType.FIRST_OPEN, ActivityType.LOGIN_MIRALIO },
            sent.Select(e => (ActivityType)(int)e["activityType"]).OrderBy(t => t));
        Assert.Equal("Play game", (string)sent.Single(e => (int)e["activityType"] == (int)ActivityType.OTHER)["activityTypeExtend"]);
        foreach (JObject e in sent)
        {
            // The install event carries no account; each other event carries the name and id as
            // text.
            bool installed = (int)e["activityType"] == (int)ActivityType.INSTALLED;
            Assert.Equal(installed ? null : "ann", (string)e["accountName"]);
            Assert.Equal(installed ? null : "7", (string)e["accountId"]);
            Assert.Equal(SystemInfo.deviceModel, (string)e["modelName"]);
            Assert.False(string.IsNullOrEmpty((string)e["manufacture"]) || string.IsNullOrEmpty((string)e["operatingSystem"]));
            Assert.NotEqual((string)e["deviceToken"], (string)e["adsId"]);
        }

        Run("quit");
        Assert.Contains(Sent(), e => (int)e["activityType"] == (int)ActivityType.CLOSE_APP);
    }

    /// <summary>The events the server got from this test's device.</summary>
    private static JObject[] Sent()
    {
        // Matching on the device identifier leaves out events that other devices sent to the
        // server.
        return TrackingRoutes.Events.Where(e => (string)e["deviceToken"] == SystemInfo.deviceUniqueIdentifier).ToArray();
    }
}
