/*
 * Player-controlled robot: the input handlers only record key, cursor and button state, and each
 * frame Proceed turns the turret toward the cursor, fires held buttons, emits smoke and notifies
 * OnMove subscribers, such as the enemies Screen spawns.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Presentation;

namespace HumanLikeBattleRobots.Logic
{
    class PlayerRobot : Robot
    {
        public delegate void OnMoveHandler(Vec2f position);

        public OnMoveHandler OnMove;
        private Vec2f cursorPosition = new Vec2f(0.0f, 0.0f);
        private bool leftFiring = false, rightFiring = false;

        public PlayerRobot(Vec2f position) : base (position)
        {
        }

        public void KeyReaction()
        {
            // Directions are rebuilt on every call, so opposite keys held together cancel to 0;
            // S/Down gives +1 and W/Up -1 for speed, A/Left -1 and D/Right +1 for rotation.
            speedDirection = rotationDirection = 0.0f;

            if ((Keyboard.KeyIsDown(Keys.S)) || (Keyboard.KeyIsDown(Keys.Down)))
                ++speedDirection;
            if ((Keyboard.KeyIsDown(Keys.W)) || (Keyboard.KeyIsDown(Keys.Up)))
                --speedDirection;
            if ((Keyboard.KeyIsDown(Keys.A)) || (Keyboard.KeyIsDown(Keys.Left)))
                --rotationDirection;
            if ((Keyboard.KeyIsDown(Keys.D)) || (Keyboard.KeyIsDown(Keys.Right)))
                ++rotationDirection;
        }

        public void MouseMoveReaction( Vec2f cursorPosition,
                                       Dictionary<MouseButtons, bool> buttonDown )
        {
            this.cursorPosition = cursorPosition;
        }

        public void MouseDownReaction( Vec2f cursorPosition,
                                       Dictionary<MouseButtons, bool> buttonDown )
        {
            // The dictionary must hold both Left and Right keys, or its indexer throws.
            leftFiring = buttonDown[MouseButtons.Left];
            rightFiring = buttonDown[MouseButtons.Right];
        }

        public override void Proceed(double delta)
        {
            base.Proceed(delta);

            // A new Smoke is spawned every frame, 50 units behind the legs' facing.
            Vec2f smokeBirthplace = legs.Normal * (-50.0f);
            new Smoke(position + smokeBirthplace);

            shadow.Position = position;

            // cursorPosition is screen-relative; adding GameManager.camera gives the world point
            // used for aiming and firing.
            RotateTower(cursorPosition + GameManager.camera);

            if (leftFiring)
                Fire(cursorPosition + GameManager.camera, true);
            if (rightFiring)
                Fire(cursorPosition + GameManager.camera, false);

            if (OnMove != null)
                OnMove(Position);
        }

        protected override void SetParams()
        {
            // Converts 0 degrees to radians at π/180 per degree, so the robot starts at angle 0.
            float angle = 0.0f * 0.0174532925f;

            health = 10.0f;
            forwardSpeed = 6.0f * 64.0f;
            backwardSpeed = 4.5f * 64.0f;
            forwardAngularVelocity = 1.2f;
            backwardAngularVelocity = 0.9f;
            size = 45.0f;

            legs = new MyLegs(position, angle, sprites);
            tower = new MyTower(position, angle, sprites);

            body = new Graphic.MyRobotHullSprite(2);
            shadow = new Graphic.RobotShadowSprite(0);
            sprites[body.Stage - 1].Add(body);
        }

        /// <summary>
        /// tower is created as MyTower in SetParams, so this cast holds.
        /// </summary>
        public void SetSpeedBonus()
        {
            (tower as MyTower).SetSpeedBonus();
        }
    }
}
