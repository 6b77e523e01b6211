/*
 * Starts the integrated application by showing the splash form modelessly, then running the
 * message loop on the shared MyApplicationContext instance.
 */
using System;
using System.Windows.Forms;

namespace NORRENO.Integrate
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new SplashForm().Show();
            Application.Run(MyApplicationContext.Instance);
        }
    }
}
