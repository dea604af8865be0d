/*
 * Plays whole rounds through GameManager's static state and checks each behaviour the player
 * meets: walking, aiming and firing, enemy areas, damage, crates and bonuses, the health panel,
 * defeat and restart, and muting. Most tests start a round with Game.Start and step it in fixed
 * 0.01 s ticks. They then read results from GameManager's static lists, from the Bass.Plays counts
 * and from the texts QuadFont records while drawing. The window test alone builds MainForm and
 * lets its timer run in real time through the message loop. The helpers at the end aim the turret,
 * fire one cannonball and count the enemies met on a walk.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Data;
using HumanLikeBattleRobots.Logic;
using HumanLikeBattleRobots.Presentation;
using QuadEngine;
using Xunit;

namespace HumanLikeBattleRobots.Tests
{
    /// <summary>
    /// One test for each job in shared/JOBS.md, in its order.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void TheWindowStartsARoundAmongNineQuietAreasWithMusicAndRunsItOnItsInput()
        {
            // Game.Start is not used here, so the data folder and the sound flag are set as it
            // sets them; the form's own OnLoad then creates the round.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            GameManager.Mute = false;
            using (MainForm form = new MainForm())
            {
                // Show raises OnLoad, which creates the GameManager, so from here
                // GameManager.myRobot is this round's robot.
                form.Show();
                Assert.Equal(new Size(1024, 768), form.ClientSize);
                Assert.Equal(new Vec2f(0, 0), GameManager.myRobot.Position);
                Assert.Equal(10, GameManager.myRobot.Health);
                // The music is expected to have started exactly once when the round began.
                Assert.Equal(1, Bass.Bass.Plays[SoundResources.Music]);

                // The form's timer only ticks while messages are pumped, so Pump gives it real
                // time to run Proceed and Draw, and the drawn HUD texts then sit in
                // QuadFont.Texts.
                Pump(0.2);
                // Nine crates and no enemies are expected around the start, the nine quiet areas
                // of the test's name.
                Assert.Equal(9, GameManager.otherObjects.OfType<Box>().Count());
                Assert.Empty(GameManager.enemyRobots);
                Assert.Contains(QuadFont.Texts, text => text.Key == "10/10");

                // The form's own handlers, as a key or a button pressed on the window calls them.
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Up));
                // MainForm.OnMouseDown passes on only the button, so the (0, 0) position in these
                // arguments has no effect.
                Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Pump(0.5);
                Raise(form, "OnKeyUp", new KeyEventArgs(Keys.Up));
                Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // Up walks the robot forward as W does, so half a second carries it past X = 30
                // while the held button fires the gun.
                Assert.True(GameManager.myRobot.Position.X > 30);
                Assert.NotEmpty(GameManager.bullets.OfType<SimpleBullet>());
            }
        }

        [Fact]
        public void WalkingCarriesTheRobotForwardTurnsItAndComesToRest()
        {
            GameManager game = Game.Start();

            // W held for a second walks the robot from the origin along +X, past X = 100.
            Keyboard.SetKeyDown(Keys.W);
            game.Run(1);
            Vec2f walked = GameManager.myRobot.Position;
            Assert.True(walked.X > 100);
            // The camera trails the robot by half the 1024 by 768 window, keeping it centred on
            // screen.
            Assert.Equal(walked - new Vec2f(512, 384), GameManager.camera);
            // Walking also leaves smoke effects and plays the clank sound.
            Assert.NotEmpty(GameManager.FX.OfType<Smoke>());
            Assert.True(Bass.Bass.Plays[SoundResources.Clank] > 0);

            // D with W still held turns the robot toward +Y, downward on screen, so the next
            // second gains more than 20 in Y.
            Keyboard.SetKeyDown(Keys.D);
            game.Run(1);
            Assert.True(GameManager.myRobot.Position.Y - walked.Y > 20);

            Keyboard.SetKeyUp(Keys.W);
            Keyboard.SetKeyUp(Keys.D);
            // With both keys up, one second lets the robot come to a stop, and the extra half
            // second checks that it stays put.
            game.Run(1);
            Vec2f rest = GameManager.myRobot.Position;
            game.Run(0.5);
            Assert.Equal(rest, GameManager.myRobot.Position);
        }

        [Fact]
        public void TheMouseAimsAndTheButtonsFireGunAndCannonAfterTheirCooldowns()
        {
            GameManager game = Game.Start();
            AimAlongX(game);

            Mouse.SetButtonDown(MouseButtons.Left);
            // One step with the left button down fires a gun bullet at once, with no wait before
            // the first shot.
            game.Proceed(0.01);
            SimpleBullet bullet = Assert.Single(GameManager.bullets.OfType<SimpleBullet>());
            Vec2f shot = bullet.Position;
            // The next step fires nothing more, and the bullet moves 4.5 along X per 0.01 s step,
            // 450 units a second, straight along the aim.
            game.Proceed(0.01);
            Assert.Single(GameManager.bullets);
            Assert.Equal(new Vec2f(4.5f, 0), bullet.Position - shot);
            game.Run(0.05);
            // By 0.07 s after the first shot the cooldown has let exactly one more bullet out.
            Assert.Equal(2, GameManager.bullets.OfType<SimpleBullet>().Count());
            Mouse.SetButtonUp(MouseButtons.Left);

            Mouse.SetButtonDown(MouseButtons.Right);
            // The first cannonball leaves at once and no second one follows within 0.5 s, but one
            // has by 1.1 s, so the cannon's cooldown lies between the two.
            game.Run(0.5);
            Assert.Single(GameManager.bullets.OfType<MyCannonball>());
            game.Run(0.6);
            Assert.Equal(2, GameManager.bullets.OfType<MyCannonball>().Count());

            // Machinegun and Cannon are each a set of samples, so summing their counts checks one
            // sound per shot without depending on which sample played.
            Assert.Equal(2, SoundResources.Machinegun.Sum(sample => Bass.Bass.Plays[sample]));
            Assert.Equal(2, SoundResources.Cannon.Sum(sample => Bass.Bass.Plays[sample]));

            // The turret turns to a new aim, (0, 300), at its own pace, about a quarter turn a
            // second: a shot soon after still flies along X, one a second later along Y.
            Mouse.SetButtonUp(MouseButtons.Right);
            // Clearing the bullets lets Assert.Single see only the next shot.
            GameManager.bullets.Clear();
            // With the camera at (-512, -384), the window's (512, 684) is the world's (0, 300),
            // straight below the robot.
            Mouse.Move(512, 684);
            game.Run(0.02);
            Mouse.SetButtonDown(MouseButtons.Left);
            game.Proceed(0.01);
            Mouse.SetButtonUp(MouseButtons.Left);
            bullet = Assert.Single(GameManager.bullets.OfType<SimpleBullet>());
            // Fired 0.03 s after the aim changed, the bullet still lies nearer the X axis than the
            // Y axis.
            Assert.True(bullet.Position.X > bullet.Position.Y);
            game.Run(1.2);
            GameManager.bullets.Clear();
            Mouse.SetButtonDown(MouseButtons.Left);
            game.Proceed(0.01);
            bullet = Assert.Single(GameManager.bullets.OfType<SimpleBullet>());
            // After 1.2 s more the turret has come round, so the new shot lies nearer the Y axis.
            Assert.True(bullet.Position.Y > bullet.Position.X);
        }

        /// <summary>
        /// Each walk east counts the first group of enemies met, split into soldiers and bombs,
        /// once with no kills and once with 7.
        /// </summary>
        [Fact]
        public void WalkingIntoFarAreasBringsSoldiersAndBombsThatGrowWithKills()
        {
            // With 0 kills the first group is 3 soldiers and 6 bombs; with 7 kills it doubles to 6
            // and 12.
            Assert.Equal(new[] { 3, 6 }, EnemiesMetWalkingEast(0));
            Assert.Equal(new[] { 6, 12 }, EnemiesMetWalkingEast(7));
        }

        [Fact]
        public void BombsAndEnemyCannonballsCostTheRobotHealth()
        {
            GameManager game = Game.Start();

            // A bomb 70 units ahead reaches the robot within two steps, costs it 2 of its 10
            // health and leaves the enemies.
            RoboBomb bomb = Game.Add(new RoboBomb(new Vec2f(70, 0)));
            game.Run(0.02);
            Assert.Equal(8, GameManager.myRobot.Health);
            Assert.DoesNotContain(bomb, GameManager.enemyRobots);

            // An enemy cannonball 100 units ahead, flying back at 260 units a second, reaches the
            // robot in about 0.38 s; its constructor puts it into the world, so it needs no Add.
            new Cannonball(new Vec2f(100, 0), new Vec2f(-260, 0), true, 0.5f);
            game.Run(0.5);
            // It costs 1 health and is removed on impact, leaving no bullets.
            Assert.Equal(7, GameManager.myRobot.Health);
            Assert.Empty(GameManager.bullets);
        }

        [Fact]
        public void AKilledBombExplodesLeavesACraterAndCountsAndTheSixtiethKillLaughs()
        {
            GameManager game = Game.Start();
            // One kill short of 60, so the bomb's death makes the sixtieth.
            GameManager.enemiesKilled = 59;

            MyCannonball ball = FireCannonAlongX(game);
            // The bomb sits 40 units ahead of the fresh cannonball, in its path along X.
            RoboBomb bomb = Game.Add(new RoboBomb(ball.Position + new Vec2f(40, 0)));
            game.Run(0.2);

            Assert.DoesNotContain(bomb, GameManager.enemyRobots);
            Assert.NotEmpty(GameManager.FX.OfType<Explosion>());
            Assert.NotEmpty(GameManager.otherObjects.OfType<Crater>());
            Assert.Equal(60, GameManager.enemiesKilled);
            // Reaching 60 kills plays the laugh exactly once.
            Assert.Equal(1, Bass.Bass.Plays[SoundResources.Laugh]);
            // The panel's kill counter is drawn with the new total.
            Assert.NotNull(game.Text("Уничтожено врагов: 60"));
        }

        [Fact]
        public void OneCannonballBreaksACrateIntoABonusAndHealthBonusesHealUpToTen()
        {
            GameManager game = Game.Start();

            // A crate 40 units ahead of the cannonball is hit within 0.1 s, leaves the collidable
            // objects and drops one bonus.
            MyCannonball ball = FireCannonAlongX(game);
            Box box = new Box(ball.Position + new Vec2f(40, 0));
            game.Run(0.1);
            Assert.DoesNotContain(box, GameManager.collidable);
            Assert.Single(GameManager.otherObjects.OfType<Bonus>());

            // Clearing otherObjects removes that bonus, so the health bonus below is the only
            // pickup.
            GameManager.otherObjects.Clear();
            GameManager.myRobot.Health = 6;
            // A health bonus 40 units from the robot at the origin is taken within one step and
            // adds 2 health.
            HealthBonus bonus = new HealthBonus(new Vec2f(40, 0));
            game.Proceed(0.01);
            Assert.Equal(8, GameManager.myRobot.Health);
            Assert.DoesNotContain(bonus, GameManager.otherObjects);

            // At full health the bonus is left lying, so health does not pass 10.
            GameManager.myRobot.Health = 10;
            bonus = new HealthBonus(new Vec2f(40, 0));
            game.Proceed(0.01);
            Assert.Equal(10, GameManager.myRobot.Health);
            Assert.Contains(bonus, GameManager.otherObjects);
        }

        [Fact]
        public void TheInfoPanelShowsHealthOutOfTenFromGreenToRed()
        {
            GameManager game = Game.Start();

            game.Proceed(0.01);
            // 0xFF00FF00 is opaque pure green, the full-health colour.
            Assert.Equal(0xFF00FF00, game.Text("10/10"));
            ((ICollidable)GameManager.myRobot).GetDamage(20);
            game.Proceed(0.01);
            // Through QuadColor's conversion, Green.Lerp(Red, 0.2) gives R 0.2 × 255 = 51 = 0x33
            // and G 0.8 × 255 = 204 = 0xCC, so 8/10 sits one fifth of the way toward red.
            Assert.Equal(0xFF33CC00, game.Text("8/10"));
        }

        [Fact]
        public void AtZeroHealthTheRobotStopsTheDefeatFadesInAndRStartsANewRound()
        {
            GameManager game = Game.Start();
            // The bomb and the resting cannonball exist only so the restart can be shown to clear
            // enemies and bullets, and the kill count so it can be shown reset to 0.
            Game.Add(new RoboBomb(new Vec2f(1000, 0)));
            new Cannonball(new Vec2f(300, 300), new Vec2f(0, 0), true, 0);
            GameManager.enemiesKilled = 3;
            PlayerRobot lost = GameManager.myRobot;

            ((ICollidable)lost).GetDamage(100);
            // After the robot is brought to zero health, holding W for a second no longer moves
            // it.
            Keyboard.SetKeyDown(Keys.W);
            game.Run(1);
            Assert.Equal(new Vec2f(0, 0), lost.Position);
            // Shifting the ARGB colour right by 24 keeps only its alpha byte, so the two reads
            // compare how far the defeat text has faded in.
            uint early = game.Text("Вы проиграли!").Value >> 24;
            game.Run(1);
            Assert.True(game.Text("Вы проиграли!").Value >> 24 > early && early > 0);

            // R starts a new round within 0.8 s: a new robot object at full health, with no kills,
            // enemies or bullets.
            Keyboard.SetKeyDown(Keys.R);
            game.Run(0.8);
            Assert.NotSame(lost, GameManager.myRobot);
            Assert.Equal(10, GameManager.myRobot.Health);
            Assert.Equal(0, GameManager.enemiesKilled);
            Assert.Empty(GameManager.enemyRobots);
            Assert.Empty(GameManager.bullets);
        }

        [Fact]
        public void MStopsAllSoundAndMAgainRestartsTheMusic()
        {
            GameManager game = Game.Start();
            int music = Bass.Bass.Plays[SoundResources.Music];

            // The toggle acts as the key goes down, without a Proceed, since Mute is read straight
            // after.
            Keyboard.SetKeyDown(Keys.M);
            Assert.True(GameManager.Mute);
            // BASS output is stopped while muted, so even a direct play fails.
            Assert.False(Bass.Bass.BASS_SamplePlay(SoundResources.Clank));
            Mouse.SetButtonDown(MouseButtons.Left);
            // Firing still works while muted, but no gun sample is counted.
            game.Run(0.2);
            Assert.NotEmpty(GameManager.bullets);
            Assert.Equal(0, SoundResources.Machinegun.Sum(sample => Bass.Bass.Plays[sample]));

            // Pressing M again unmutes and plays the music once more at once.
            Keyboard.SetKeyDown(Keys.M);
            Assert.False(GameManager.Mute);
            Assert.Equal(music + 1, Bass.Bass.Plays[SoundResources.Music]);
            game.Run(0.1);
            // Gun sounds are counted again once shots follow the unmute.
            Assert.True(SoundResources.Machinegun.Sum(sample => Bass.Bass.Plays[sample]) > 0);
        }

        /// <summary>
        /// Pumps window messages for the given real time, which is what lets the form's timer tick
        /// on the test thread; the short sleep keeps the loop from spinning.
        /// </summary>
        static void Pump(double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        static void Raise(MainForm form, string handler, EventArgs e)
        {
            // The handlers are protected; looking them up on Form finds the inherited virtual
            // method, and Invoke then runs MainForm's override.
            typeof(Form).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { e });
        }

        /// <summary>
        /// Points the turret of the robot at the origin along +X, at (300, 0): the machine gun's
        /// line then runs at y = -45 and the cannon's at y = 40.
        /// </summary>
        internal static void AimAlongX(GameManager game)
        {
            // The first step sets the camera, which the mouse position is then read against.
            game.Proceed(0.01);
            // The camera is now at (-512, -384), so the window's (812, 384) is (300, 0).
            Mouse.Move(812, 384);
            game.Proceed(0.01);
        }

        /// <summary>
        /// Aims along X and holds the right button for one step, so exactly one cannonball is in
        /// flight on return.
        /// </summary>
        static MyCannonball FireCannonAlongX(GameManager game)
        {
            AimAlongX(game);
            Mouse.SetButtonDown(MouseButtons.Right);
            game.Proceed(0.01);
            Mouse.SetButtonUp(MouseButtons.Right);
            return Assert.Single(GameManager.bullets.OfType<MyCannonball>());
        }

        static int[] EnemiesMetWalkingEast(int kills)
        {
            GameManager game = Game.Start();
            GameManager.enemiesKilled = kills;

            Keyboard.SetKeyDown(Keys.W);
            // Steps until the first enemies appear, giving up after 1000 steps, 10 seconds of
            // walking east.
            for (int i = 0; i < 1000 && GameManager.enemyRobots.Count == 0; i++)
                game.Proceed(0.01);
            return new[] { GameManager.enemyRobots.OfType<RoboSoldier>().Count(),
                           GameManager.enemyRobots.OfType<RoboBomb>().Count() };
        }
    }
}
