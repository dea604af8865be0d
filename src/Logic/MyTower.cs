/*
 * Player's turret, with a machine gun on one side and a small cannon on the other, plus a
 * temporary bonus that shortens both cooldowns for about ten seconds before Proceed restores them.
 */
using System;
using System.Collections.Generic;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class MyTower : Tower
    {
        private float bonusTimer = 0.0f;

        public MyTower(Vec2f position, float angle,
                        List<List<Sprite>> sprites) : base(position, angle, sprites)
        {
        }

        public override void Proceed(double delta)
        {
            base.Proceed(delta);

            // bonusTimer stays 0 while no bonus is active; SetSpeedBonus seeds it with 0.0001 so
            // it starts counting, and once it passes 10 s the normal periods 0.05 and 1.0 return.
            if (bonusTimer > 0.0f)
                bonusTimer += (float)delta;
            if (bonusTimer > 10.0f)
            {
                bonusTimer = 0.0f;
                w1.SetSpeed(0.05f);
                w2.SetSpeed(1.0f);
            }
        }

        protected override void SetParams()
        {
            w1Radius = 25.0f;
            w2Radius = 40.0f;
            towerSprite = new MyTowerSprite(3);
            w1 = new MachineGun(position + normal.Rotate(Math.PI / 2.0) * 1, normal, true, false);
            w2 = new MySmallCannon(position + normal.Rotate(Math.PI / 2.0) * 1, normal, false, false);
            health = 20.0f;
        }

        public void SetSpeedBonus()
        {
            bonusTimer = 0.0001f;
            w1.SetSpeed(0.03f);
            w2.SetSpeed(0.5f);
        }
    }
}
