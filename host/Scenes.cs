// What each scene holds: its root scripts, the scripts attached to filled fields, the objects that start
// inactive and the array sizes that are data. Scene objects and fields not named here are filled by the
// engine stand-in (see Engine.Fill).
using ALLATRO.Sdk.Services.Ads;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Lobby", Lobby);
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("Menu", Menu);
    }

    /// <summary>The managers kept across scenes, built with the first scene.</summary>
    public static void Persistent()
    {
        Engine.Resize(Engine.Add<SoundController>(), "sounds", 10);
        Engine.Add<AdManager>();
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
}
