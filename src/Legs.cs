/*
 * Walks a two-footed base by pivoting its axis about the planted foot on each Proceed, and swaps
 * feet once the axis strays past maxAngle from the heading. Move, Stop and Rotate only record
 * requests, which Proceed then applies. Damage scales both stride and turning by health over
 * maxHealth.
 */
using System;
using System.Collections.Generic;

namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        enum MovingLeg { Left, Right };

        abstract class Legs
        {
            private Vec2f axisCenter;
            private Vec2f axisNormal;
            private Vec2f legNormal;

            private float movingSpeed = 0;
            private float nextSpeed = 0;
            private float angularVelocity = 0;

            private bool isMoving = true;
            private float rotationAngle = 0;

            private MovingLeg movingLeg = MovingLeg.Right;
            protected Graphic.Sprite leftLeg, rightLeg;
            protected float axisLength = 70;
            protected double maxAngle = Math.PI/6;

            protected float health, maxHealth;

            public Legs(Vec2f centralPosition, float angle,
                        List<List<Graphic.Sprite>> sprites)
            {
                axisCenter = centralPosition;
                axisNormal = new Vec2f(angle);
                legNormal = new Vec2f(angle);

                // SetParams must assign leftLeg and rightLeg here, since the next lines read their
                // Stage; a sprite of stage n goes into list n - 1.
                SetParams();

                sprites[leftLeg.Stage - 1].Add(leftLeg);
                sprites[rightLeg.Stage - 1].Add(rightLeg);
            }

            protected abstract void SetParams();

            public Vec2f AxisCenter { get { return axisCenter; } set { axisCenter = value; } }

            public Vec2f Normal { get { return axisNormal; } }
            public float RotationAngle { get { return rotationAngle; } }

            public float AxisAngle()
            {
                return axisNormal.Angle360();
            }

            public float AngleBetween()
            {
                return axisNormal.AngleBetween(legNormal);
            }

            private Vec2f Corner(MovingLeg leg)
            {
                double rightAngle = Math.PI / 2;

                if (leg == MovingLeg.Left) rightAngle = -rightAngle;
                // Corners sit half the axis length to either side of the centre, the right one at
                // +90° from the axis normal; with axisLength 70, each is 35 units out.
                return axisCenter + axisNormal.Rotate(rightAngle) * axisLength / 2;
            }

            private MovingLeg HoldingLeg(MovingLeg leg)
            {
                if (leg == MovingLeg.Left) return MovingLeg.Right; else return MovingLeg.Left;
            }

            private void AxisMove(double delta, float speed)
            {
                // The angular stride rate is speed over axis length, scaled by remaining health:
                // speed 160, length 70 and full health give about 2.29 rad/s, so about 0.037 rad
                // in a 0.016 s frame. At zero health the walker freezes.
                float k = speed / axisLength * health / maxHealth;
                float angularDisplacement = k * (float)delta;

                if (movingLeg == MovingLeg.Left) angularDisplacement = -angularDisplacement;

                rotationAngle = angularDisplacement;

                legNormal = legNormal.Rotate(angularVelocity * health / maxHealth * (float)delta);

                // Rotating the moving corner about the holding one and halving the result puts the
                // new centre midway between them, so the holding foot stays planted.
                Vec2f displacement = Corner(movingLeg) - Corner(HoldingLeg(movingLeg));
                displacement = displacement.Rotate(angularDisplacement);

                axisCenter = Corner(HoldingLeg(movingLeg)) + displacement / 2;
                axisNormal = axisNormal.Rotate(angularDisplacement);

                // With no pending speed, the walk ends once the axis is within π/100 of the
                // heading, and the two are snapped together.
                if (nextSpeed == 0 &&
                    axisNormal.AngleBetween(legNormal) < Math.PI / 100)
                {
                    movingSpeed = 0;
                    rotationAngle = 0;
                    axisNormal = legNormal;
                }

                // Past maxAngle the feet swap and any pending nonzero speed is applied. The last
                // swing step is then undone, offset by 0.001 rad, so the axis sits back inside the
                // limit.
                if (axisNormal.AngleBetween(legNormal) > maxAngle)
                {
                    movingLeg = HoldingLeg(movingLeg);

                    if (nextSpeed != 0) movingSpeed = nextSpeed;
                    axisNormal = axisNormal.Rotate(-angularDisplacement + 0.001);

                    if (this is Logic.MyLegs && !GameManager.Mute)
                        Bass.Bass.BASS_SamplePlayEx(Data.SoundResources.Clank, 0, 0, 40, 0, false);
                }
            }

            public void Move(float speed)
            {
                isMoving = true;
                nextSpeed = speed;
            }

            public void Stop()
            {
                isMoving = false;
                nextSpeed = 0;
            }

            public void Rotate(float angularVelocity)
            {
                // Turning happens only while a stride is under way, and its sign is inverted for
                // positive stride speeds compared with negative ones.
                if (movingSpeed > 0)
                    this.angularVelocity = -angularVelocity;
                else
                    if (movingSpeed < 0)
                        this.angularVelocity = angularVelocity;
                    else
                        this.angularVelocity = 0;
            }

            public void TakeDamage(float damage)
            {
                health -= damage;
                if (health < 0) health = 0;
            }

            public void Proceed(double delta)
            {
                if (movingSpeed != 0)
                    AxisMove(delta, movingSpeed);

                // Starting from rest picks up the requested speed at once; while stepping, a speed
                // change waits for the foot swap in AxisMove.
                if (isMoving && movingSpeed == 0) movingSpeed = nextSpeed;

                this.leftLeg.Position = Corner(MovingLeg.Left);
                this.rightLeg.Position = Corner(MovingLeg.Right);

                this.leftLeg.Angle = legNormal.Rotate(Math.PI / 2).Angle360();
                this.rightLeg.Angle = legNormal.Rotate(Math.PI / 2).Angle360();
            }
        }
    }
}
