// What each scene holds: its root scripts, the scripts attached to filled fields, the objects that start
// inactive and the array sizes that are data. Scene objects and fields not named here are filled by the
// engine stand-in (see Engine.Fill).
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Authentication;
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
    }
}
