/*
 * Base for every projectile. It joins GameManager.bullets on construction, moves while airborne,
 * and asks GameManager.CheckBulletCollision each tick, leaving the list on a hit. Height zPosition
 * drops from 1 at zSpeed per second. When it reaches 0 the bullet lands, stops moving and checking
 * hits, and switches from stage 3 to stage 0, which GameManager draws under the robots.
 */
using System.Collections.Generic;
using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    abstract class Bullet
    {
        protected float zPosition = 1;
        protected float zSpeed = 0;
        protected Vec2f position;
        protected float radius;
        private Vec2f speed;
        protected Sprite bulletSprite;
        private bool enemyBullet;
        protected int stage;
        public int Stage
        {
            get
            {
                return stage;
            }
        }
        private bool onAir = true;

        public Bullet(Vec2f position, Vec2f speed, bool enemyBullet)
        {
            this.position = position;
            this.speed = speed;
            this.enemyBullet = enemyBullet;
            GameManager.bullets.Add(this);
            stage = 3;
        }

        public virtual void Proceed(double delta)
        {
            // For example, zSpeed 2 lands the bullet after 0.5 s; with the default zSpeed of 0 it
            // never lands and flies until GameManager culls it.
            zPosition -= zSpeed * (float)delta;

            if (zPosition <= 0)
            {
                onAir = false;
                stage = 0;
                zPosition = 0;
            }

            if (onAir)
            {
                position += speed * (float)delta;
                // Subclasses must assign bulletSprite in their constructors, since this line uses
                // it.
                bulletSprite.Position = position;
                if (GameManager.CheckBulletCollision(this, enemyBullet))
                    Bang();
            }
        }

        private void Bang()
        {
            GameManager.bullets.Remove(this);
        }

        public abstract void Draw();

        public Vec2f Position
        {
            get
            {
                return position;
            }
        }

        public float Radius
        {
            get
            {
                return radius;
            }
        }

        public float HitRadius
        {
            get
            {
                return radius;
            }
        }
    }
}
