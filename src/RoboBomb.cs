/*
 * Enemy mine that walks toward the player robot once within 800 units, turning toward it each
 * frame. On getting within 80 units, it sets its own health to 0 and deals 20 to the player
 * through ICollidable.
 */
using System;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class RoboBomb : EnemyRobot, ICollidable
        {
            public RoboBomb(Vec2f position) : base(position) { }

            public override void Proceed(double delta)
            {
                base.Proceed(delta);

                Vec2f AimVector = myRobotPosition - Position;

                if (AimVector.Length() < 800)
                    speedDirection = -1;
                else
                    speedDirection = 0;

                // The sign of the 2D cross product of aim and heading tells which side the target
                // is on, and negating it sets the turn direction.
                this.rotationDirection = -Math.Sign(AimVector.X * Normal.Y - AimVector.Y * Normal.X);

                if(AimVector.Length() < 80)
                    Explode();
            }

            private void Explode()
            {
                health = 0;
                ((ICollidable)GameManager.myRobot).GetDamage(20);
            }

            protected override void SetParams()
            {
                int angle = 0;

                this.health = 0.5f;
                forwardSpeed = 300; backwardSpeed = 300;
                forwardAngularVelocity = 1; backwardAngularVelocity = 0.7f;
                size = 20;

                legs = new MineLegs(this.position, angle, this.sprites);
                body = new Graphic.MineBodySprite(2);

                shadow = new Graphic.RobotShadowSmallSprite(0);

                sprites[body.Stage - 1].Add(body);
            }

            void ICollidable.GetDamage(float damage)
            {
                // Listing ICollidable again makes this re-implementation serve interface calls
                // instead of Robot's; with health 0.5, damage of 2.5 destroys the bomb.
                health -= damage / 5;
            }
        }
    }
}
