/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace HumanLikeBattleRobots
{
    namespace Logic
    {
        class RobotGenerator
        {
            public RobotGenerator() { }
        }
    }
}
