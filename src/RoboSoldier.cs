/*
 * Enemy walker that closes to between 120 and 800 units of the player robot and keeps its turret
 * aimed there. While the player lives and is within 800, it requests fire every frame, switching
 * sides each second. It leaves two smoke puffs behind it every frame, and damage wears down both
 * its body and its legs.
 */
using System;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class RoboSoldier : EnemyRobot, ICollidable
        {
            private float timer = 0;

            public RoboSoldier(Vec2f position) : base(position) { }
            
            public override void Proceed(double delta)
            {
                // timer cycles through 0–2 s; the left flag passed to Fire is true for timer up to
                // 1 and false above it.
                timer += (float)delta;
                if (timer > 2) timer -= 2;

                base.Proceed(delta);

                Vec2f AimVector = myRobotPosition - Position;

                if (AimVector.Length() > 120 && AimVector.Length() < 800)
                    speedDirection = -1;
                else
                    speedDirection = 0;

                this.rotationDirection = -Math.Sign(AimVector.X * Normal.Y - AimVector.Y * Normal.X);

                RotateTower(myRobotPosition);

                if (AimVector.Length() < 800 && GameManager.myRobot.Health > 0)
                    if (timer > 1)
                        Fire(myRobotPosition, false);
                    else
                        Fire(myRobotPosition, true);


                // The puffs sit 40 units behind the legs' centre and 20 to each side of it.
                Vec2f displacement = legs.Normal * -40 +
                                     legs.Normal.Rotate(Math.PI / 2) * 20;
                new Smoke(
                         position + displacement);
                displacement = legs.Normal * -40 -
                                     legs.Normal.Rotate(Math.PI / 2) * 20;
                new Smoke(
                         position + displacement);

            }

            protected override void SetParams()
            {
                int angle = 0;

                this.health = 4;
                forwardSpeed = 240; backwardSpeed = 240;
                forwardAngularVelocity = 1; backwardAngularVelocity = 0.75f;
                size = 50;

                legs = new SoldierLegs(this.position, angle, this.sprites);
                tower = new SoldierTower(this.position, angle, this.sprites);

                shadow = new Graphic.RobotShadowSprite(0);

                // Next(0, 2) returns 0 or 1, so each body sprite is picked with equal odds.
                if (GameManager.MainRandom.Next(0, 2) == 0)
                    body = new Graphic.SoldierBodySprite(2);
                else
                    body = new Graphic.MeatGrinderBodySprite(2);

                sprites[body.Stage - 1].Add(body);
            }


            public override void GetDamage(float damage)
            {
                // The body takes a fifth of the damage and the legs take all of it: 10 damage
                // costs 2 of the 4 health and halves stride and turn rate.
                health -= damage / 5;
                legs.TakeDamage(damage);
            }

            void ICollidable.GetDamage(float damage)
            {
                // Mono maps the re-implemented interface to Robot's damage, not to the override
                // above, so the shots are handed on by name.
                GetDamage(damage);
            }

        }
    }
}
