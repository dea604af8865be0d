/*
 * Loads the game's sound effects and music through BASS once, storing the returned handles in
 * static fields for other code to play. Effects that come in variants are kept in arrays of
 * handles. The music is opened as a file stream rather than a sample, and Keyboard replays that
 * Music stream when mute is switched off.
 */
using Bass;

namespace HumanLikeBattleRobots.Data
{
    static class SoundResources
    {
        public static uint Clank;
        public static uint[] Machinegun;
        public static uint[] Explosion;
        public static uint[] Cannon;
        public static uint Laugh;
        public static uint Music;

        public static void Initialize()
        {
            Clank = Bass.Bass.BASS_SampleLoad(false, @"data\sound\clank.wav", 0, 0, 1, 0);

            Machinegun = new uint[3];
            // The fifth BASS_SampleLoad argument is the maximum number of simultaneous playbacks:
            // 32 here and for the other variant arrays, and 1 for Clank and Laugh.
            Machinegun[0] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\M161.wav", 0, 0, 32, 0);
            Machinegun[1] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\M162.wav", 0, 0, 32, 0);
            Machinegun[2] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\M163.wav", 0, 0, 32, 0);

            Explosion = new uint[2];
            Explosion[0] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\Explosion1.wav", 0, 0, 32, 0);
            Explosion[1] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\Explosion2.wav", 0, 0, 32, 0);

            Cannon = new uint[2];
            Cannon[0] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\Cannon1.wav", 0, 0, 32, 0);
            Cannon[1] = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\Cannon2.wav", 0, 0, 32, 0);

            Laugh = Bass.Bass.BASS_SampleLoad(false, @"Data\Sound\Evillaugh.ogg", 0, 0, 1, 0);

            Music = Bass.Bass.BASS_StreamCreateFile(false, @"Data\Sound\Robot.ogg", 0, 0, 0);
        }
    }
}
