/*
 * Checks how the remote config reaches the game. Values written through FirebaseDatabase are
 * copied into PlayerPrefs and into the FIRhelper and AdManager lists after a short wait, and later
 * writes are picked up while the game is running. Each test drives the game with HostTest's Start,
 * Run and OpenMenu, which take script commands such as wait, click, call, pref and quit and return
 * the logged output that the assertions search. Restarts inside a test keep PlayerPrefs, which is
 * how the tests check gift-code use and the news event's display on later launches.
 */
using System.Linq;
using ALLATRO.Sdk.Services.Ads;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The remote config (FIRhelper, from the Firebase stand-in's database): cached values, gift codes, the news event and
/// the cross-promotion strip in the menu.
/// </summary>
public class RemoteConfigTests : HostTest
{
    /// <summary>
    /// Gives a reference to a node of the default database by its slash path. Writing to it with
    /// SetValueAsync is how a test changes the remote config while the game runs, and the change is
    /// seen after the next short wait.
    /// </summary>
    private static DatabaseReference Remote(string path)
    {
        return FirebaseDatabase.DefaultInstance.GetReference(path);
    }

    [Fact]
    public void TheRemoteNodesAreReadIntoTheCachedValuesAtStartAndOnEachChange()
    {
        // Start's output and the first 0.1 s wait are joined so the ads-config log line is found
        // whichever of the two printed it.
        string output = Start() + Run("wait 0.1");
        Assert.Contains("AdsControl: get ads config", output);
        Assert.Equal(1, PlayerPrefs.GetInt("mem_show_gift_code"));
        Assert.StartsWith("Star Racer,https://store.example/star-racer,", PlayerPrefs.GetString("mem_othergame"));
        // The lists keep the remote order: three games, exactly one gift code, and two events
        // whose types are 1 then 0.
        Assert.Equal(new[] { "Star Racer", "Ocean Puzzle", "Tower Guard" }, FIRhelper.Instance.listOtherGame.Select(g => g.name));
        Assert.Equal("GALAXY100", FIRhelper.Instance.listGiftCode.Single().giftCode);
        Assert.Equal(new[] { 1, 0 }, FIRhelper.Instance.listEvent.Select(e => e.type));

        // Both values are written before a single wait. Step "1,4" is stored as text and also
        // parsed into listStepShow as [1, 4]. The delay 45 is stored multiplied by 1000, so 45
        // becomes 45000.
        Remote("game_config/android/step_show_ads").SetValueAsync("1,4");
        Remote("game_config/android/delta_time_show_ads").SetValueAsync(45);
        Run("wait 0.1");
        Assert.Equal("1,4", PlayerPrefs.GetString("mem_stepads"));
        Assert.Equal(new[] { 1, 4 }, AdManager.Instance.listStepShow);
        Assert.Equal(45000, PlayerPrefs.GetInt("mem_dt_show_ads"));

        // A missing field is reported; what came before it in the node is taken, and the game goes on.
        Remote("game_config/android/TotalTimesShowAdsGet").SetValueAsync(4);
        // Setting the node to null removes level_show_ads, so the next read of this node logs a
        // NullReferenceException.
        Remote("game_config/android/level_show_ads").SetValueAsync(null);
        Assert.Contains("Exception: NullReferenceException", Run("wait 0.1"));
        // mem_total_showgiftrcvcrystal is the key that receives TotalTimesShowAdsGet, so the 4
        // written above shows up here even though the read threw later.
        Assert.Equal(4, PlayerPrefs.GetInt("mem_total_showgiftrcvcrystal"));
        // After the failed read the lobby still reaches the menu with no new exception in the log.
        Assert.DoesNotContain("Exception", Run("wait 1", "click tapToPlay", "wait 1"));
        Assert.Equal("Menu", Engine.ActiveScene);
    }

    [Fact]
    public void OneFirHelperSurvivesAReloadWithItsInstanceKept()
    {
        Start();
        FIRhelper first = FIRhelper.Instance;
        // The scene comes again with its own copy of the helper.
        Engine.LoadScene("Lobby", () => new GameObject("FIRhelper").AddComponent<FIRhelper>());
        string output = Run("wait 1.1", "click tapToPlay", "wait 1");
        Assert.True(!output.Contains("Exception"), output);
        Assert.Equal("Menu", Engine.ActiveScene);
        Assert.Same(first, FIRhelper.Instance);
        // Exactly one object in the scene carries any FIRhelper, so the copy was removed rather
        // than kept beside the first.
        Assert.Single(Engine.Objects(), go => go.GetComponents<FIRhelper>().Length > 0);
    }

    [Fact]
    public void AListedGiftCodeIsGivenOnceInAnyCaseAndRecordedAsUsed()
    {
        Start();
        // The code is typed in lower case and still matches the listed GALAXY100. The record
        // stores the upper-case code followed by the numbers the list holds for it.
        Run("wait 0.1", "call FIRhelper.checkGiftCode galaxy100");
        Assert.Equal("GALAXY100,10,1000,20", PlayerPrefs.GetString("mem_gift_receive"));
        // A null answer covers both a code already used and a code not in the list.
        Assert.Null(FIRhelper.Instance.checkGiftCode("GALAXY100"));
        Assert.Null(FIRhelper.Instance.checkGiftCode("NOSUCHCODE"));

        // Listed again after a restart, the code is known as used.
        Run("quit");
        Start();
        Run("wait 0.1");
        // After the restart the code is listed again, and a mixed-case spelling is still refused.
        // The record is unchanged, so nothing is given twice.
        Assert.Single(FIRhelper.Instance.listGiftCode);
        Assert.Null(FIRhelper.Instance.checkGiftCode("Galaxy100"));
        Assert.Equal("GALAXY100,10,1000,20", PlayerPrefs.GetString("mem_gift_receive"));
    }

    [Theory]
    [InlineData(null, "Weekend event", "Double gold when you play this weekend!")]
    [InlineData("Vietnamese", "Sự kiện cuối tuần", "Nhân đôi vàng khi chơi vào cuối tuần này!")]
    public void TheNewsEventInTheSystemLanguageShowsOnALaterLaunchAndOpensItsLink(string language, string title, string text)
    {
        // Passing null removes GAME_LANGUAGE, and that case expects the English texts.
        // "Vietnamese" expects the translated texts.
        System.Environment.SetEnvironmentVariable("GAME_LANGUAGE", language);
        OpenMenu();
        // On the first launch the dialog stays hidden. It is only expected from the second launch
        // on.
        Assert.False(MyEventControl.Instance.dia.activeInHierarchy);
        Run("quit");

        OpenMenu();
        MyEventControl news = MyEventControl.Instance;
        Assert.True(news.dia.activeInHierarchy);
        Assert.Equal(title, news.txttitle.text);
        Assert.Equal(text, news.txtmessage.text);
        // moreDetail logs the event's URL as opened and also closes the dialog.
        Assert.Contains("Open URL: https://event.example/weekend", Run("call MyEventControl.moreDetail"));
        Assert.False(news.dia.activeInHierarchy);

        Run("quit");
        OpenMenu();
        // Opening the link did not mark the event as seen: the third launch shows the dialog
        // again, and closeDia hides it.
        Assert.True(MyEventControl.Instance.dia.activeInHierarchy);
        Run("call MyEventControl.closeDia");
        Assert.False(MyEventControl.Instance.dia.activeInHierarchy);
    }

    [Fact]
    public void TheCrossPromotionStripShowsEachRemoteGameWithItsIconAndOpensItsLink()
    {
        OpenMenu();
        // The strip's rows are the container's child transforms, each with an
        // ItemOtherGameControl. Child 1 of a row holds the name Text and child 0 holds the icon
        // Image.
        ItemOtherGameControl[] items = ScrMail.Instance.container.Cast<Transform>().Select(t => t.GetComponent<ItemOtherGameControl>()).ToArray();
        Assert.True(ScrMail.Instance.panel.gameObject.activeInHierarchy);
        Assert.Equal(new[] { "Star Racer", "Ocean Puzzle", "Tower Guard" }, items.Select(i => i.transform.GetChild(1).GetComponent<Text>().text));
        // Every icon's sprite has a texture 1 pixel wide.
        Assert.All(items, i => Assert.Equal(1, i.transform.GetChild(0).GetComponent<Image>().sprite.texture.width));
        // The link logged by the click is Star Racer's, the first game in the list.
        Assert.Contains("Open URL: https://store.example/star-racer", Run("call ItemOtherGameControl.onclick"));

        // No game listed: no strip.
        Run("quit");
        Start();
        // The empty link is written after Start but before the menu opens. That is why the steps
        // from the lobby to the menu are run by hand here instead of through OpenMenu.
        Remote("other_game/android/link_more_game").SetValueAsync("");
        Run("pref TutorialFirst 1", "wait 1", "click tapToPlay", "wait 1");
        // With no game listed, the strip's panel stays inactive.
        Assert.False(ScrMail.Instance.panel.gameObject.activeInHierarchy);
    }
}
