/*
 * Starts the tool by showing the offline host form wrapped around a MainView, which supplies its
 * tabs and file and device operations.
 */
namespace NORRENO.IecMap
{
    using System;
    using System.Windows.Forms;
    using NORRENO.UI;
    using NORRENO.UI.Share;

    internal static class Program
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
