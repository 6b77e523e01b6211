/*
 * Tests the IEC map editor's MainView in the same way DnpMapTests tests the DNP3 one, through the
 * shared MapViews helpers with one Filled count per tab. Drag moves and cell edits are checked by
 * reading a saved .iec file with LoadSaveIecMap, and saves are compared byte for byte after
 * reloads. A header changed to another version must be refused without touching the maps. A
 * DeviceFixture process must take a send and return the same maps on load.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using NORRENO.Base;
using NORRENO.Base.Fields.IecMap;
using NORRENO.Base.File;
using NORRENO.IecMap;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms.Wait;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-IecMap through its MainView, as OfflineBaseForm drives it. Tabs: MSP, CSC, MME, MIT, MDP, CDC.
    /// </summary>
    public class IecMapTests
    {
        static IDragMove Tab(MainView mv, int tab) => MapViews.Tab(mv, tab);

        static DataGridView Grid(MainView mv, int tab) => MapViews.Grid(mv, tab);

        static MainView Filled(params int[] counts) => MapViews.Filled<MainView>(counts);

        static byte[] Saved(MainView mv) => MapViews.Saved(mv, ".iec");

        [Fact]
        public void PointsAreAddedRemovedReorderedAndEdited()
        {
            var mv = Filled(3);
            IDragMove msp = Tab(mv, 0);
            msp.MoveLbx2Dgv(0, 1);      // 0 3 1 2
            msp.MoveDgv2Dgv(3, 0);      // 2 0 3 1
            msp.MoveDgv2Lbx(2, -1);     // 2 0 1
            DataGridViewRow row = Grid(mv, 0).Rows[0];
            row.Cells[3].Value = true;                   // G1
            row.Cells[11].Value = true;                  // Invert
            Tab(mv, 2).MoveLbx2Dgv(0, -1);
            Grid(mv, 2).Rows[0].Cells[12].Value = (ushort)ScaleValues._100;   // MME radio column
            Grid(mv, 2).Rows[0].Cells[13].Value = 250;                        // MME Deadband

            string file = MapViews.Temp(".iec");
            mv.SaveToFile(file, MapViews.Dlg());
            LoadSaveIecMap map = LoadSaveIecMap.Load(file);
            File.Delete(file);
            ushort[] f = EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields().Select(x => (ushort)x).ToArray();
            // The grid ended as 2 0 1, so the saved MSP order is the third, first and second
            // Binary Input fields. Only row 0 got G1 and Invert, and the false Invert of MSP[1]
            // shows the flag stayed on that one point.
            Assert.Equal(new[] { f[2], f[0], f[1] }, map.MSP.Select(c => c.MapIndex));
            Assert.True(map.MSP[0].G1);
            Assert.True(map.MSP[0].Invert);
            Assert.False(map.MSP[1].Invert);
            Assert.Equal(ScaleValues._100, map.MME[0].Scale);
            Assert.Equal(250, map.MME[0].Deadband);
        }

        [Fact]
        public void AClearedDeadbandIsSavedAsZero()
        {
            var mv = Filled(0, 0, 1);
            // DBNull is written straight into the Deadband cell before the save. Reading 0 back
            // shows that the save stores an empty cell as zero instead of failing.
            Grid(mv, 2).Rows[0].Cells[13].Value = System.DBNull.Value;      // what clearing the cell commits
            byte[] saved = Saved(mv);
            string file = MapViews.Temp(".iec");
            File.WriteAllBytes(file, saved);
            Assert.Equal(0, LoadSaveIecMap.Load(file).MME[0].Deadband);
            File.Delete(file);
        }

        [Fact]
        public void SaveToFileThenLoadFromFileGivesTheSameMaps()
        {
            byte[] saved = Saved(Filled(3, 2, 2, 1, 1, 1));
            Assert.Equal("NORRENO-IECV1", Encoding.ASCII.GetString(saved, 0, 13));

            string file = MapViews.Temp(".iec");
            File.WriteAllBytes(file, saved);
            var mv = new MainView();
            Assert.Equal("", mv.LoadFromFile(file, MapViews.Dlg()));
            File.Delete(file);
            Assert.Equal(saved, Saved(mv));
        }

        [Fact]
        public void AFileOfAnotherVersionIsRefusedAndTheMapsStay()
        {
            var mv = Filled(2, 1);
            byte[] before = Saved(mv);
            byte[] v2 = (byte[])before.Clone();
            // Index 12 is the '1' of the 13-byte "NORRENO-IECV1" header, so the file now reads as
            // version 2 with every other byte unchanged.
            v2[12] = (byte)'2';
            string file = MapViews.Temp(".iec");
            File.WriteAllBytes(file, v2);
            Assert.Equal("Load from file failed.", mv.LoadFromFile(file, MapViews.Dlg()));
            File.Delete(file);
            // Comparing against the save taken before the attempt shows that a refused load leaves
            // every table as it was.
            Assert.Equal(before, Saved(mv));
        }

        [Fact]
        public void SendToDeviceThenLoadFromDeviceGivesTheMapsBackInPartsOf35()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var info = new ConnectionInfo("1234", "127.0.0.1", (ushort)dev.Port);
                // 71 MSP points are more than twice 35, and 36 MME points are more than 35, so in
                // parts of 35 those tables need three parts and two parts.
                var sent = Filled(71, 1, 36, 1, 2, 1);
                WaitProgressForm dlg = MapViews.Dlg();
                Assert.Equal("", sent.SendToDevice(new ConnectionManager(info), dlg));
                Assert.Equal(dlg.Maximum, dlg.Value);

                var loaded = new MainView();
                Assert.Equal("", loaded.LoadFromDevice(new ConnectionManager(info), MapViews.Dlg()));
                Assert.Equal(Saved(sent), Saved(loaded));
            }
        }

        [Fact]
        public void ExportExcelWritesOneSheetPerTable()
        {
            string file = MapViews.Temp(".xlsx");
            Assert.Equal("", Filled(1, 1, 2, 1, 1, 1).ExportExcel(file, MapViews.Dlg()));
            using (var wb = new XLWorkbook(file))
            {
                Assert.Equal(new[] { "MSP", "CSC", "MME", "MIT", "MDP", "CDC" }, wb.Worksheets.Select(w => w.Name));
                // Worksheet(3) is MME, which Filled gave two points, so one used row lies beyond
                // the points.
                Assert.Equal(3, wb.Worksheet(3).RowsUsed().Count());
            }
            File.Delete(file);
        }
    }
}
