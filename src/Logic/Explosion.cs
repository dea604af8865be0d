/*
 * A short visual and sound effect in GameManager.FX that also leaves a Crater at its position.
 * Proceed advances a 0.5 s, 16-frame animation and then sets IsOver, after which GameManager drops
 * the effect on its next tick.
 */
using System;

using HumanLikeBattleRobots.Graphic;
using HumanLikeBattleRobots.Data;
using Bass;

namespace HumanLikeBattleRobots.Logic
{
    class Explosion : IFX
    {
        private float timer = 0;
        private ExplosionSprite sprite = new ExplosionSprite(1);
        private bool isOver = false;
        public bool IsOver
        {
            get
            {
                return isOver;
            }
        }

        public Explosion(Vec2f position)
        {
            // Volume falls with distance from the player, e.g. 500 units gives 50, and is full
            // (100) within 250 units, also at the player's own position.
            ushort volume = (ushort)Math.Min(100, 25000 / GameManager.myRobot.Position.Distance(position));

            sprite.Position = position;
            GameManager.FX.Add(this);
            new Crater(position);
            if (!GameManager.Mute)
                Bass.Bass.BASS_SamplePlayEx(SoundResources.Explosion[GameManager.MainRandom.Next(2)], 0, 0, volume, 0, false);
        }

        public void Proceed(double delta)
        {
            // The frame is taken before timer grows, so it stays within 0 to 15: timer 0.25 gives
            // frame 8, and once timer reaches 0.5 the effect is over.
            int frame = (int)((timer / 0.5) * 16);
            timer += (float)delta;
            sprite.Frame = frame;
            if (timer >= 0.5)
            {
                isOver = true;
            }
        }

        public void Draw()
        {
            sprite.Draw();
        }
    }
}
