using System;
using System.Windows.Forms;
using NORRENO.UI.Share;

namespace NORRENO.Modbus
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OfflineBaseForm(new MainView()));
        }
    }
}
