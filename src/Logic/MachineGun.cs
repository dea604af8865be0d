/*
 * Rapid-fire weapon whose shot plays a random one of three gun samples unless muted and spawns a
 * bullet along the gun's facing.
 */
using System;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class MachineGun : Weapon
    {
        private bool isLeft;

        public MachineGun(Vec2f position, Vec2f normal, bool isLeft, bool isEnemy) : base(position, normal, isEnemy)
        {
            cooldownPeriod = 0.05f;
            health = 20.0f;
            weaponSprite = new MachinegunSprite(3, isLeft);
            this.isLeft = isLeft;
        }

        protected sealed override void OnFire(Vec2f aimPosition)
        {
            if (!GameManager.Mute)
                Bass.Bass.BASS_SamplePlayEx(Data.SoundResources.Machinegun[GameManager.MainRandom.Next(3)], 0, 0, 30, 0, false);
            // Bullets start 43 units ahead, shifted 20 units to one side for the left gun or 16 to
            // the other for the right, and fly at 450 along normal, not toward aimPosition.
            if (isLeft)
                new SimpleBullet(position + normal * 43 - normal.Rotate(Math.PI / 2.0) * 20, normal * 450, isEnemy);
            else
                new SimpleBullet(position + normal * 43 + normal.Rotate(Math.PI / 2.0) * 16, normal * 450, isEnemy);
        }
    }
}
