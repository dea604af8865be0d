/*
 * Base turret that turns toward the last aim point at a fixed rate, carries two weapons offset to
 * either side, and each frame repositions their sprites and advances their cooldowns. Subclasses
 * supply sprite, weapons, offsets and health in SetParams, called before the sprites are
 * registered.
 */
using System;
using System.Collections.Generic;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    abstract class Tower
    {
        protected Vec2f position = new Vec2f(0.0f, 0.0f);
        protected Vec2f normal = new Vec2f(0.0f, 0.0f);
        private Vec2f aimVector = new Vec2f(0.0f, 0.0f);

        protected Sprite towerSprite;

        protected float health;
        protected Weapon w1;
        protected Weapon w2;
        protected float w1Radius;
        protected float w2Radius;

        private float angularVelocity = 0.0f;

        public Vec2f Position
        {
            set { position = value; }
            get { return position; }
        }

        public Vec2f Normal
        {
            set { normal = value; }
            get { return normal; }
        }

        public Tower(Vec2f position, float angle,
                     List<List<Sprite>> sprites)
        {
            this.position = position;
            this.normal = new Vec2f(angle);

            aimVector = normal;

            // SetParams must assign towerSprite, w1 and w2 here, since the next lines add them to
            // the 1-based stage lists.
            SetParams();

            sprites[towerSprite.Stage - 1].Add(towerSprite);
            w1.SendToSprites(sprites);
            w2.SendToSprites(sprites);
        }

        public void Rotate(Vec2f aimPosition)
        {
            aimVector = aimPosition - position;
            aimVector.Normalize();
        }

        public void Fire(Vec2f aimPosition, bool left)
        {
            if (left)
                w1.Fire(aimPosition);
            else
                w2.Fire(aimPosition);
        }

        public void TakeDamage(float damage)
        {
            health -= damage;
        }

        public virtual void Proceed(double delta)
        {
            if (health > 0)
            {
                // The sign of the 2D cross product of aimVector and normal picks the turning
                // direction at a constant 1.05 × 1.5 ≈ 1.58 rad/s; it is 0 when the vectors are
                // parallel, and a tower with no health stops turning.
                angularVelocity = (Math.Sign(-(aimVector.X * normal.Y - aimVector.Y * normal.X))) * 1.05f;
                normal = normal.Rotate(angularVelocity * delta * 1.5f);
                normal = normal.Normalize();
            }

            towerSprite.Position = position;
            towerSprite.Angle = normal.Angle360();

            // normal rotated by π/2 is its perpendicular; w1 sits w1Radius to one side and w2
            // w2Radius to the other, following the facing even at zero health.
            w1.Position = position - normal.Rotate(Math.PI / 2.0) * w1Radius;
            w1.Normal = normal;
            w1.Proceed(delta);

            w2.Position = position + normal.Rotate(Math.PI / 2.0) * w2Radius;
            w2.Normal = normal;
            w2.Proceed(delta);
        }

        protected abstract void SetParams();
    }
}
