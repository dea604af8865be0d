/*
 * Runs the main window's message loop on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace HumanLikeBattleRobots
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Presentation.MainForm());
        }
    }
}
