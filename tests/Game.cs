using System;
using System.IO;
using System.Windows.Forms;
using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Logic;
using QuadEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HumanLikeBattleRobots.Tests
{
    /// <summary>
    /// Starts a round the way MainForm does, without the window, and steps it as its timer does.
    /// </summary>
    static class Game
    {
        static IQuadRender render;

        public static GameManager Start()
        {
            // data\ lies beside the game's exe, which the build copies here.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            IQuadDevice device;
            QuadDevice.CreateQuadDevice(out device);
            device.CreateRender(out render);
            render.Initialize(IntPtr.Zero, 1024, 768, false);
            Bass.Bass.BASS_Init(-1, 44100, 0, IntPtr.Zero);
            Keyboard.Initialize();
            Mouse.Initialize();
            // The button table outlives a round, so buttons that a test left down are let go.
            Mouse.SetButtonUp(MouseButtons.Left);
            Mouse.SetButtonUp(MouseButtons.Right);
            GameManager.Mute = false;
            GameManager.hitBonusTimer = 0;
            return new GameManager(device, render);
        }

        /// <summary>
        /// Puts an enemy into the world as Screen does.
        /// </summary>
        public static T Add<T>(T enemy) where T : EnemyRobot
        {
            GameManager.enemyRobots.Add(enemy);
            GameManager.myRobot.OnMove += new PlayerRobot.OnMoveHandler(enemy.OnMyRobotMove);
            GameManager.collidable.Add(enemy);
            return enemy;
        }

        /// <summary>
        /// Proceeds the game for the given seconds in steps of 0.01 s.
        /// </summary>
        public static void Run(this GameManager game, double seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 100); i++)
                game.Proceed(0.01);
        }

        /// <summary>
        /// Draws one frame and gives the colour of the first text that starts as asked, or null.
        /// </summary>
        public static uint? Text(this GameManager game, string start)
        {
            render.BeginRender();
            game.Draw();
            render.EndRender();
            foreach (var text in QuadFont.Texts)
                if (text.Key.StartsWith(start))
                    return text.Value;
            return null;
        }
    }
}
