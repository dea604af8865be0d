/*
 * Adds to Robot a stored copy of the player robot's position, set through OnMyRobotMove and read
 * by subclasses in Proceed to steer and aim, plus an empty overridable damage hook.
 */
namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class EnemyRobot : Robot
        {
            protected Vec2f myRobotPosition = new Vec2f(0, 0);

            public EnemyRobot(Vec2f position) : base(position) { }
        
            public override void Proceed(double delta)
            {
                base.Proceed(delta);
            }

            public void OnMyRobotMove(Vec2f myPosition)
            {
                myRobotPosition = myPosition;
            }

            protected override void SetParams()
            {
            }

            public virtual void GetDamage(float damage)
            {

            }
        }
    }
}
