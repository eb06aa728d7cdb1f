using System;
using System.Windows.Forms;

namespace VixenPPC2k3
{
    static class Program
    {
        /// <summary>
        /// Runs the main window; Application.Run gives the discovery timer and the dialogs their
        /// message loop.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
