/*
 * Drives the Modbus map editor through its named controls as a user would, then checks the result
 * in several ways: through the file loader, a simulated device, and the feeder's SaveTo into a
 * ReadingCell. Configured builds one fixed setup, and AssertConfigured checks that same setup
 * wherever it ends up, so the file and device tests share one expectation. Every lookup goes by
 * designer name, so renaming a control breaks these helpers. Dialogs opened by buttons are
 * answered by a timer that polls Application.OpenForms. Membership in the "Forms" collection keeps
 * xUnit from running these tests in parallel with others in that collection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.Fields.ModbusReading;
using NORRENO.Base.File;
using NORRENO.Modbus;
using NORRENO.Modbus.Wizard;
using NORRENO.UI.Share;
using SMAH1.Forms.Wait;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-Modbus through its MainView, as OfflineBaseForm drives it: port settings on
    /// MainSubForm, one FeederForm ("frmConfig") with a CommandForm per quantity ("command0" V1 ..
    /// "command23" THDI3).
    /// </summary>
    [Collection("Forms")]
    public class ModbusTests
    {
        /// <summary>A MainView in its OfflineBaseForm, shown, so its Load has made the FeederForm.</summary>
        static MainView Hosted()
        {
            // Constructing the view alone is not enough; showing the host runs its Load, which
            // creates the FeederForm that Feeder and Command search for.
            var mv = new MainView();
            new OfflineBaseForm(mv).Show();
            return mv;
        }

        /// <summary>
        /// Each call gives a new dialog, so a Value read after a send reflects only that send.
        /// </summary>
        static WaitProgressForm Dlg() => new WaitProgressForm(null, d => { }, null, false);

        /// <summary>
        /// Searches all descendants and takes the first match; a missing name throws
        /// IndexOutOfRangeException and a wrong type throws InvalidCastException.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

        static FeederForm Feeder(MainView mv) => Find<FeederForm>(mv.ChildGetView(), "frmConfig");

        /// <summary>
        /// The index maps straight to the name, so 6 finds "command6", which these tests treat as
        /// P1.
        /// </summary>
        static CommandForm Command(MainView mv, int i) => Find<CommandForm>(Feeder(mv), "command" + i);

        static void Pick(Control root, string name, string item)
        {
            var cbx = Find<ComboBox>(root, name);
            // IndexOf gives -1 for text that isn't listed, and SelectedIndex -1 clears the
            // selection without throwing, so a misspelled item only shows up as a later assertion
            // failure.
            cbx.SelectedIndex = cbx.Items.IndexOf(item);
        }

        /// <summary>Types the request bytes into a quantity's editor and fills its response fields.</summary>
        static void Edit(CommandForm cf, string hex, int responseLength, int start, string length, int signed, string decimals)
        {
            Find<CheckBox>(cf, "chbxActive").Checked = true;
            // Byte k of the space-separated hex goes into box "ht(k+1)", so an 8-byte request
            // fills ht1..ht8 and leaves the later boxes untouched.
            string[] bytes = hex.Split(' ');
            for (int i = 0; i < bytes.Length; i++)
                Find<HexTextBox>(cf, "ht" + (i + 1)).Text = bytes[i];
            Find<NumericUpDown>(cf, "numResponseLength").Value = responseLength;
            Find<NumericUpDown>(cf, "numValueStart").Value = start;
            Pick(cf, "cbxValueLength", length);
            // Unlike the other combo boxes, signedness is set by index: 1 is read back as
            // PositiveNegative and 0 as OnlyPositive.
            Find<ComboBox>(cf, "cbxValueSigned").SelectedIndex = signed;
            Pick(cf, "cbxValueDecimalPlace", decimals);
        }

        /// <summary>9600 Even 2 stop bits; feeder active big-endian; V1 and P1 read.</summary>
        static MainView Configured()
        {
            var mv = Hosted();
            Control view = mv.ChildGetView();
            Pick(view, "cbxBaudrate", "9600");
            Pick(view, "cbxParity", "Even");
            Pick(view, "cbxStopBit", "2");
            ((CheckBox)Feeder(mv).Controls["chbxActive"]).Checked = true;
            Find<ComboBox>(Feeder(mv), "cbxByteOrder").SelectedIndex = 1;
            // V1 is given a 9-byte response whose value starts at byte 3, is 2 bytes long, signed,
            // with 2 decimal places.
            Edit(Command(mv, 0), "01 04 00 00 00 02 71 CB", 9, 3, "2", 1, "2");
            // command6 (P1) differs from V1 in register byte 0x1A and its CRC, and it is unsigned
            // with no decimals.
            Edit(Command(mv, 6), "01 04 00 1A 00 02 50 0C", 9, 3, "2", 0, "0");
            return mv;
        }

        static void AssertConfigured(ConnectionConfiguration cc, ReadingCell rc)
        {
            Assert.Equal(BaudRate._9600, cc.BaudRate);
            Assert.Equal(Parity.Even, cc.Parity);
            Assert.Equal(StopBits.Two, cc.StopBits);
            // Configured never sets data bits, so this checks that the default of 8 is kept.
            Assert.Equal(8, cc.DataBits);
            Assert.Equal(ActState.Enable, rc.Status.Act);
            Assert.Equal(ByteOrder.BigEndian, rc.Status.Endian);
            Assert.Equal(VnV.Modbus_Modbus, rc.Status.VnV);
            // Ten bytes are compared, not eight, to show that the boxes after the typed request
            // stay zero.
            Assert.Equal(new byte[] { 1, 4, 0, 0, 0, 2, 0x71, 0xCB, 0, 0 }, rc.V1.Command.Take(10));
            Assert.Equal(8, rc.V1.CommandLength);
            Assert.Equal(new byte[] { 9, 3, 2, 2 }, new[] { rc.V1.ResponseLength, rc.V1.ResponseAnswerStart, rc.V1.ResponseAnswerLength, rc.V1.ResponseAnswerDecimalPlace });
            Assert.Equal(Signed.PositiveNegative, rc.V1.ResponseAnswerSigned);
            Assert.Equal(Signed.OnlyPositive, rc.P1.ResponseAnswerSigned);
            Assert.Equal(0x1A, rc.P1.Command[3]);
            Assert.Equal(ActState.Enable, rc.P1.Act);
            // V2 is never edited, so it must stay disabled.
            Assert.Equal(ActState.Disable, rc.V2.Act);
        }

        [Fact]
        public void PortSettingsAndCommandsSurviveSaveToFileThenLoadFromFile()
        {
            string file = Path.GetTempFileName();
            Assert.Equal("", Configured().SaveToFile(file, Dlg()));
            var cc = new ConnectionConfiguration();
            var rc = new ReadingCell();
            // Reads the file with LoadSaveModbus directly, so the format is checked without going
            // through the view.
            Assert.True(LoadSaveModbus.Load(file, cc, rc));
            AssertConfigured(cc, rc);

            var loaded = Hosted();
            Assert.Equal("", loaded.LoadFromFile(file, Dlg()));
            string again = Path.GetTempFileName();
            loaded.SaveToFile(again, Dlg());
            // Byte equality after load-then-save shows that loading into a fresh view loses
            // nothing the file holds.
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(again));
            File.Delete(file);
            File.Delete(again);
        }

        [Fact]
        public void SendToDeviceLeavesTheDeviceHoldingTheSettingsAndCells()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var con = new ConnectionManager(new ConnectionInfo("1234", "127.0.0.1", (ushort)dev.Port));
                WaitProgressForm dlg = Dlg();
                Assert.Equal("", Configured().SendToDevice(con, dlg));
                // The finish step is number 13, so this shows the send ran to its end.
                Assert.Equal(13, dlg.Value);           // the finish step
                Assert.False(con.IsConnected);         // opened by the send, closed after it

                var connection = new FtuModbusConnection();
                var config = new FtuModbusConfig();
                // The send closed the connection, so the manager is started again to read back
                // what the device now holds.
                Assert.True(con.Start());
                Assert.True(con.ReadFromDevice(connection));
                Assert.True(con.ReadFromDevice(config));
                con.Stop();
                // The device's copy must meet the same expectation as the saved file.
                AssertConfigured(connection.Connection, config.Cell);
            }
        }

        /// <summary>Runs the Wizard from the feeder's button: picks the device, ticks the quantities, OK.</summary>
        static void RunWizard(FeederForm feeder, int device, params int[] quantities)
        {
            var timer = new Timer { Interval = 50 };
            // PerformClick below only returns once the wizard closes. This timer ticks on the UI
            // thread inside that wait, finds the wizard, fills it and presses OK; it stops on the
            // first find so it acts only once.
            timer.Tick += (s, e) =>
            {
                WizardForm w = Application.OpenForms.OfType<WizardForm>().FirstOrDefault();
                if (w == null) return;
                timer.Stop();
                Find<ComboBox>(w, "cbxFrom").SelectedIndex = device;
                // Each device has its own list form, named from the index: device 0 uses "frm1".
                CheckedListBox list = Find<CheckedListBox>(Find<Form>(w, "frm" + (device + 1)), "chblst");
                foreach (int q in quantities)
                    list.SetItemChecked(q, true);
                Find<Button>(w, "btnOk").PerformClick();
            };
            timer.Start();
            Find<Button>(feeder, "btnWizard").PerformClick();
            // Reached only after the wizard has closed.
            timer.Dispose();
        }

        [Fact]
        public void TheWizardFillsTheCommandsOfTheTickedQuantities()
        {
            var mv = Hosted();
            FeederForm feeder = Feeder(mv);
            ((CheckBox)feeder.Controls["chbxActive"]).Checked = true;
            Find<ComboBox>(feeder, "cbxByteOrder").SelectedIndex = 1;
            RunWizard(feeder, 0, 0, 6);                 // W106: V1, P1
            // The second run adds V2 without clearing V1 and P1 from the first run.
            RunWizard(feeder, 1, 1);                    // TDL104: V2

            var rc = new ReadingCell();
            // Reads the feeder straight into a cell, with no file in between.
            feeder.SaveTo(rc);
            Assert.Equal(ByteOrder.LittleEndian, rc.Status.Endian);
            Assert.Equal(new byte[] { 1, 4, 0, 0, 0, 2, 0x71, 0xCB }, rc.V1.Command.Take(8));      // CRC-16/Modbus low byte first
            Assert.Equal(new byte[] { 1, 4, 0, 0x1A, 0, 2, 0x50, 0x0C }, rc.P1.Command.Take(8));
            Assert.Equal(new byte[] { 1, 4, 0, 1, 0, 4, 0xA0, 0x09 }, rc.V2.Command.Take(8));      // TDL104 sends the length as register count
            Assert.Equal(new byte[] { 8, 9, 3, 2, 1 }, new[] { rc.V1.CommandLength, rc.V1.ResponseLength, rc.V1.ResponseAnswerStart, rc.V1.ResponseAnswerLength, rc.V1.ResponseAnswerDecimalPlace });
            Assert.Equal(Signed.PositiveNegative, rc.P1.ResponseAnswerSigned);
            Assert.Equal(Signed.OnlyPositive, rc.V1.ResponseAnswerSigned);
            Assert.Equal(0, rc.V2.ResponseAnswerDecimalPlace);
            Assert.Equal(0, rc.I1.CommandLength);                                                  // not ticked: untouched
            Assert.Equal(ActState.Disable, rc.V1.Act);                                              // the wizard fills, the user activates
        }

        [Fact]
        public void VnVTellsWhetherVoltagesAndOtherQuantitiesAreReadOverModbus()
        {
            var mv = Hosted();
            var rc = new ReadingCell();
            CheckBox v1 = Find<CheckBox>(Command(mv, 0), "chbxActive");
            CheckBox i1 = Find<CheckBox>(Command(mv, 3), "chbxActive");
            Feeder(mv).SaveTo(rc);
            // The pair's first part follows the voltages (V1 is command0) and the second the other
            // quantities (I1 is command3): none active gives Line_Line, V1 alone Modbus_Line, both
            // Modbus_Modbus, and I1 alone Line_Modbus.
            Assert.Equal(VnV.Line_Line, rc.Status.VnV);
            v1.Checked = true;
            Feeder(mv).SaveTo(rc);
            Assert.Equal(VnV.Modbus_Line, rc.Status.VnV);
            i1.Checked = true;
            Feeder(mv).SaveTo(rc);
            Assert.Equal(VnV.Modbus_Modbus, rc.Status.VnV);
            v1.Checked = false;
            Feeder(mv).SaveTo(rc);
            Assert.Equal(VnV.Line_Modbus, rc.Status.VnV);
        }

        [Fact]
        public void RequestBytesHaveNoGapsAndEndAtTheFirstBlankBox()
        {
            CommandForm cf = Command(Hosted(), 0);
            // "1G" becomes 0x01.
            Find<HexTextBox>(cf, "ht3").Text = "1G";     // the non-hex digit is dropped
            Find<HexTextBox>(cf, "ht5").Text = "FF";
            var rp = new ReadingParameter();
            cf.SaveTo(rp);
            // ht1, ht2 and ht4 were left blank and read as 0, while ht6 stays 0 after the request;
            // CommandLength 5 ends at ht5, the highest box filled here.
            Assert.Equal(new byte[] { 0, 0, 1, 0, 0xFF, 0 }, rp.Command.Take(6));
            Assert.Equal(5, rp.CommandLength);
        }

        [Fact]
        public void ADamagedFileIsRefusedAndTheSettingsKept()
        {
            string file = Path.GetTempFileName();
            var mv = Configured();
            mv.SaveToFile(file, Dlg());
            // The extra byte makes the file unreadable.
            File.AppendAllText(file, "x");
            var before = File.ReadAllBytes(file);
            Assert.Equal("Load failed.", mv.LoadFromFile(file, Dlg()));
            mv.SaveToFile(file, Dlg());
            // Saving again must give the original file without the appended byte, which shows the
            // refused load changed no setting.
            Assert.Equal(before.Take(before.Length - 1), File.ReadAllBytes(file));
            File.Delete(file);
        }
    }
}
