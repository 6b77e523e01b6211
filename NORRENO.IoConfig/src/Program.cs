/*
 * Starts the WinForms application with visual styles on and runs the shared OfflineBaseForm shell
 * around a MainView until that window closes.
 */
using NORRENO.UI.Share;
using System;
using System.Windows.Forms;

namespace NORRENO.IoConfig
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OfflineBaseForm(new MainView()));
        }
    }
}
