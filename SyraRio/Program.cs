using System;
using System.Windows.Forms;

namespace SyraRio
{
    static class Program
    {
        /// <summary>
        /// Opens the main window, which starts a new game.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
