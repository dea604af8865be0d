/*
 * A destructible crate that sits in both GameManager.otherObjects and GameManager.collidable, so
 * CheckCollision pushes against it and bullets can hit it. The constructor registers it in both
 * lists. It leaves both lists when its health runs out, which also spawns an explosion and a
 * random bonus, or when it lies more than 2500 units from the player.
 */
using System.Collections.Generic;
using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class Box : ICollidable, IOtherObjects
    {
        private Vec2f position;
        private float size;
        private float health;

        private BoxSprite sprite = new BoxSprite(1);

        public Box(Vec2f position)
        {
            this.position = position;
            size = 32;
            // With 1 health, a cannonball hit (10) destroys the box at once, while a 0.5 hit needs
            // a second one.
            health = 1;
            sprite.Position = this.position;
            sprite.Angle = GameManager.MainRandom.Next(0, 361);
            GameManager.otherObjects.Add(this);
            GameManager.collidable.Add(this);
        }

        public void Draw()
        {
            sprite.Draw();
        }

        Vec2f ICollidable.Position
        {
            get
            {
                return position;
            }
        }

        float ICollidable.Radius
        {
            get
            {
                return size;
            }
        }


        float ICollidable.HitRadius
        {
            get
            {
                return size;
            }
        }

        void ICollidable.GetDamage(float damage)
        {
            health -= damage;
            if (health <= 0)
            {
                GameManager.otherObjects.Remove(this);
                GameManager.collidable.Remove(this);
                new Explosion(position);
                // Next(0, 8) yields 0 to 7: 1 to 3 give a health bonus (3 in 8), 4 and 5 a speed
                // bonus (2 in 8), and 0, 6 and 7 fall to the damage bonus (3 in 8).
                switch (GameManager.MainRandom.Next(0, 8))
                {
                    case 1:
                    case 2:
                    case 3:
                        new HealthBonus(position);
                        break;
                    case 4:
                    case 5:
                        new SpeedBonus(position);
                        break;
                    default:
                        new DamageBonus(position);
                        break;
                }
            }
        }

        public void Proceed()
        {
            if (position.Distance(GameManager.myRobot.Position) > 2500)
            {
                GameManager.otherObjects.Remove(this);
                GameManager.collidable.Remove(this);
            }
        }

        /// <summary>
        /// Stage 1 puts the box in the second otherObjects pass of GameManager.Draw, over the
        /// craters.
        /// </summary>
        public int Stage()
        {
            return 1;
        }
    }
}
