/*
 * A weapon that, on each fire, plays one of two cannon samples unless muted and launches a single
 * Cannonball 43 units ahead along its normal at speed 260. Its cooldown period is 1.1.
 */
namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class SmallCannon : Weapon
        {
            bool isLeft;

            public SmallCannon (Vec2f position, Vec2f normal, bool isLeft, bool isEnemy) : base(position, normal, isEnemy) 
            {
                cooldownPeriod = 1.1f;
                this.health = 20;
                weaponSprite = new Graphic.SmallCannonSprite(3, isLeft);
            }

            protected sealed override void OnFire(Vec2f aimPosition)
            {
                if (!GameManager.Mute)
                    Bass.Bass.BASS_SamplePlayEx(Data.SoundResources.Cannon[GameManager.MainRandom.Next(2)], 0, 0, 40, 0, false);
                
                new Cannonball (this.position + this.normal * 43, this.normal * 260, isEnemy, 0.5f);
            }
        }
    }
}
