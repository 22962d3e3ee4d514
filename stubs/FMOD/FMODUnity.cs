// Stand-in for FMOD's Unity integration: event emitters that play silently and VCA look-up.
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : MonoBehaviour
    {
        public string Event;
        bool playing;

        /// <summary>
        /// Only sets a flag; the real emitter starts the FMOD event.
        /// </summary>
        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public bool IsPlaying()
        {
            return playing;
        }
    }

    public static class RuntimeManager
    {
        public static FMOD.Studio.VCA GetVCA(string path)
        {
            return new FMOD.Studio.VCA(path);
        }
    }

    public static class RuntimeUtils
    {
        public static void EnforceLibraryOrder()
        {
        }
    }
}
