// What each scene holds: its root scripts, the scripts attached to filled fields, the objects that start
// inactive and the array sizes that are data. Scene objects and fields not named here are filled by the
// engine stand-in (see Engine.Fill).
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Authentication;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.PlayerData;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("SdkTest", SdkTest);
    }

    /// <summary>The managers kept across scenes, built with the first scene.</summary>
    public static void Persistent()
    {
        Engine.Resize(Engine.Add<SoundController>(), "sounds", 10);
        Engine.Add<AdManager>();
        Engine.Add<AuthenticationManager>();
        Engine.Add<PlayerDataManager>();
        Engine.Add<GetData>();
        Engine.Add<TrackingManager>();
        MoreGameManager moreGames = Engine.Add<MoreGameManager>();
        Engine.Resize(moreGames, "listItem", 6);
        Engine.Inactive(moreGames.panelMoreGame);
        foreach (MoreGameItem row in moreGames.listItem)
        {
            row.transform.SetParent(moreGames.panelMoreGame.transform, false);
            row.btPlay.onClick.AddListener(row.OpenGame);
        }
        // After MoreGameManager, whose ImageLoader (kept across scenes) it shares.
        BubbleAdManager bubbleAds = Engine.Add<BubbleAdManager>();
        Engine.Resize(bubbleAds, "listAdItem", 3);
        Engine.Inactive(bubbleAds.bubbleGroup, bubbleAds.panelAd);
        bubbleAds.imagePanelAd.color = new Color(0, 0, 0, 0);
        foreach (BubbleAdItem bubble in bubbleAds.listAdItem)
        {
            bubble.transform.SetParent(bubbleAds.bubbleGroup.transform, false);
            Object.DestroyImmediate(bubble.thisGameObject);
            Object.DestroyImmediate(bubble.thisTransform.gameObject);
            bubble.thisGameObject = bubble.gameObject;
            bubble.thisTransform = bubble.transform;
        }
    }

    private static void Lobby()
    {
        LobbyController lobby = Engine.Add<LobbyController>();
        Engine.Inactive(lobby.quitPanel, lobby.happyVietNam, lobby.bgSpine, lobby.instructionText);
    }

    private static void Splash()
    {
        Engine.Add<SplashScreen>();
    }

    private static void Loading()
    {
        Engine.Add<LoadingScreen>();
    }

    private static void Menu()
    {
    }

    /// <summary>The SDK's own scene helpers: their public methods are the buttons.</summary>
    private static void SdkTest()
    {
        Engine.Add<AuthenticationTest>();
        Engine.Add<PlayerDataManagerTest>();
        Engine.Add<ALLATRO.Sdk.Services.Tracking.Test>();
    }
}
