// Stand-in for UnityEngine.AudioSource, AudioListener and Animator: plain state (playing or not, paused
// or not, animator parameters and the state played).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        internal string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }

        /// <summary>A trigger is a bool parameter that stays set (the stand-in has no state machine to use it up).</summary>
        public void SetTrigger(string name)
        {
            bools[name] = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
