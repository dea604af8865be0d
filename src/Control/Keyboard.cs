/*
 * Keeps a pressed-or-released flag for each Windows Forms key, filled in by Initialize, updated by
 * SetKeyDown and SetKeyUp and read back through KeyIsDown. Both setters store the flag first and
 * then fire the parameterless OnKey callback, so handlers ask KeyIsDown for the state they need.
 * Pressing R or M also acts on GameManager directly: R requests a restart, and M toggles mute and
 * stops or restarts BASS playback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HumanLikeBattleRobots.Control
{
    static class Keyboard
    {
        static Dictionary<Keys, bool> keysDown = new Dictionary<Keys,bool>();

        public delegate void OnKeyHandler();
        public static OnKeyHandler OnKey;

        public static void Initialize()
        {
            keysDown.Clear();

            // Enum.GetValues returns aliased Keys members more than once, so the ContainsKey check
            // keeps Add from throwing on a repeated value.
            foreach (Keys key in Enum.GetValues(typeof(Keys)))
                if (!keysDown.ContainsKey(key))
                    keysDown.Add(key, false);
        }

        public static void SetKeyDown(Keys key)
        {
            if (key == Keys.R && !Logic.GameManager.NeedToRestart)
            {
                Logic.GameManager.NeedToRestart = true;
            }

            if (key == Keys.M)
            {
                Logic.GameManager.Mute = !Logic.GameManager.Mute;
                if (Logic.GameManager.Mute)
                    Bass.Bass.BASS_Stop();
                else
                {
                    Bass.Bass.BASS_Start();
                    Bass.Bass.BASS_StreamPlay(HumanLikeBattleRobots.Data.SoundResources.Music, false, 4);
                }
                    
            }

            keysDown[key] = true;

            if (OnKey != null)
                OnKey();
        }

        public static void SetKeyUp(Keys key)
        {
            keysDown[key] = false;

            if (OnKey != null)
                OnKey();
        }

        public static bool KeyIsDown(Keys key)
        {
            // Throws KeyNotFoundException for a key that Initialize did not add and no setter has
            // stored.
            return keysDown[key];
        }
    }
}
