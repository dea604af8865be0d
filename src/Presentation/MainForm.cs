using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using HumanLikeBattleRobots.Control;
using HumanLikeBattleRobots.Logic;
using QuadEngine;

namespace HumanLikeBattleRobots.Presentation
{
    /// <summary>
    /// The game's window: sets up QuadEngine and BASS on its handle, hands keys and mouse to
    /// Control, and runs GameManager's Proceed and Draw on a timer.
    /// </summary>
    class MainForm : Form
    {
        private IQuadRender render;
        private GameManager gameManager;
        private Timer timer = new Timer();
        private Stopwatch clock = new Stopwatch();

        public MainForm()
        {
            Text = "HumanLikeBattleRobots";
            ClientSize = new Size(1024, 768);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            IQuadDevice device;
            QuadDevice.CreateQuadDevice(out device);
            device.CreateRender(out render);
            render.Initialize(Handle, 1024, 768, false);
            // SoundResources loads its samples inside GameManager, so BASS must be ready first.
            Bass.Bass.BASS_Init(-1, 44100, 0, Handle);
            Keyboard.Initialize();
            Mouse.Initialize();
            gameManager = new GameManager(device, render);

            timer.Interval = 16;
            timer.Tick += new EventHandler(OnTick);
            clock.Start();
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            double delta = clock.Elapsed.TotalSeconds;
            clock.Restart();

            gameManager.Proceed(delta);
            render.BeginRender();
            render.Clear(QuadColor.Black);
            gameManager.Draw();
            render.EndRender();
        }

        /// <summary>
        /// The arrow keys walk and turn the robot instead of moving the focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keyboard.SetKeyDown(e.KeyCode);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            Keyboard.SetKeyUp(e.KeyCode);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Mouse.Move(e.X, e.Y);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Mouse.SetButtonDown(e.Button);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Mouse.SetButtonUp(e.Button);
        }
    }
}
