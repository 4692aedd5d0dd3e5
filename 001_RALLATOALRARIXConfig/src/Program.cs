using System;
using System.Windows.Forms;

namespace RALLATO.ALRARIX.Config
{
    static class Program
    {
        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
