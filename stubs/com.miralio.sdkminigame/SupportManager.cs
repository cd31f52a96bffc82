// Stand-in for the social SDK's SupportManager (com.miralio.sdkminigame): a screenshot of the game's
// screen (a blank picture, as the stand-in draws nothing), handed over on the next frame.
using System;
using UnityEngine;

namespace com.miralio.sdkminigame
{
    public class SupportManager
    {
        private const int ScreenWidth = 1280;
        private const int ScreenHeight = 720;

        public event Action<Texture2D> shareScreenshot_Texture;

        internal void Screenshot()
        {
            Texture2D shot = new Texture2D(ScreenWidth, ScreenHeight);
            Engine.RunOnMainThread(() => shareScreenshot_Texture?.Invoke(shot));
        }
    }
}
