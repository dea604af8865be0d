/*
 * Base for walking robots: it owns the legs, an optional tower, body and shadow sprites, and three
 * draw-stage lists that subclasses fill in SetParams. Each Proceed turns the speed and turn
 * requests into leg commands and steps the legs. It then takes their centre as the robot position
 * after collision correction, and places tower, body and shadow there. Draw renders stage 0 as the
 * shadow and stages 1–3 from the lists.
 */
using System;
using System.Collections.Generic;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        abstract class Robot : ICollidable
        {
            protected List<List<Graphic.Sprite>> sprites = new List<List<Graphic.Sprite>>();

            protected Vec2f position = new Vec2f(400, 400);
            protected float speedDirection = 0, rotationDirection = 0;
            protected float towerAngle = 0;
            protected float stepPhase = 0;
            protected float health = 10;

            protected Graphic.Sprite shadow;
            protected Legs legs;
            protected Tower tower;
            protected Graphic.Sprite body;

            protected float forwardSpeed = 160, backwardSpeed = 120;
            protected float forwardAngularVelocity = 1, backwardAngularVelocity = 1;
            protected float size = 45;

            public Robot() : this(new Vec2f(400, 400)) { }

            public Robot(Vec2f position)
            {
                this.position = position;

                // The stage lists must exist before SetParams runs, since it adds sprites to them.
                for (int i = 0; i < 3; i++)
                    sprites.Add(new List<Graphic.Sprite>());

                SetParams();
            }

            public virtual void Proceed(double delta)
            {
                // A negative speedDirection selects forwardSpeed and a positive one selects
                // backwardSpeed; for example, -1 with forwardSpeed 160 gives -160.
                float speed = Math.Sign(speedDirection) * (Math.Sign(speedDirection) < 0 ?
                                                                   forwardSpeed : backwardSpeed);

                float angularV = Math.Sign(rotationDirection) *
                        (Math.Sign(speedDirection) < 0 ? forwardAngularVelocity : backwardAngularVelocity);

                float cycle = (float)Math.PI * 2;
                // stepPhase advances only while moving and wraps at 2π; since 4·2π is a multiple
                // of π, the |sin| bob below does not jump at the wrap.
                if (speed != 0) stepPhase += (float)delta;
                if (stepPhase > cycle) stepPhase -= cycle;

                legs.Move(speed);
                legs.Rotate(angularV);
            
                legs.Proceed(delta);
                this.position = legs.AxisCenter;

                // The collision correction is written back to the legs so their next step starts
                // from the corrected position.
                this.position += GameManager.CheckCollision(this);
                legs.AxisCenter = this.position;

                if (tower != null)
                {
                    tower.Position = legs.AxisCenter;
                    // RotationAngle is this frame's pivot of the axis, so the turret turns with
                    // the hull; the bob then shifts it 0–10 units along its normal.
                    tower.Normal = tower.Normal.Rotate(legs.RotationAngle);
                    tower.Position += tower.Normal *
                                       (float)(Math.Abs(Math.Sin(stepPhase * 4)) * 10);
                    tower.Proceed(delta);

                    body.Angle = legs.AxisAngle();
                }

                this.body.Position = position;
                this.shadow.Position = position;
            }

            public void RotateTower(Vec2f aimPosition)
            {
                tower.Rotate(aimPosition);
            }

            public void Fire(Vec2f aimPosition, bool left)
            {
                tower.Fire(aimPosition, left);
            }

            
            public float TowerAngle { get { return towerAngle; } set { towerAngle = value; } }
            public Vec2f Position { get { return position; } set { position = value; } }

            public Vec2f Normal { get { return legs.Normal; } }

            public bool IsAlive { get { if (health > 0) return true; else return false; } }

            public float Health { get { return health; } set { health = value; } }

            public void Draw(int stage)
            {
                if (stage == 0)
                    shadow.Draw();
                else
                    foreach (Graphic.Sprite sprite in sprites[stage - 1])
                        sprite.Draw();
            }

            protected abstract void SetParams();

            Vec2f ICollidable.Position
            {
                get { return position; }
            }

            float ICollidable.Radius
            {
                get { return size; }
            }

            float ICollidable.HitRadius
            {
                // Hits count within a radius 10 smaller than the collision radius: size 45 gives
                // 35.
                get { return size - 10; }
            }

            void ICollidable.GetDamage(float damage)
            {
                health -= damage / 10;
                if (health < 0) health = 0;
            }
        }
    }
}
