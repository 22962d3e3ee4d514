// Stand-in for the FMOD Studio API: result codes and VCAs that keep their volume per path.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }
}

namespace FMOD.Studio
{
    public struct VCA
    {
        static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
        readonly string path;

        internal VCA(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Logs each change to the console; FMOD's real setVolume prints nothing.
        /// </summary>
        public RESULT setVolume(float volume)
        {
            if (path == null)
            {
                return RESULT.ERR_INVALID_HANDLE;
            }
            getVolume(out float old);
            volumes[path] = volume;
            if (old != volume)
            {
                Console.WriteLine("[Sound] volume " + path + " = " + volume.ToString(CultureInfo.InvariantCulture));
            }
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            if (path == null || !volumes.TryGetValue(path, out volume))
            {
                volume = 1f;
            }
            return path == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }
    }
}
