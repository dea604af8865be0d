namespace HumanLikeBattleRobots.Logic
{
    /// <summary>
    /// Anything in GameManager.collidable: pushed apart by Radius and hit by bullets within
    /// HitRadius.
    /// </summary>
    interface ICollidable
    {
        Vec2f Position { get; }
        float Radius { get; }
        float HitRadius { get; }
        void GetDamage(float damage);
    }
}
