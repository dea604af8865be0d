/*
 * Three Bullet kinds. Cannonball and MyCannonball use a ball sprite plus a ground shadow, which
 * GameManager draws through DrawShadow right after the terrain. SimpleBullet has only its sprite.
 * Each Draw passes the current height zPosition to its sprite before drawing it.
 */
using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class Cannonball : Bullet
    {
        CannonballShadowSprite shadow;
        public Cannonball(Vec2f position, Vec2f speed, bool enemyBullet)
            : base(position, speed, enemyBullet)
        {
            bulletSprite = new CannonballSprite(2);
            shadow = new CannonballShadowSprite(0);
        }
        public Cannonball(Vec2f position, Vec2f speed, bool enemyBullet, float zSpeed)
            : this(position, speed, enemyBullet)
        {
            this.zSpeed = zSpeed;
        }

        public override void Proceed(double delta)
        {
            base.Proceed(delta);
            // The shadow sits zPosition * 40 units below the ball: 40 at launch height 1, meeting
            // the ball when it lands at 0.
            shadow.Position = position + new Vec2f(0, zPosition * 40);

        }

        /// <summary>
        /// The cast assumes bulletSprite is the CannonballSprite set in the constructor.
        /// </summary>
        public override void Draw()
        {
            (bulletSprite as CannonballSprite).Height = zPosition;
            bulletSprite.Draw();
        }

        public void DrawShadow()
        {
            shadow.Draw();
        }
    }

    class MyCannonball : Bullet
    {
        CannonballShadowSprite shadow;
        public MyCannonball(Vec2f position, Vec2f speed, bool enemyBullet)
            : base(position, speed, enemyBullet)
        {
            bulletSprite = new CannonballSprite(2);
            shadow = new CannonballShadowSprite(0);
        }
        /// <summary>
        /// This overload keeps zSpeed at 0 whatever is passed, so a MyCannonball never descends: it
        /// stays at stage 3 and can hit until GameManager culls it off screen.
        /// </summary>
        public MyCannonball(Vec2f position, Vec2f speed, bool enemyBullet, float zSpeed)
            : this(position, speed, enemyBullet)
        {
            this.zSpeed = 0;
        }

        public override void Proceed(double delta)
        {
            base.Proceed(delta);
            // Same shadow offset as Cannonball; with zPosition fixed at 1, the shadow stays 40
            // units below the ball.
            shadow.Position = position + new Vec2f(0, zPosition * 40);

        }

        public override void Draw()
        {
            (bulletSprite as CannonballSprite).Height = zPosition;
            bulletSprite.Draw();
        }

        public void DrawShadow()
        {
            shadow.Draw();
        }
    }


    class SimpleBullet : Bullet
    {
        public SimpleBullet(Vec2f position, Vec2f speed, bool enemyBullet)
            : base(position, speed, enemyBullet)
        {
            bulletSprite = new BulletSprite(2);
        }
        public SimpleBullet(Vec2f position, Vec2f speed, bool enemyBullet, float zSpeed)
            : this(position,speed,enemyBullet)
        {
            this.zSpeed = zSpeed;
        }

        public override void Proceed(double delta)
        {
            base.Proceed(delta);
        }

        public override void Draw()
        {
            (bulletSprite as BulletSprite).Height = zPosition;
            bulletSprite.Draw();
        }

        public void DrawShadow()
        {

        }
    }
}
