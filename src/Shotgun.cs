/*
 * A weapon that fires three Cannonballs per shot, one along its normal and one at 30° to each
 * side. All start 43 units ahead at speed 260, with a cannon sample played unless muted. Its
 * cooldown period is 1.1.
 */
using System;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class Shotgun : Weapon
        {
            bool isLeft;

            public Shotgun(Vec2f position, Vec2f normal, bool isLeft, bool isEnemy) : base(position, normal, isEnemy) 
            {
                cooldownPeriod = 1.1f;
                this.health = 20;
                weaponSprite = new Graphic.ShotgunSprite(3, isLeft);
            }

            protected sealed override void OnFire(Vec2f aimPosition)
            {
                if (!GameManager.Mute)
                    Bass.Bass.BASS_SamplePlayEx(Data.SoundResources.Cannon[GameManager.MainRandom.Next(2)], 0, 0, 40, 0, false);

                new Cannonball(this.position + this.normal * 43, this.normal * 260, isEnemy, 0.5f);
                new Cannonball(this.position + this.normal * 43, this.normal.Rotate(Math.PI / 6) * 260, isEnemy, 0.5f);
                new Cannonball(this.position + this.normal * 43, this.normal.Rotate(-Math.PI / 6) * 260, isEnemy, 0.5f);
            }
        }
    }
}
