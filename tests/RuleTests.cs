/*
 * Checks the single rules under the jobs: vector arithmetic, collision pushes, which shots hurt
 * what and by how much, steering, the soldiers' approach, bonus reach and duration, dropping far
 * objects and the rounding that picks an area. Most tests call GameManager's static methods
 * directly on hand-placed objects after Game.Start, rather than playing a round through.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Logic;
using Xunit;

namespace HumanLikeBattleRobots.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void VectorsNormalizeRotateAndMeasureAnglesAsTheGameNeeds()
        {
            Vec2f v = new Vec2f(3, 4);
            // (3, 4) has length 5, so it normalizes to (0.6, 0.8), and the original is unchanged
            // because Normalize returns a new value.
            Assert.Equal(new Vec2f(0.6f, 0.8f), v.Normalize());
            Assert.Equal(new Vec2f(3, 4), v);
            Assert.Equal(new Vec2f(0, 0), new Vec2f(0, 0).Normalize());

            Vec2f turned = new Vec2f(1, 0).Rotate(Math.PI / 2);
            Assert.Equal(0, turned.X, 6);
            Assert.Equal(1, turned.Y, 6);

            // A direction against itself has a zero cross product, and Atan2(0, positive) is
            // exactly 0.
            Assert.Equal(0, new Vec2f(2.1).AngleBetween(new Vec2f(2.1)));
            Assert.Equal(Math.PI, new Vec2f(1, 0).AngleBetween(new Vec2f(-2, 0)), 5);
            // Atan2(-1, 0) gives -90 degrees, and adding 360 gives 270.
            Assert.Equal(270, new Vec2f(0, -1).Angle360());
            // Here Atan2 gives about -0.0000057 degrees; adding 360 rounds to 360.0f in float, and
            // the second check wraps that to 0.
            Assert.InRange(new Vec2f(1, -1e-7f).Angle360(), 0, 359.999f);
        }

        [Fact]
        public void CollisionPushesTheFirstObjectOutUntilTheCirclesTouch()
        {
            Game.Start();
            // Only second, and later onTop, are in collidable, so first is tested against one
            // other object at a time.
            RoboBomb first = new RoboBomb(new Vec2f(1000, 1000));
            RoboBomb second = new RoboBomb(new Vec2f(1030, 1000));
            RoboBomb onTop = new RoboBomb(new Vec2f(1000, 1000));

            GameManager.collidable.Add(second);
            // With centres 30 apart, a push of 10 away from second leaves them 40 apart, so the
            // two bombs' radii add to 40.
            Assert.Equal(new Vec2f(-10, 0), GameManager.CheckCollision(first));
            GameManager.collidable.Remove(second);
            GameManager.collidable.Add(onTop);
            // Centres on the same spot give no direction to push along, so the push is (0, 0).
            Assert.Equal(new Vec2f(0, 0), GameManager.CheckCollision(first));
        }

        [Fact]
        public void PlayerShotsDamageSoldiersAndTheirLegsTripledByTheBonusButEnemyShotsSpareEnemiesAndCrates()
        {
            GameManager game = Game.Start();
            Vec2f at = new Vec2f(-500, 200);
            RoboSoldier hit = Game.Add(new RoboSoldier(at));
            RoboSoldier whole = Game.Add(new RoboSoldier(new Vec2f(-500, -200)));
            Vec2f boxAt = new Vec2f(-500, 600);
            Box box = new Box(boxAt);

            // Enemy cannonballs on the soldier and on the crate still count as hits, yet the
            // soldier stays at 4 health and the crate stays.
            Assert.True(GameManager.CheckBulletCollision(new Cannonball(at, new Vec2f(0, 0), true), true));
            Assert.True(GameManager.CheckBulletCollision(new Cannonball(boxAt, new Vec2f(0, 0), true), true));
            Assert.Equal(4, hit.Health);
            Assert.Contains(box, GameManager.collidable);

            // A player gun bullet takes 0.1 and a player cannonball 2.
            GameManager.CheckBulletCollision(new SimpleBullet(at, new Vec2f(0, 0), false), false);
            Assert.Equal(3.9f, hit.Health, 4);
            GameManager.CheckBulletCollision(new MyCannonball(at, new Vec2f(0, 0), false), false);
            Assert.Equal(1.9f, hit.Health, 4);
            // A running damage bonus triples the gun bullet's damage to 0.3.
            GameManager.hitBonusTimer = 0.001f;
            GameManager.CheckBulletCollision(new SimpleBullet(at, new Vec2f(0, 0), false), false);
            Assert.Equal(1.6f, hit.Health, 4);

            // Both face the robot; the damaged legs walk at about half speed.
            game.Run(1);
            // Both start at x = -500; the damaged soldier covers less than 0.7 of the whole one's
            // distance in that second.
            Assert.True(hit.Position.X + 500 < (whole.Position.X + 500) * 0.7);
        }

        [Fact]
        public void SteeringIsMirroredBackwardAndIgnoredWhileStanding()
        {
            GameManager game = Game.Start();

            // D alone while standing leaves the facing at (1, 0).
            Keyboard.SetKeyDown(Keys.D);
            game.Run(1);
            Assert.Equal(new Vec2f(1, 0), GameManager.myRobot.Normal);

            // S with D held walks backward past X = -50, and D now turns the facing toward -Y, the
            // mirror of forward walking.
            Keyboard.SetKeyDown(Keys.S);
            game.Run(1);
            Assert.True(GameManager.myRobot.Position.X < -50);
            Assert.True(GameManager.myRobot.Normal.Y < 0);
        }

        [Fact]
        public void SoldiersWalkUpToWhereTheRobotWasReportedStopNear120AndFire()
        {
            GameManager game = Game.Start();
            RoboSoldier soldier = new RoboSoldier(new Vec2f(-500, 0));
            // The soldier is only put in enemyRobots: it is not hooked to OnMove, so the reported
            // position stays its only target, and it is not in collidable.
            GameManager.enemyRobots.Add(soldier);
            // Reported away from the robot, whose body would otherwise stop the soldier first.
            Vec2f reported = new Vec2f(-100, 0);
            soldier.OnMyRobotMove(reported);

            // Eight seconds cover the 400 units to the target, and it stops 80 to 120 short of it.
            game.Run(8);
            Vec2f stopped = soldier.Position;
            Assert.InRange(stopped.Distance(reported), 80, 120);
            game.Run(1);
            // It then holds still and fires cannonballs.
            Assert.Equal(stopped, soldier.Position);
            Assert.NotEmpty(GameManager.bullets.OfType<Cannonball>());
        }

        [Fact]
        public void SpeedAndDamageBonusesAreTakenWithinFiftyAndLastTenSeconds()
        {
            GameManager game = Game.Start();
            JobTests.AimAlongX(game);
            // Pickups 45 from the robot's centre are taken and the one at 60 is not, so the reach
            // lies between 45 and 60.
            new SpeedBonus(new Vec2f(0, 45));
            new DamageBonus(new Vec2f(0, -45));
            new DamageBonus(new Vec2f(0, 60));

            game.Proceed(0.01);
            Assert.Single(GameManager.otherObjects.OfType<Bonus>());
            // The damage bonus taken starts hitBonusTimer.
            Assert.True(GameManager.hitBonusTimer > 0);
            // fast counts the gun shots in 0.3 s while the speed bonus runs.
            int fast = ShotsIn(game, 0.3);

            // Ten seconds later both bonuses have run out: the timer is back at 0 and fewer shots
            // fit in the same 0.3 s.
            game.Run(10);
            Assert.Equal(0, GameManager.hitBonusTimer);
            Assert.True(ShotsIn(game, 0.3) < fast);
        }

        [Fact]
        public void EnemiesCratesAndCratersPast2500AreDropped()
        {
            GameManager game = Game.Start();
            // Bombs 2600 and 2400 from the robot at the origin, with a crate and a crater 2600
            // away, straddle the 2500 limit.
            RoboBomb far = Game.Add(new RoboBomb(new Vec2f(2600, 0)));
            RoboBomb near = Game.Add(new RoboBomb(new Vec2f(2400, 0)));
            Box box = new Box(new Vec2f(0, 2600));
            Crater crater = new Crater(new Vec2f(-2600, 0));

            // One step drops everything beyond the limit from every list, leaving only the near
            // bomb.
            game.Proceed(0.01);
            Assert.Equal(new EnemyRobot[] { near }, GameManager.enemyRobots);
            Assert.DoesNotContain(far, GameManager.collidable);
            Assert.DoesNotContain(box, GameManager.collidable);
            Assert.DoesNotContain(box, GameManager.otherObjects);
            Assert.DoesNotContain(crater, GameManager.otherObjects);
        }

        [Fact]
        public void AreasAreRoundedToTheNearestCentreAndExactHalvesToTheEvenOne()
        {
            // The figures fit areas 768 units across on both axes: 400/768 ≈ 0.52 rounds to 1,
            // 383/768 ≈ 0.499 to 0, 384/768 = 0.5 to the even 0 and 1152/768 = 1.5 to the even 2.
            Assert.Equal(new Vec2f(1, -1), Logic.Screen.GetCurrentScreen(new Vec2f(400, -400)));
            Assert.Equal(new Vec2f(0, 0), Logic.Screen.GetCurrentScreen(new Vec2f(383, -383)));
            Assert.Equal(new Vec2f(0, 2), Logic.Screen.GetCurrentScreen(new Vec2f(384, 1152)));
        }

        /// <summary>
        /// Counts the gun bullets alive after holding the left button for the given time; clearing
        /// first keeps earlier shots out of the count.
        /// </summary>
        static int ShotsIn(GameManager game, double seconds)
        {
            GameManager.bullets.Clear();
            Mouse.SetButtonDown(MouseButtons.Left);
            game.Run(seconds);
            Mouse.SetButtonUp(MouseButtons.Left);
            return GameManager.bullets.Count;
        }
    }
}
