/*
 * Tests the DNP3 map editor's MainView without the host form. Shared MapViews helpers build the
 * point lists, taking one count per tab in tab order, so Filled(1, 1, 1, 1) leaves Analog Output
 * empty. Points are changed through each tab's IDragMove and by writing grid cells. Each test then
 * checks the maps in one of four ways: reading a saved .dnp file with LoadSaveDnpMap, comparing
 * two saves byte for byte, sending to and loading from a DeviceFixture process, or opening the
 * workbook ExportExcel writes.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using NORRENO.Base;
using NORRENO.Base.Fields.DnpMap;
using NORRENO.Base.File;
using NORRENO.DnpMap;
using NORRENO.UI.Share;
using SMAH1;
using SMAH1.Forms.Wait;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-DnpMap through its MainView, as OfflineBaseForm drives it. Tabs: BI, BO, AI, CI, AO.
    /// </summary>
    public class DnpMapTests
    {
        static IDragMove Tab(MainView mv, int tab) => MapViews.Tab(mv, tab);

        static DataGridView Grid(MainView mv, int tab) => MapViews.Grid(mv, tab);

        static MainView Filled(params int[] counts) => MapViews.Filled<MainView>(counts);

        static byte[] Saved(MainView mv) => MapViews.Saved(mv, ".dnp");

        /// <summary>
        /// These are the Binary Input field codes in the order EnumInfoBase lists them. A saved
        /// point's MapIndex is compared against them, so f[2] means the third listed field.
        /// </summary>
        static ushort[] BiFields() => EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields().Select(f => (ushort)f).ToArray();

        [Fact]
        public void PointsAreAddedRemovedReorderedAndEdited()
        {
            var mv = Filled(3);
            IDragMove bi = Tab(mv, 0);
            bi.MoveLbx2Dgv(0, 0);       // 4th point on top: 3 0 1 2
            bi.MoveDgv2Dgv(0, -1);      // back to the end:  0 1 2 3
            bi.MoveDgv2Lbx(1, -1);      // 0 2 3
            DataGridViewRow row = Grid(mv, 0).Rows[0];
            row.Cells[2].Value = false;                    // Class 0
            row.Cells[3].Value = (byte)ClassType.Class2;   // radio column
            row.Cells[5].Value = true;                     // Invert
            Tab(mv, 2).MoveLbx2Dgv(0, -1);
            Grid(mv, 2).Rows[0].Cells[6].Value = 100;      // AI Deadband

            string file = MapViews.Temp(".dnp");
            mv.SaveToFile(file, MapViews.Dlg());
            LoadSaveDnpMap map = LoadSaveDnpMap.Load(file);
            File.Delete(file);
            ushort[] f = BiFields();
            // The grid ended as points 0 2 3, so the saved MapIndex values are the first, third
            // and fourth fields. IndexOutput is renumbered 0, 1, 2 by grid position and does not
            // stay with the point.
            Assert.Equal(new[] { f[0], f[2], f[3] }, map.DigitalInput.Select(c => c.MapIndex));
            Assert.Equal(new ushort[] { 0, 1, 2 }, map.DigitalInput.Select(c => c.IndexOutput));
            Cell first = map.DigitalInput[0];
            Assert.False(first.Class0);
            Assert.Equal(ClassType.Class2, first.Class);
            Assert.True(first.Invert);
            Assert.Equal(100, map.AnalogInput[0].Deadband);
        }

        [Fact]
        public void ARowDraggedFromASortedGridIsTheOneShownThere()
        {
            var mv = Filled(3, 3, 3, 3, 3);
            foreach (int tab in new[] { 2, 4, 0, 1, 3 })
            {
                DataGridView grid = Grid(mv, tab);
                // After a descending sort on column 1, the row shown on top need not be the first
                // point in the underlying list. The checks below confirm that index 0 removes the
                // point that is displayed there.
                grid.Sort(grid.Columns[1], ListSortDirection.Descending);
                string shown = grid.Rows[0].Cells[1].Value.ToString();
                Tab(mv, tab).MoveDgv2Lbx(0, -1);
                Assert.Equal(2, grid.Rows.Count);
                Assert.DoesNotContain(shown, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
            }
        }

        [Fact]
        public void SaveToFileThenLoadFromFileGivesTheSameMaps()
        {
            byte[] saved = Saved(Filled(3, 2, 2, 1, 1));
            // The first 16 bytes are the ASCII version-2 header. The whole array is compared after
            // a reload, so any field that LoadFromFile loses or reorders makes the two saves
            // differ.
            Assert.Equal("NORRENO-DnpMapV2", Encoding.ASCII.GetString(saved, 0, 16));

            string file = MapViews.Temp(".dnp");
            File.WriteAllBytes(file, saved);
            var mv = new MainView();
            // An empty string means success, and any other text is the error. SendToDevice,
            // LoadFromDevice and ExportExcel return their results the same way in these tests.
            Assert.Equal("", mv.LoadFromFile(file, MapViews.Dlg()));
            File.Delete(file);
            Assert.Equal(saved, Saved(mv));
        }

        [Fact]
        public void AVersion1FileLoadsWithItsFourMapsAndNoAnalogOutput()
        {
            var cell = new Cell { MapIndex = BiFields()[4], COS = true };
            // The version-1 file is built by hand: its 16-byte header, eight further bytes, and
            // then one Binary Input cell written by Cell.Save.
            var v1 = Encoding.ASCII.GetBytes("NORRENO-DnpMapV1").Concat(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 }).ToList();
            cell.Save(v1);
            string file = MapViews.Temp(".dnp");
            File.WriteAllBytes(file, v1.ToArray());

            // Analog Output starts with two points. The empty AnalogOutput after the save
            // therefore shows that loading the version-1 file cleared that table rather than
            // leaving it as it was.
            var mv = Filled(0, 0, 0, 0, 2);
            Assert.Equal("", mv.LoadFromFile(file, MapViews.Dlg()));
            File.Delete(file);
            file = MapViews.Temp(".dnp");
            mv.SaveToFile(file, MapViews.Dlg());
            LoadSaveDnpMap map = LoadSaveDnpMap.Load(file);
            File.Delete(file);
            Assert.Equal(BiFields()[4], map.DigitalInput.Single().MapIndex);
            Assert.True(map.DigitalInput[0].COS);
            Assert.Empty(map.AnalogOutput);
        }

        [Fact]
        public void SendToDeviceThenLoadFromDeviceGivesTheMapsBackInPartsOf35()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var info = new ConnectionInfo("1234", "127.0.0.1", (ushort)dev.Port);
                // Binary Input with 40 points and Analog Input with 36 are above 35, the part size
                // in the test name, so those two tables cannot fit in a single part.
                var sent = Filled(40, 2, 36, 1, 1);
                WaitProgressForm dlg = MapViews.Dlg();
                Assert.Equal("", sent.SendToDevice(new ConnectionManager(info), dlg));
                Assert.Equal(dlg.Maximum, dlg.Value);       // the finish step ends the bar

                var loaded = new MainView();
                Assert.Equal("", loaded.LoadFromDevice(new ConnectionManager(info), MapViews.Dlg()));
                // Equal saves of the sent view and the loaded view show that every table, row
                // order and cell value came back from the device.
                Assert.Equal(Saved(sent), Saved(loaded));
            }
        }

        [Fact]
        public void SendToDeviceRefusesAnEmptyMap()
        {
            var mv = Filled(1, 1, 1, 1);
            // No device listens on port 1. The expected text is therefore the empty-table message,
            // returned where a failed connection would otherwise be reported.
            Assert.Equal("Please fill map of Analog Output.", mv.SendToDevice(new ConnectionManager(new ConnectionInfo("1234", "127.0.0.1", 1)), MapViews.Dlg()));
        }

        [Fact]
        public void ExportExcelWritesOneSheetPerTable()
        {
            string file = MapViews.Temp(".xlsx");
            Assert.Equal("", Filled(2, 1, 1, 1, 1).ExportExcel(file, MapViews.Dlg()));
            using (var wb = new XLWorkbook(file))
            {
                Assert.Equal(new[] { "Binary Input", "Binary Output", "Analog Input", "Counter Input", "Analog Output" }, wb.Worksheets.Select(w => w.Name));
                // Worksheet numbering starts at 1, so this is Binary Input, which Filled gave two
                // points. The third used row lies beyond those points.
                Assert.Equal(3, wb.Worksheet(1).RowsUsed().Count());
            }
            File.Delete(file);
        }
    }
}
