/*
 * Tests the IO configuration editor's MainView by toggling its State cells through
 * Control.OnClick. The StateIndex values are compared across a file save and load, and across a
 * send to and load from a DeviceFixture process. The raw file bytes are also checked at each
 * toggled cell's offset. An HMI 2.1 device and a file with another header must both be refused,
 * leaving the toggled cells unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORRENO.IoConfig;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using Xunit;
using IO = NORRENO.Base.FtuFieldIOConfig;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-IoConfig through its MainView, as OfflineBaseForm drives it. A cell's Tag is
    /// option * 100 + field; StateIndex 1 is the second item (Invert, Not Block).
    /// </summary>
    [Collection("Forms")]
    public class IoConfigTests
    {
        static WaitProgressForm Dlg() => new WaitProgressForm(null, d => { }, null, false);

        /// <summary>
        /// The control named stateFirst is left out, and the rest are sorted by Tag. The array is
        /// therefore grouped by option and then by field, so two views compare element by element.
        /// </summary>
        static State[] Cells(MainView mv) => mv.ChildGetView().Controls[0].Controls.OfType<State>().Where(s => s.Name != "stateFirst").OrderBy(s => (int)s.Tag).ToArray();

        static State Cell(MainView mv, IO.Options o, IO.Field f) => Cells(mv).Single(s => (int)s.Tag == (int)o * 100 + (int)f);

        /// <summary>
        /// OnClick is protected, so reflection calls it to raise Click as a user's click would.
        /// </summary>
        static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static int[] States(MainView mv) => Cells(mv).Select(s => s.StateIndex).ToArray();

        static MainView Toggled()
        {
            var mv = new MainView();
            Click(Cell(mv, IO.Options.Invers, IO.Field.Door));
            Click(Cell(mv, IO.Options.BlockOpen, IO.Field.GasPressure));
            Click(Cell(mv, IO.Options.BlockClose, IO.Field.MechanicalLock));
            // A second click brings the cell back to index 0. Only Door and Gas Pressure stay
            // toggled, so the states sum to 2.
            Click(Cell(mv, IO.Options.BlockClose, IO.Field.MechanicalLock));   // back to Block
            return mv;
        }

        [Fact]
        public void ToggledCellsSurviveSaveToFileThenLoadFromFile()
        {
            var mv = Toggled();
            Assert.Equal(10, Cells(mv).Length);      // 6 inputs x Invert, 2 x Block Open, 2 x Block Close
            Assert.Equal(2, States(mv).Sum());
            string file = Path.GetTempFileName();
            Assert.Equal("", mv.SaveToFile(file, Dlg()));
            byte[] b = File.ReadAllBytes(file);
            // After the first 18 bytes, each option row takes 8 bytes indexed by field. Door under
            // Invert is at 18 + 0 * 8 + its field, and Gas Pressure under Block Open is at 18 + 1
            // * 8 + its field.
            Assert.Equal(1, b[18 + 0 * 8 + (int)IO.Field.Door]);
            Assert.Equal(1, b[18 + 1 * 8 + (int)IO.Field.GasPressure]);
            // A sum of 2 after the first 18 bytes means the twice-clicked Mechanical Lock cell was
            // saved as 0 and no other byte is set.
            Assert.Equal(2, b.Skip(18).Sum(x => x));

            var loaded = new MainView();
            Assert.Equal("", loaded.LoadFromFile(file, Dlg()));
            File.Delete(file);
            Assert.Equal(States(mv), States(loaded));
        }

        [Fact]
        public void SendToDeviceThenLoadFromDeviceGivesTheTableBack()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var info = new ConnectionInfo("1234", "127.0.0.1", (ushort)dev.Port);
                var sent = Toggled();
                Assert.Equal("", sent.SendToDevice(new ConnectionManager(info), Dlg()));
                var loaded = new MainView();
                Assert.Equal("", loaded.LoadFromDevice(new ConnectionManager(info), Dlg()));
                Assert.Equal(States(sent), States(loaded));
            }
        }

        [Fact]
        public void AnHmi21DeviceIsRefusedBothWays()
        {
            using (var dev = new DeviceFixture(0, "2.1"))
            {
                // Password 0 is entered as the four digits "0000". The final sum shows that
                // neither refused call changed the toggled cells.
                var info = new ConnectionInfo("0000", "127.0.0.1", (ushort)dev.Port);
                var mv = Toggled();
                Assert.Equal("This version is not supported.", mv.SendToDevice(new ConnectionManager(info), Dlg()));
                Assert.Equal("This version is not supported.", mv.LoadFromDevice(new ConnectionManager(info), Dlg()));
                Assert.Equal(2, States(mv).Sum());
            }
        }

        [Fact]
        public void AFileOfAnotherKindIsRefusedAndTheGridKept()
        {
            string file = Path.GetTempFileName();
            // A file starting with "NORRENO-Modbus" and padded with 80 NUL bytes must be refused
            // with "Format Error.".
            File.WriteAllBytes(file, System.Text.Encoding.ASCII.GetBytes("NORRENO-Modbus" + new string('\0', 80)));
            var mv = Toggled();
            Assert.Equal("Format Error.", mv.LoadFromFile(file, Dlg()));
            File.Delete(file);
            Assert.Equal(2, States(mv).Sum());
        }
    }
}
