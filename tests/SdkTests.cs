/*
 * Exercises the SDK's login, account linking and cloud save by setting fields on the SdkTest
 * scene's AuthenticationTest and PlayerDataManagerTest objects, calling their methods through Run,
 * and reading the callbacks' log lines, the cached PlayerPrefs entries and the server's copy of
 * the save. The server address is read from the STANDIN_SERVER variable. ServerDown cuts the
 * server off and returns the address it had; a test that writes that address back reconnects.
 * Users persist on the server across tests, so each login uses a fresh key from NewKey, and
 * CachedUser reads the user id the SDK kept.
 */
using System;
using System.IO;
using System.Net.Http;
using ALLATRO.Sdk.SecurityHelper;
using ALLATRO.Sdk.Services.Authentication;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.PlayerData;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK's login, account linking and cloud save, through the SdkTest scene helpers and the stand-in
/// server. The server lives for the whole test run, so each test logs in with keys of its own.
/// </summary>
public class SdkTests : HostTest
{
    /// <summary>
    /// PlayerPrefs key holding the SDK's access token. It is matched against the token in log lines
    /// and sent as X-Auth-Token by ServerCopy.
    /// </summary>
    private const string TokenKey = "ALLATRO.Sdk.Services.Authentication_access_token";

    [Fact]
    public void LoginByProviderKeyIsCachedAndAnotherKeyIsAnotherUser()
    {
        Start("SdkTest");
        string output = Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccount");
        long user = CachedUser();
        // CachedUser falls back to 0 when no id is stored, so a positive id proves the login
        // cached one.
        Assert.True(user > 0);
        Assert.Contains("accessToken=" + PlayerPrefs.GetString(TokenKey) + ", UserId=" + user, output);

        ServerDown();
        // With the server unreachable, the same token and user are still reported, so this second
        // call is answered from the cached login.
        Assert.Contains("accessToken=" + PlayerPrefs.GetString(TokenKey) + ", UserId=" + user, Run("call AuthenticationTest.AuthenticateAccount"));

        Start("SdkTest");
        Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccount");
        // A fresh scene with a new key logs in as a new user on the server.
        Assert.NotEqual(user, CachedUser());
    }

    [Fact]
    public void LinkAccountIsRefusedBeforeLoginAndTheLinkedKeyThenLogsInAsTheSameUser()
    {
        Start("SdkTest");
        // Before any login, linking is refused with 400 and no request result.
        Assert.Contains("OnLinkAccountFail: 400 - You have to login before link account", Run("call AuthenticationTest.LinkAccount"));
        Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccount");
        long user = CachedUser();
        string token = PlayerPrefs.GetString(TokenKey);

        // The second key is linked to the logged-in user. providerKey stays set to it, so the next
        // AuthenticateAccount logs in by the linked key.
        Assert.Contains("OnLinkAccountSuccess", Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.LinkAccount"));
        Run("call AuthenticationTest.AuthenticateAccount");
        // The linked key gets a new token but the same user id.
        Assert.NotEqual(token, PlayerPrefs.GetString(TokenKey));
        Assert.Equal(user, CachedUser());
    }

    [Fact]
    public void LinkCodeLogsAnotherKeyInAsTheCodesUserAndAWrongCodeFails()
    {
        Start("SdkTest");
        Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccount");
        long user = CachedUser();
        // A link code is six upper-case letters or digits.
        Assert.Matches("OnGetLinkCodeSuccess: [A-Z0-9]{6}", Run("call AuthenticationTest.GetAccountLinkCode"));

        string output = Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccountLinkCode");
        // The code fetched above is used by the new key, which logs in as the first key's user.
        Assert.Contains("UserId=" + user, output);
        output = Run("set AuthenticationTest.accountLinkCode WRONG1", "call AuthenticationTest.AuthenticateAccountLinkCode");
        // WRONG1 has the right form but is not a code the server issued, so it fails with 404.
        Assert.Contains("OnAuthenticateAccountFail: 404 - Link code is invalid or expired", output);
    }

    [Fact]
    public void CloudSaveNeedsLoginThenKeepsAnEncryptedLocalCopyAndTheServersCopyVersioned()
    {
        Start("SdkTest");
        string output = Run("call PlayerDataManagerTest.LoadData", "call PlayerDataManagerTest.SaveData");
        // Before login, LoadData answers null and SaveData reports status 1.
        Assert.Contains("OnLoad: playerData=null", output);
        Assert.Contains("OnSave: Status Code=1", output);

        Login(NewKey(), 3);
        Assert.Contains("OnSave: Status Code=0", Run("call PlayerDataManagerTest.SaveData"));
        // The first save after login is version 1 with level 3, both in the local copy and on the
        // server.
        AssertCopies(1, 3);
        Run("set PlayerDataManagerTest.testLevel 5", "scene SdkTest");
        Assert.Contains("OnSave: Status Code=0", Run("call PlayerDataManagerTest.SaveData"));
        // Each save adds one to the version: level 5 is saved as version 2.
        AssertCopies(2, 5);
        // LoadData gives only the data part, without the version.
        Assert.Contains("OnLoad: playerData={\"level_max\":5}", Run("call PlayerDataManagerTest.LoadData"));
    }

    [Theory]
    [InlineData("LOCAL", 2, 3, 7)]
    [InlineData("LOCAL", 1, 2, 7)]
    [InlineData("REMOTE", 2, 2, 6)]
    public void AConflictIsResolvedWithTheChosenCopy(string side, int saves, long serverVersion, int level)
    {
        // Another device saves once or twice (server version 1 or 2), then this one saves offline (version 1).
        string key = NewKey();
        // The other device has its own data folder, so it has no cached login or local copy from
        // this one.
        OnDevice("other");
        Login(key, 5);
        Run("call PlayerDataManagerTest.SaveData");
        // A second save at level 6 takes the server to version 2. The remote level is therefore 4
        // + saves: 5 after one save, 6 after two.
        if (saves == 2) Run("set PlayerDataManagerTest.testLevel 6", "scene SdkTest", "call PlayerDataManagerTest.SaveData");
        OnDevice("this");
        Login(key, 7);
        // The same key on this device logs in as the same user. The offline save then fails with
        // 408 but leaves a local copy at level 7.
        string live = ServerDown();
        Assert.Contains("OnSave: Status Code=408", Run("call PlayerDataManagerTest.SaveData"));
        // Writing the old address back reconnects the server, so the next load sees both copies
        // and reports the conflict.
        Environment.SetEnvironmentVariable("STANDIN_SERVER", live);

        string output = Run("call PlayerDataManagerTest.LoadData");
        Assert.Contains("Data conflict", output);
        Assert.Contains("Local: {\"level_max\":7}", output);
        Assert.Contains("Remote: {\"level_max\":" + (4 + saves) + "}", output);

        // LOCAL writes level 7 one version past the server's: 1 save gives version 2, 2 saves give
        // 3. REMOTE keeps the server's version 2 with level 6.
        Run("set PlayerDataManagerTest.selectedData " + side, "call PlayerDataManagerTest.ResolveConflict");
        Assert.Equal(serverVersion, (long)ServerCopy()["version"]);
        Assert.Equal(level, (int)ServerCopy()["data"]["level_max"]);
        Assert.Contains("OnLoad: playerData={\"level_max\":" + level + "}", Run("call PlayerDataManagerTest.LoadData"));
    }

    [Fact]
    public void WithTheServerDownEachCallFailsThroughItsOwnErrorPath()
    {
        Start("SdkTest");
        Login(NewKey(), 4);
        ServerDown();
        string output = Run("set AuthenticationTest.providerKey " + NewKey(), "call AuthenticationTest.AuthenticateAccount",
            "call AuthenticationTest.LinkAccount", "call AuthenticationTest.GetAccountLinkCode", "call AuthenticationTest.AuthenticateAccountLinkCode",
            "call PlayerDataManagerTest.SaveData", "call PlayerDataManagerTest.LoadData");
        Assert.Contains("OnLinkAccountFail: 408 - Request Time-out", output);
        Assert.Contains("OnGetLinkCodeFail: 408 - Request Time-out", output);
        // Splitting on the message gives one more piece than it has matches. The two failures come
        // from AuthenticateAccount and AuthenticateAccountLinkCode.
        Assert.Equal(2, output.Split("OnAuthenticateAccountFail: 408 - Request Time-out").Length - 1);
        Assert.Contains("OnSave: Status Code=408", output);
        // SaveData runs before LoadData in the list. Its offline save left the local copy at level
        // 4, and the load falls back to that copy.
        Assert.Contains("OnLoad: playerData={\"level_max\":4}", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void ADestroyedDuplicateServiceLeavesTheRegisteredOneAndNoKeysMeansNoRequest()
    {
        Start("SdkTest");
        object registered = SdkManager.Instance.AuthenticationManager;
        // A second AuthenticationManager is created beside the registered one. After one short
        // wait, SdkManager must still point at the first.
        new GameObject("copy").AddComponent<AuthenticationManager>();
        Run("wait 0.1");
        Assert.Same(registered, SdkManager.Instance.AuthenticationManager);

        SdkManager.Instance.clientKey = "";
        try
        {
            // With an empty client key the call fails locally with 400, before any request is
            // made.
            Assert.Contains("OnAuthenticateAccountFail: 400 - Bad Request: Sdk manager is not initialized", Run("call AuthenticationTest.AuthenticateAccount"));
        }
        finally
        {
            // The key is put back even if the assertion throws, so the manager is left as it was
            // for whatever runs next.
            SdkManager.Instance.clientKey = "YOUR_CLIENT_KEY";
        }
    }

    private static string NewKey()
    {
        // Format "N" gives 32 hex digits without hyphens. Each call is new, so no two tests share
        // a server user.
        return Guid.NewGuid().ToString("N");
    }

    private static long CachedUser()
    {
        // Returns 0 when no login has stored a user id.
        return long.Parse(PlayerPrefs.GetString("ALLATRO.Sdk.Services.Authentication_user_id", "0"));
    }

    /// <summary>Starts the SdkTest scene on another device (data folder).</summary>
    private void OnDevice(string name)
    {
        // Each device name gets its own folder under dataDir, so its PlayerPrefs and local copy
        // are kept apart from the other device's.
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, name));
        Start("SdkTest");
    }

    /// <summary>The cloud-save helper, with these inspector values, logs in and initializes.</summary>
    private void Login(string key, int level)
    {
        // The scene is loaded again between setting the fields and the call that logs in.
        Run("set PlayerDataManagerTest.providerKey " + key, "set PlayerDataManagerTest.testLevel " + level, "scene SdkTest",
            "call PlayerDataManagerTest.AuthenticateAccount");
    }

    private static void AssertCopies(long version, int level)
    {
        string cached = PlayerPrefs.GetString("ALLATRO.Sdk.Services.PlayerData_" + CachedUser());
        // The cached entry must not show the data in plain text. It is read only through
        // DataEncryption, using the manager's password and salt.
        Assert.DoesNotContain("level_max", cached);
        PlayerDataManager manager = PlayerDataManager.Instance;
        JObject local = JObject.Parse(new DataEncryption(manager.password, manager.saltKey).Decrypt(cached));
        // The local copy and the server copy must agree on both the version and the level.
        foreach (JObject copy in new[] { local, ServerCopy() })
        {
            Assert.Equal(version, (long)copy["version"]);
            Assert.Equal(level, (int)copy["data"]["level_max"]);
        }
    }

    /// <summary>The server's copy of player 0 of the logged-in user, read as the SDK reads it.</summary>
    private static JObject ServerCopy()
    {
        // Reads player 0 with the cached token, so it sees the save of whichever user last logged
        // in.
        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, Environment.GetEnvironmentVariable("STANDIN_SERVER") + "/player?player_id=0");
        request.Headers.Add("X-Auth-Token", PlayerPrefs.GetString(TokenKey));
        using (HttpClient client = new HttpClient())
        {
            // The request is sent synchronously, and the wrapper's "data" member is returned,
            // holding the version and the saved data.
            return (JObject)JObject.Parse(client.Send(request).Content.ReadAsStringAsync().Result)["data"];
        }
    }
}
