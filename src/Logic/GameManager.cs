/*
 * Owns the world: static lists that game objects add themselves to, the player robot, terrain
 * screens streamed around the player, the kill counter and the restart fade. The constructor loads
 * graphics and sound and calls Restart, which rebuilds that state. After that, each frame calls
 * Proceed to advance everything by delta seconds and then Draw to render it in layers. Objects
 * reach the shared lists and helpers such as CheckCollision and CheckBulletCollision through
 * statics, so only one world exists at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Data;
using QuadEngine;
using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class GameManager
    {
        /// <summary>
        /// Top-left world point of the 1024x768 view, kept at the player position minus half the
        /// screen size.
        /// </summary>
        public static Vec2f camera = new Vec2f(0, 0);
        IQuadRender render;
        Vec2f currentScreen = new Vec2f(10, 10);
        /// <summary>
        /// Grid coordinates of the Screens in screens, kept in the same order so that one index
        /// removes a pair from both lists.
        /// </summary>
        List<Vec2f> createdScreens = new List<Vec2f>();
        public static PlayerRobot myRobot;

        public static List<EnemyRobot> enemyRobots = new List<EnemyRobot>();
        public static List<Bullet> bullets = new List<Bullet>();
        public static List<ICollidable> collidable = new List<ICollidable>();
        public static List<IFX> FX = new List<IFX>();
        public static List<IOtherObjects> otherObjects = new List<IOtherObjects>();
        private static List<StarSprite> stars = new List<StarSprite>();
        private static Vec2f starPosition = new Vec2f(10, 10);

        List<Screen> screens = new List<Screen>();

        /// <summary>
        /// 0 means no damage bonus. Any positive value counts up each tick and the bonus ends past
        /// 10, giving about 10 seconds of triple damage.
        /// </summary>
        public static float hitBonusTimer = 0;
        /// <summary>
        /// Случайный генератор 
        /// </summary>
        public static Random MainRandom;
        public static bool NeedToRestart { get; set; }

        /// <summary>
        /// timer counts the seconds since the player died and fades in the loss text; restartTimer
        /// drives the black fade around a restart, within 0 to 0.75.
        /// </summary>
        private float timer = 0;
        private float restartTimer = 0;

        public static int enemiesKilled = 0;

        public GameManager(IQuadDevice quadDevice, IQuadRender quadRender)
        {
            GraphicResources.Initialize(quadDevice, quadRender);
            render = quadRender;
            SoundResources.Initialize();
            MainRandom = new Random();
            NeedToRestart = false;
            
            info = new InfoSprite(2);
            Restart();
        }

        /// <summary>
        /// Проверяет столкновения объекта со всеми возможнными препятствиями.
        /// Возвращает вектор отталкивания
        /// </summary>
        /// <param name="myObject">Проверяемый объект</param>
        public static Vec2f CheckCollision(ICollidable myObject)
        {
            Vec2f outVector = new Vec2f(0, 0);
            foreach (ICollidable otherObject in collidable)
            {
                if (myObject != otherObject)
                    outVector += CollisionBetween(myObject, otherObject);
            }
            return outVector;
        }

        /// <summary>
        /// Returns the push that moves firstObject out to touching distance, or zero when the
        /// objects are apart: radii 32 and 32 at distance 40 give a vector of length 24 pointing
        /// away from secondObject.
        /// </summary>
        private static Vec2f CollisionBetween(ICollidable firstObject, ICollidable secondObject)
        {
            Vec2f outVector = new Vec2f(0, 0);
            Vec2f atVector = firstObject.Position - secondObject.Position;
            if (atVector.Length() < (firstObject.Radius + secondObject.Radius))
                outVector = (atVector.Normalize() * (firstObject.Radius + secondObject.Radius)) - atVector;
            return outVector;
        }

        private void Restart()
        {

            // Starting at 0.75 makes the screen begin fully black and then fade in as Proceed
            // lowers the timer.
            restartTimer = 0.75f;
            timer = 0;
            // The last round's robot lets go of input before the new one takes it.
            if (myRobot != null)
            {
                // Removing a freshly built delegate works because C# delegates compare equal by
                // target and method.
                Control.Keyboard.OnKey -= new Keyboard.OnKeyHandler(myRobot.KeyReaction);
                Control.Mouse.OnMouse -= new Mouse.OnMouseHandler(myRobot.MouseMoveReaction);
                Control.Mouse.OnMouse -= new Mouse.OnMouseHandler(myRobot.MouseDownReaction);
            }
            myRobot = new PlayerRobot(new Vec2f(0, 0));
            Control.Keyboard.OnKey += new Keyboard.OnKeyHandler(myRobot.KeyReaction);
            Control.Mouse.OnMouse += new Mouse.OnMouseHandler(myRobot.MouseMoveReaction);
            Control.Mouse.OnMouse += new Mouse.OnMouseHandler(myRobot.MouseDownReaction);
            info.Position = myRobot.Position + new Vec2f(200, 200);
            currentScreen = new Vec2f(10, 10);
            starPosition = new Vec2f(10, 10);
            stars.Clear();
            screens.Clear();
            createdScreens.Clear();
            bullets.Clear();
            FX.Clear();
            otherObjects.Clear();
            collidable.Clear();
            enemyRobots.Clear();
            // The player goes back into collidable after the clear, so other objects'
            // CheckCollision and the bullet checks see it again.
            collidable.Add(myRobot);
            NeedToRestart = false;
            enemiesKilled = 0;
            if (!Mute)
            {
                Bass.Bass.BASS_Stop();
                Bass.Bass.BASS_Start();
                Bass.Bass.BASS_StreamPlay(SoundResources.Music, false, 4);
            }
        }

        public static bool CheckBulletCollision(Bullet bullet, bool enemyBullet)
        {
            // A non-null bullet starts at 0.5 damage, and cannonballs of either kind deal 10.
            bool hit = false;
            float damage = 1;
            if (bullet!=null)
                damage = 0.5f;
            if ((bullet is Cannonball)||(bullet is MyCannonball))
                damage = 10;
            // Enemy bullets hurt only the player; any collidable they touch, including the player
            // and crates, just stops them.
            if (enemyBullet)
            {
                if (myRobot.IsAlive && CollisionBetweenBullet(bullet, myRobot))
                {
                    ((ICollidable)myRobot).GetDamage(damage);
                    if (!myRobot.IsAlive)
                    {
                        new Explosion(myRobot.Position);
                    }
                }

                foreach (ICollidable collidable in collidable)
                    if (CollisionBetweenBullet(bullet, collidable))
                        hit = true;
            }
            else
            {
                // Player bullets deal triple damage while hitBonusTimer runs, so 10 becomes 30.
                if (hitBonusTimer > 0)
                    damage *= 3;
                // Iterating over a copy lets GetDamage take a destroyed crate out of collidable in
                // the middle of the loop.
                foreach (ICollidable collidable in collidable.ToArray())
                    if (CollisionBetweenBullet(bullet, collidable))
                    {
                        // A kill counts only when a Robot goes from alive to dead, so hits on a
                        // wreck or on a crate add nothing.
                        bool wasAlive = (collidable is Robot) && (collidable as Robot).IsAlive;
                        collidable.GetDamage(damage);
                        if (wasAlive && !(collidable as Robot).IsAlive)
                        {
                            enemiesKilled++;
                            stars.Add(new StarSprite(1));
                            if (enemiesKilled == 60 && !Mute)
                                Bass.Bass.BASS_SamplePlayEx(SoundResources.Laugh, 0, 0, 100, 0, false);
                        }
                        hit = true;
                    }
            }
            return hit;
        }

        /// <summary>
        /// Bullets test HitRadius rather than Radius, unlike the push-out check.
        /// </summary>
        private static bool CollisionBetweenBullet(Bullet bullet, ICollidable someObject)
        {
            if ((bullet.Position - someObject.Position).Length()<bullet.HitRadius + someObject.HitRadius)
                return true;
            return false;
        }
        InfoSprite info;
        public void Proceed(double delta)
        {
            // While a restart is wanted, the fade rises to 0.75 and triggers Restart, which sets
            // it to 0.75 again; after that it falls back and is clamped at 0.
            if (NeedToRestart)
                restartTimer += (float)delta;
            else
                restartTimer -= (float)delta;
            if (restartTimer >= 0.75)
                Restart();

            if (restartTimer < 0)
                restartTimer = 0;

            // A dead player stops updating, and timer starts counting for the loss text.
            if (myRobot.IsAlive)
                myRobot.Proceed(delta);
            else
                timer += (float)delta;

            // On entering a new grid cell, cells more than 4 away are dropped and any missing cell
            // of the 3x3 block around the player is created; moving from (10,10) to (11,10) adds
            // the column at x = 12.
            if (currentScreen != Screen.GetCurrentScreen(myRobot.Position))
            {
                currentScreen = Screen.GetCurrentScreen(myRobot.Position);
                // Counting down keeps the remaining indices valid while pairs are removed.
                for (int i = createdScreens.Count - 1; i >= 0; i--)
                {
                    if ((currentScreen - createdScreens[i]).Length() > 4)
                    {
                        createdScreens.Remove(createdScreens[i]);
                        screens.Remove(screens[i]);
                    }
                }
                for (int i = -1; i < 2; i++)
                    for (int j = -1; j < 2; j++)
                    {
                        if (!createdScreens.Contains(currentScreen + new Vec2f(i, j)))
                        {
                            screens.Add(new Screen(currentScreen + new Vec2f(i, j)));
                            createdScreens.Add(currentScreen + new Vec2f(i, j));
                        }
                    }
            }
            camera = myRobot.Position - new Vec2f(512, 384);
            info.Position = myRobot.Position + new Vec2f (450,240);
            info.Health = myRobot.Health;

            if (hitBonusTimer > 0)
                hitBonusTimer += (float)delta;
            if (hitBonusTimer > 10)
                hitBonusTimer = 0;

            for (int i = 0; i < stars.Count; i++)
            {
                // Kill stars sit in rows of 7 from the view's corner: star 8 is in column 1, row
                // 1, at camera + (40, 45).
                stars[i].Position = camera + new Vec2f(15 + 25 * (i % 7), 20 + 25 * (i / 7));
            }

            for (int i = enemyRobots.Count - 1; i >= 0; i--)
            {
                // Enemies that die or end up more than 2500 units from the player are both removed
                // with an explosion and taken out of collidable as well.
                if (!enemyRobots[i].IsAlive || enemyRobots[i].Position.Distance(myRobot.Position) > 2500)
                {
                    new Explosion(enemyRobots[i].Position);
                    collidable.Remove(enemyRobots[i]);
                    enemyRobots.Remove(enemyRobots[i]);
                }
            }

            foreach (EnemyRobot enemyRobot in enemyRobots)
                enemyRobot.Proceed(delta);

            // Airborne bullets are dropped once they are more than 512 across or 384 down from the
            // player, which is off screen; landed ones stay until they are 1200 away. The downward
            // loop survives a bullet removing itself in Proceed.
            for (int i = bullets.Count - 1; i >= 0; i--)
            {
                if (((Math.Abs(bullets[i].Position.X - myRobot.Position.X) > 512) ||
                    (Math.Abs(bullets[i].Position.Y - myRobot.Position.Y) > 384)) && 
                    bullets[i].Stage != 0 )
                    bullets.Remove(bullets[i]);
                else
                    if ((bullets[i].Stage==0)&&(bullets[i].Position.Distance (myRobot.Position)>1200))
                        bullets.Remove(bullets[i]);
                    else 
                        bullets[i].Proceed(delta);
            }

            for (int i = FX.Count - 1; i >= 0; i--)
            {
                // An effect that finishes in Proceed is removed on the next tick, so it is still
                // drawn once in between.
                if (FX[i].IsOver)
                    FX.Remove(FX[i]);
                else
                    FX[i].Proceed(delta);
            }

            // Box, Crater and Bonus may remove themselves in Proceed, hence the downward loop.
            for (int i = otherObjects.Count - 1; i >= 0; i--)
            {
                otherObjects[i].Proceed();
            }
        }

        public void Draw()
        {
            // Layers from the ground up: terrain, cannonball shadows, landed bullets, robot layer
            // 0, stage 0 then other objects, robot layers 1 to 3, airborne bullets, effects, kill
            // stars and the info panel, with the blend mode switched between groups.
            foreach (Screen screen in screens)
                screen.Draw();

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlphaMul);
            foreach (Bullet bullet in bullets)
                if (bullet is Cannonball)
                    (bullet as Cannonball).DrawShadow();
                else if (bullet is MyCannonball)
                    (bullet as MyCannonball).DrawShadow();

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlpha);
            foreach (Bullet bullet in bullets)
                if (bullet.Stage == 0)
                    bullet.Draw();

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlphaMul);
            foreach (EnemyRobot robot in enemyRobots)
                robot.Draw(0);
            if (myRobot.IsAlive)
                myRobot.Draw(0);

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlpha);
            for (int i = otherObjects.Count - 1; i >= 0; i--)
                if (otherObjects[i].Stage() == 0)
                    otherObjects[i].Draw();
            for (int i = otherObjects.Count - 1; i >= 0; i--)
                if (otherObjects[i].Stage() != 0)
                    otherObjects[i].Draw();

            // Each layer is drawn for every robot before the next layer, so one robot's upper
            // parts never sit under another robot's lower ones.
            for (int i = 1; i <= 3; i++)
            {
                if (myRobot.IsAlive)
                    myRobot.Draw(i);
                foreach (EnemyRobot robot in enemyRobots)
                    robot.Draw(i);
            }

            foreach(Bullet bullet in bullets)
                if (bullet.Stage!=0)
                    bullet.Draw();
            for (int i = FX.Count - 1; i >= 0; i--)
                FX[i].Draw();

            foreach (StarSprite star in stars)
                star.Draw();

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlphaAdd);
            info.Draw();

            render.SetBlendMode(TQuadBlendMode.qbmSrcAlpha);
            QuadColor clr = QuadColor.White;
            // The loss text is always drawn, but its alpha is timer / 5, which stays 0 while the
            // player lives and reaches full 5 seconds after death.
            clr.A = Math.Min(timer / 5, 1);
            GraphicResources.TestFont.TextOut(new Vec2f(280, 10), 1, "Вы проиграли! Нажмите R для перезапуска.", clr);
            GraphicResources.TestFont.TextOut(new Vec2f(400, 40), 1, "Уничтожено врагов: " + enemiesKilled.ToString(), clr);

            if (restartTimer != 0)
            {
                QuadColor clrb = QuadColor.Black;
                // Fully black at 0.75, and half transparent at 0.375.
                clrb.A = (restartTimer / 0.75f);
                render.Rectangle(new Vec2f(0, 0), new Vec2f(1024, 768), clrb);
            }
        }

        /// <summary>
        /// When true, the explosion sounds, the sound at the 60th kill and the music are skipped.
        /// </summary>
        public static bool Mute = false;
    }
}
