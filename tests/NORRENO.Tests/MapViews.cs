using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// What the DnpMap and IecMap tests share: a map editor's MainView and its tabs.
    /// </summary>
    static class MapViews
    {
        public static IDragMove Tab(IOfflineForm mv, int tab) => (IDragMove)((TabControl)mv.ChildGetView()).TabPages[tab].Controls[0];

        public static DataGridView Grid(IOfflineForm mv, int tab) => ((Control)Tab(mv, tab)).Controls.OfType<DataGridView>().Single();

        public static WaitProgressForm Dlg() => new WaitProgressForm(null, d => { }, null, false);

        /// <summary>Adds the first listed points of each tab, as many as counts says, in tab order.</summary>
        public static T Filled<T>(params int[] counts) where T : IOfflineForm, new()
        {
            var mv = new T();
            for (int tab = 0; tab < counts.Length; tab++)
                for (int i = 0; i < counts[tab]; i++)
                    Tab(mv, tab).MoveLbx2Dgv(0, -1);
            return mv;
        }

        public static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

        public static byte[] Saved(IOfflineForm mv, string ext)
        {
            string file = Temp(ext);
            Assert.Equal("", mv.SaveToFile(file, Dlg()));
            byte[] b = File.ReadAllBytes(file);
            File.Delete(file);
            return b;
        }
    }
}
