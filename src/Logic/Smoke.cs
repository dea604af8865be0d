/*
 * Exhaust puff that registers itself in GameManager.FX at a random angle and fades while growing
 * for one second.
 */
using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class Smoke : IFX
    {
        private bool isOver = false;
        private float timer = 0.0f;
        private SmokeSprite sprite = new SmokeSprite(1);

        public Smoke(Vec2f position)
        {
            sprite.Position = position;
            sprite.Angle = GameManager.MainRandom.Next(0, 360);
            GameManager.FX.Add(this);
        }

        public void Proceed(double delta)
        {
            timer += (float)delta;
            // As timer runs from 0 to 1, transparency falls from 0.25 to 0 and scale grows from
            // 0.5 to 1.5, after which IsOver is set.
            sprite.Transparency = 0.25f - timer / 4.0f;
            sprite.Scale = 0.5f + timer;
            if (timer >= 1.0f)
                isOver = true;
        }

        public void Draw()
        {
            sprite.Draw();
        }

        public bool IsOver { get { return isOver; } }
    }
}
