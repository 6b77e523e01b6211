/*
 * Entry point: starts the WinForms application with the shared OfflineBaseForm shell wrapping a
 * new MainView.
 */
using System;
using System.Windows.Forms;

using NORRENO.UI.Share;

namespace NORRENO.DnpMap
{
    static class Program
    {
        [STAThread()]
        static void Main()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new OfflineBaseForm(new MainView()));
        }
    }

}
