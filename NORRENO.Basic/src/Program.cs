/*
 * Starts the application on an STA thread, showing the shared online window built around this
 * program's MainView.
 */
using System;
using NORRENO.UI.Share;

namespace NORRENO.Basic
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new OnlineBaseForm(new MainView()));
        }
    }
}
