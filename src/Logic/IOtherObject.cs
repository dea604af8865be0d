/*
 * Defines what GameManager.otherObjects holds and the three pickups that go into it. A Bonus
 * registers itself on construction and, on each Proceed, applies its effect once the player is
 * within 50 units. Each subclass sets its sprite and removes itself in ApplyBonus. Unlike crates
 * and craters, a bonus is never dropped by distance; it stays until it is taken or Restart clears
 * the list.
 */
using System.Collections.Generic;
using HumanLikeBattleRobots.Graphic;
using HumanLikeBattleRobots.Data;

namespace HumanLikeBattleRobots.Logic
{
    /// <summary>
    /// Crate, crater or bonus in GameManager.otherObjects; Stage 0 is drawn under stage 1.
    /// </summary>
    interface IOtherObjects
    {
        void Draw();
        void Proceed();
        int Stage();
    }

    abstract class Bonus : IOtherObjects
    {

        protected abstract void ApplyBonus();
        private Vec2f position;
        protected BonusSprite sprite;
        public Bonus(Vec2f position)
        {
            this.position = position;
            GameManager.otherObjects.Add(this);
        }

        public void Draw()
        {
            sprite.Draw();
        }

        public void Proceed()
        {
            if (position.Distance(GameManager.myRobot.Position) <= 50)
                ApplyBonus();
        }

        public int Stage()
        {
            return 1;
        }
    }

    class DamageBonus : Bonus
    {
        public DamageBonus(Vec2f position)
            : base(position)
        {
            sprite = new BonusSprite(1, 2);
            sprite.Position = position;
        }

        protected override void ApplyBonus()
        {
            // Any positive value starts the count-up in GameManager, and taking a second bonus
            // resets a running one to a full 10 seconds.
            GameManager.hitBonusTimer = 0.001f;
            GameManager.otherObjects.Remove(this);
        }
    }

    class SpeedBonus : Bonus
    {
        public SpeedBonus(Vec2f position)
            : base(position)
        {
            sprite = new BonusSprite(1, 1);
            sprite.Position = position;
        }

        protected override void ApplyBonus()
        {
            GameManager.myRobot.SetSpeedBonus();
            GameManager.otherObjects.Remove(this);
        }
    }

    class HealthBonus : Bonus
    {
        public HealthBonus(Vec2f position)
            : base(position)
        {
            sprite = new BonusSprite(1, 0);
            sprite.Position = position;
        }

        protected override void ApplyBonus()
        {
            // At exactly 10 health the bonus isn't taken and stays; otherwise 2 is added and
            // capped, so 9 becomes 10.
            if (GameManager.myRobot.Health != 10)
            {
                GameManager.myRobot.Health += 2;
                if (GameManager.myRobot.Health > 10)
                    GameManager.myRobot.Health = 10;
                GameManager.otherObjects.Remove(this);
            }
        }
    }
}
