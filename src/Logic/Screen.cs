/*
 * One square world cell 768 units wide, centred on globalPosition times that width, tiled by a 3×3
 * grid of 256-unit ground sprites with a box at downRightCorner. Cells far enough from the origin
 * also spawn soldiers and bombs that grow in number with kills, hooked to the player's OnMove and
 * the collidable list.
 */
using System;

using HumanLikeBattleRobots.Graphic;

namespace HumanLikeBattleRobots.Logic
{
    class Screen
    {
        static private int screenWidth = 48 * 16;
        private Vec2f globalPosition;

        private BushSprite bush;

        public Vec2f upLeftCorner
        {
            get
            {
                return (globalPosition - new Vec2f(0.5f, 0.5f)) * screenWidth;
            }
        }
        public Vec2f downRightCorner
        {
            get
            {
                return (globalPosition + new Vec2f(0.5f, 0.5f)) * screenWidth;
            }
        }

        private Graphic.GroundSprite[,] groundSprites = new GroundSprite[3, 3];

        public Screen(Vec2f position)
        {
            globalPosition = position;

            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    groundSprites[i, j] = new GroundSprite(0);
                    groundSprites[i, j].Position = upLeftCorner + new Vec2f(i, j) * 256;
                }

            // Cells within length 1.5 of the origin, such as (0,0), (1,0) and (1,1) at about 1.41,
            // get no enemies; (2,0) or (1,2) do.
            if (globalPosition.Length() > 1.5)
            {
                // With 14 kills, 14/7+1 = 3 soldiers 150 units apart vertically and 6 bombs on a
                // 15-by-60-unit diagonal are spawned.
                for (int i = 0; i < GameManager.enemiesKilled / 7 + 1; i++)
                {
                    RoboSoldier soldier = new RoboSoldier(upLeftCorner + new Vec2f(0, 150 * i));
                    GameManager.enemyRobots.Add(soldier);
                    GameManager.myRobot.OnMove += new PlayerRobot.OnMoveHandler(soldier.OnMyRobotMove);
                    GameManager.collidable.Add(soldier);
                }
                for (int i = 0; i < 2 * (GameManager.enemiesKilled / 7 + 1); i++)
                {
                    RoboBomb bomb = new RoboBomb(upLeftCorner + new Vec2f(15 * i, 60 * i));
                    GameManager.enemyRobots.Add(bomb);
                    GameManager.myRobot.OnMove += new PlayerRobot.OnMoveHandler(bomb.OnMyRobotMove);
                    GameManager.collidable.Add(bomb);
                }
            }

            new Box(downRightCorner);
        }

        public void Draw()
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    groundSprites[i, j].Draw();
        }

        /// <summary>
        /// Rounds each coordinate over the width, so (1000, -300) gives 1000/768 ≈ 1.30 → 1 and
        /// -0.39 → 0, that is cell (1, 0).
        /// </summary>
        public static Vec2f GetCurrentScreen(Vec2f position)
        {
            return new Vec2f(0.0f, 0.0f)
            {
                X = (float)Math.Round(position.X / screenWidth),
                Y = (float)Math.Round(position.Y / screenWidth)
            };
        }
    }
}
