/*
 * Base weapon with a cooldown: Proceed counts it down to exactly zero, and Fire calls the
 * subclass's OnFire only when it is zero and health remains, then restarts it from cooldownPeriod.
 */
using System.Collections.Generic;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    abstract class Weapon
    {
        protected Vec2f position;
        protected Vec2f normal;
        
        protected Sprite weaponSprite;

        protected float health;
        protected bool isEnemy;

        protected float cooldown = 0.0f;
        protected float cooldownPeriod = 0.0f;

        /// <summary>
        /// The setters also move the sprite, so the subclass must create weaponSprite before they
        /// are used; the constructor writes the fields directly while no sprite exists yet.
        /// </summary>
        public Vec2f Position
        {
            set
            {
                position = value;
                weaponSprite.Position = value;
            }
        }
        public Vec2f Normal
        {
            set
            {
                normal = value;
                weaponSprite.Angle = normal.Angle360();
            }
        }

        public Weapon(Vec2f position, Vec2f normal, bool isEnemy)
        {
            this.position = position;
            this.normal = normal;
            this.isEnemy = isEnemy;
        }

        public void SendToSprites(List<List<Sprite>> sprites)
        {
            sprites[weaponSprite.Stage - 1].Add(weaponSprite);
        }

        public void Proceed(double delta)
        {
            if (cooldown > 0.0f)
                cooldown -= (float)delta;
            // Clamping to 0 lets Fire's exact equality test pass after a delta overshoots.
            if (cooldown < 0.0f)
                cooldown = 0.0f;
        }

        public void Fire(Vec2f aimPosition)
        {
            if (cooldown == 0.0f && health > 0.0f)
            {
                cooldown = cooldownPeriod;
                OnFire(aimPosition);
            }
        }

        public void TakeDamage(float damage)
        {
            health -= damage;
        }

        /// <summary>
        /// Only the period changes; a cooldown already running ends at its old length.
        /// </summary>
        public void SetSpeed(float newCooldownPeriod)
        {
            cooldownPeriod = newCooldownPeriod;
        }

        protected abstract void OnFire(Vec2f aimPosition);
    }
}
