// Stand-in for BASS, the native sound library, which cannot be had here. It plays nothing: it hands
// out handles once initialised, keeps whether output runs, and counts each play per handle in Plays.
using System;
using System.Collections.Generic;

namespace Bass
{
    static class Bass
    {
        private static bool initialized = false, started = false;
        private static uint lastHandle = 0;

        /// <summary>
        /// Successful plays of each handle given out.
        /// </summary>
        public static Dictionary<uint, int> Plays = new Dictionary<uint, int>();

        public static bool BASS_Init(int device, int frequency, int flags, IntPtr window)
        {
            initialized = started = true;
            return true;
        }

        public static uint BASS_SampleLoad(bool mem, string file, long offset, int length, int max, int flags)
        {
            return NewHandle();
        }

        public static uint BASS_StreamCreateFile(bool mem, string file, long offset, long length, int flags)
        {
            return NewHandle();
        }

        public static bool BASS_SamplePlay(uint handle)
        {
            return Play(handle);
        }

        public static bool BASS_SamplePlayEx(uint handle, int start, int frequency, int volume, int pan, bool loop)
        {
            return Play(handle);
        }

        public static bool BASS_StreamPlay(uint handle, bool flush, int flags)
        {
            return Play(handle);
        }

        public static bool BASS_Start()
        {
            started = initialized;
            return started;
        }

        public static bool BASS_Stop()
        {
            started = false;
            return initialized;
        }

        /// <summary>
        /// Nothing can be loaded before BASS_Init, as with the library: the handle is then 0.
        /// </summary>
        private static uint NewHandle()
        {
            if (!initialized)
                return 0;
            Plays.Add(++lastHandle, 0);
            return lastHandle;
        }

        private static bool Play(uint handle)
        {
            if (!started || !Plays.ContainsKey(handle))
                return false;
            Plays[handle]++;
            return true;
        }
    }
}
