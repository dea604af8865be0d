/*
 * A weapon that, on each fire, plays one of two cannon samples unless muted and launches a
 * MyCannonball 43 units ahead of its position along its normal, with velocity normal times 390.
 * Its cooldown period is 1.0.
 */
namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class MySmallCannon : Weapon
        {
            bool isLeft;

            public MySmallCannon (Vec2f position, Vec2f normal, bool isLeft, bool isEnemy) : base(position, normal, isEnemy) 
            {
                cooldownPeriod = 1.0f;
                this.health = 20;
                weaponSprite = new Graphic.SmallCannonSprite(3, isLeft);
            }

            protected sealed override void OnFire(Vec2f aimPosition)
            {
                if (!GameManager.Mute)
                    Bass.Bass.BASS_SamplePlay(Data.SoundResources.Cannon[GameManager.MainRandom.Next(2)]);
                
                new MyCannonball (this.position + this.normal * 43, this.normal * 390, isEnemy, 0.5f);
            }
        }
    }
}
