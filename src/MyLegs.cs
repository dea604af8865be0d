/*
 * Three Legs variants that differ only in axis length (40, 70, 80) and foot sprites; all share a
 * π/6 swing limit and 20 health. Because the angular stride rate is speed over axis length, the
 * 40-unit mine legs swing fastest at a given speed.
 */
using System;
using System.Collections.Generic;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class MineLegs : Legs
        {
            public MineLegs(Vec2f centralPosition, float angle,
                List<List<Graphic.Sprite>> sprites) : base(centralPosition, angle, sprites)
            {
            }

            /// <summary>
            /// Runs from the Legs constructor before this class's constructor body, and must set
            /// both foot sprites, which that constructor adds to the stage-1 list right after.
            /// </summary>
            protected override void SetParams()
            {   
                axisLength = 40;
                
                leftLeg = new Graphic.MineLegSprite(1);
                rightLeg = new Graphic.MineLegSprite(1);
                maxAngle = Math.PI / 6;

                health = 20; maxHealth = 20;
            }
        }


        class MyLegs : Legs
        {
            public MyLegs (Vec2f centralPosition, float angle, 
                           List<List<Graphic.Sprite>> sprites) : base(centralPosition, angle, sprites)
            {
            }

            protected override void SetParams()
            {
                axisLength = 70;
                
                // The second argument tells the two foot sprites apart.
                leftLeg = new Graphic.MyLegSprite(1, true);
                rightLeg = new Graphic.MyLegSprite(1, false);
                maxAngle = Math.PI / 6;

                health = 20; maxHealth = 20;
            }
        }

        class SoldierLegs : Legs
        {
            public SoldierLegs (Vec2f centralPosition, float angle, 
                                List<List<Graphic.Sprite>> sprites) : base(centralPosition, angle, sprites)
            {
            }

            protected override void SetParams()
            {
                axisLength = 80;
                
                leftLeg = new Graphic.LegSprite(1, true);
                rightLeg = new Graphic.LegSprite(1, false);
                maxAngle = Math.PI / 6;

                health = 20; maxHealth = 20;
            }
        }
    }
}
