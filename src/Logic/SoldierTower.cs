/*
 * Enemy turret that arms each side independently, with a small cannon three times in four or a
 * shotgun otherwise, and sets that side's offset to suit the chosen weapon.
 */
using System;
using System.Collections.Generic;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class SoldierTower : Tower
    {
        public SoldierTower(Vec2f position, float angle,
                        List<List<Sprite>> sprites) : base(position, angle, sprites)
        {
        }

        protected override void SetParams()
        {
            w1Radius = 40.0f;
            w2Radius = 30.0f;

            int r1 = GameManager.MainRandom.Next(4);
            int r2 = GameManager.MainRandom.Next(4);

            towerSprite = new SoldierTowerSprite(3, 0);

            // Next(4) yields 0 to 3, so 0, 1 and 2 pick the cannon with a 40-unit offset and only
            // 3 picks the shotgun at 30, overriding the defaults set above.
            if (r1 < 3)
            {
                w1 = new SmallCannon(position + normal.Rotate(Math.PI / 2.0) * 40, normal, true, true);
                w1Radius = 40;
            }
            else
            {
                w1 = new Shotgun(position + normal.Rotate(Math.PI / 2.0) * 40, normal, true, true);
                w1Radius = 30;
            }
            if (r2 < 3)
            {
                w2 = new SmallCannon(position + normal.Rotate(Math.PI / 2.0) * 40, normal, false, true);
                w2Radius = 40;
            }
            else
            {
                w2 = new Shotgun(position + normal.Rotate(Math.PI / 2.0) * 40, normal, false, true);
                w2Radius = 30;
            }

            health = 20.0f;
        }
    }
}
