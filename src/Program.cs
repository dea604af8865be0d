using System;
using System.Windows.Forms;

namespace HumanLikeBattleRobots
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Presentation.MainForm());
        }
    }
}
