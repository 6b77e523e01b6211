using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.Settings;
using NORRENO.Settings.SubForms;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using NORRENO.UI.Share.SettingSubForms;
using SMAH1.Forms.Wait;
using Xunit;
using Ext = NORRENO.Base.FtuFieldSettingCommunicationExtend;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-Settings through its MainView, as OfflineBaseForm drives it. Pages in list order:
    /// 0 System, 1 I/O, 2 PQM, 3-6 Analog Output groups 1-4, 7 Communication. A value box is the
    /// State whose Tag is its field; clicking it opens the page's dialog, answered here by a timer.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        readonly List<Form> hosts = new List<Form>();

        /// <summary>Closes the hosts, so no window of this class outlives its test.</summary>
        public void Dispose() => hosts.ForEach(f => f.Close());

        static WaitProgressForm Dlg() => new WaitProgressForm(null, d => { }, null, false);

        /// <summary>The pages join the view when it loads, so it is shown in OfflineBaseForm as by Program.</summary>
        MainView Hosted()
        {
            var mv = new MainView();
            hosts.Add(new OfflineBaseForm(mv));
            hosts.Last().Show();
            hosts.Last().Hide();        // loaded; hidden so tests that wait for no open window run alongside
            return mv;
        }

        static Form[] Pages(MainView mv) => mv.ChildGetView().Controls.OfType<Panel>().Single().Controls.OfType<Form>().ToArray();

        static State Cell(Form page, object field) => page.Controls.OfType<Panel>().Single().Controls.OfType<State>().Single(s => s.Tag != null && (int)s.Tag == (int)field);

        static string Shown(MainView mv, int page, object field) { var s = Cell(Pages(mv)[page], field); return s.Items[s.StateIndex].Text; }

        static void Edit<T>(MainView mv, int page, object field, Action<T> set) where T : Form
        {
            var timer = new Timer { Interval = 20 };
            timer.Tick += (o, e) =>
            {
                var dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dlg == null) return;
                timer.Stop();
                set(dlg);
                dlg.DialogResult = DialogResult.OK;
            };
            timer.Start();
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Cell(Pages(mv)[page], field), new object[] { EventArgs.Empty });
            timer.Dispose();
        }

        MainView Edited()
        {
            var mv = Hosted();
            Edit<PassForm>(mv, 0, FtuFieldSettingSystem.Field.Password, f => f.Controls.OfType<TextBox>().Single().Text = "4321");
            Edit<RangeForm>(mv, 1, FtuFieldSettingIO.Field.ACRatingCTRatio, f => f.Value = 500);
            Edit<RangeForm>(mv, 2, FtuFieldSettingPQM.Field.VoltageUnbalanceDetectionLevel, f => f.IsDisable = true);
            Edit<OptionForm>(mv, 4, FtuFieldSettingAnalogOutput.Field.PhaseFaultDirection, f => f.SelectedIndex = 1);
            Edit<IPForm>(mv, 7, Ext.Field.TcpIpIpAddressByte1, f => f.Value = new byte[] { 10, 1, 2, 3 });
            return mv;
        }

        static byte[] Saved(MainView mv)
        {
            string file = Path.GetTempFileName();
            Assert.Equal("", mv.SaveToFile(file, Dlg()));
            byte[] b = File.ReadAllBytes(file);
            File.Delete(file);
            return b;
        }

        [Fact]
        public void PagesShowTheirValuesAndEditThemThroughTheirDialogs()
        {
            var mv = Hosted();
            Assert.Equal(8, Pages(mv).Length);
            Assert.Equal("1000", Shown(mv, 1, FtuFieldSettingIO.Field.ACRatingCTRatio));
            Assert.Equal("192.168.2.9", Shown(mv, 7, Ext.Field.TcpIpIpAddressByte1));

            mv = Edited();
            Assert.Equal("500", Shown(mv, 1, FtuFieldSettingIO.Field.ACRatingCTRatio));
            Assert.Equal("Disable", Shown(mv, 2, FtuFieldSettingPQM.Field.VoltageUnbalanceDetectionLevel));
            Assert.Equal("Forward", Shown(mv, 4, FtuFieldSettingAnalogOutput.Field.PhaseFaultDirection));
            Assert.Equal("Off", Shown(mv, 3, FtuFieldSettingAnalogOutput.Field.PhaseFaultDirection));
            Assert.Equal("10.1.2.3", Shown(mv, 7, Ext.Field.TcpIpIpAddressByte1));
            string file = Path.GetTempFileName();
            Assert.Equal("", mv.SaveToFile(file, Dlg()));
            Assert.Equal(4321, LoadSaveSettingsVersion3.Load(file).System[FtuFieldSettingSystem.Field.Password]);
            File.Delete(file);
        }

        /// <summary>OfflineBaseForm sizes its window to the view's own size (here its height; the width is under the window's MinimumSize).</summary>
        [Fact]
        public void TheWindowIsSizedToTheView()
        {
            var view = new MainView();
            int own = view.ChildGetView().Height;
            hosts.Add(new OfflineBaseForm(view));
            hosts.Last().Show();
            Assert.Equal(own, view.ChildGetView().Height);

            // A view with no designed size (the map editors' TabControl) opens at the MinimumSize.
            hosts.Add(new OfflineBaseForm(new NORRENO.DnpMap.MainView()));
            hosts.Last().Show();
            Assert.Equal(hosts.Last().MinimumSize, hosts.Last().Size);
        }

        [Fact]
        public void SaveToFileThenLoadFromFileGivesTheSameValues()
        {
            byte[] sent = Saved(Edited());
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, sent);
            var loaded = Hosted();
            Assert.Equal("", loaded.LoadFromFile(file, Dlg()));
            File.Delete(file);
            Assert.Equal("NORRENO-SettingsV3", System.Text.Encoding.ASCII.GetString(sent, 0, 18));
            Assert.Equal(sent, Saved(loaded));
            Assert.Equal("10.1.2.3", Shown(loaded, 7, Ext.Field.TcpIpIpAddressByte1));
        }

        [Fact]
        public void AVersion2FileLoadsIntoTheExtendedCommunicationPage()
        {
            var v2 = new LoadSaveSettingsVersion2.Options();
            v2.IO[FtuFieldSettingIO.Field.ACRatingCTRatio] = 700;
            v2.Communication.IpAddress = new byte[] { 10, 9, 8, 7 };
            v2.Communication.Gateway = new byte[] { 10, 9, 8, 1 };
            v2.Communication[FtuFieldSettingCommunication.Field.TcpIpDnpPort] = 20001;
            string file = Path.GetTempFileName();
            Assert.True(LoadSaveSettingsVersion2.Save(file, v2));
            var mv = Hosted();
            Assert.Equal("", mv.LoadFromFile(file, Dlg()));
            File.Delete(file);
            Assert.Equal("700", Shown(mv, 1, FtuFieldSettingIO.Field.ACRatingCTRatio));
            Assert.Equal("10.9.8.7", Shown(mv, 7, Ext.Field.TcpIpIpAddressByte1));
            Assert.Equal("10.9.8.1", Shown(mv, 7, Ext.Field.TcpIpGatewayByte1));
            Assert.Equal("20001", Shown(mv, 7, Ext.Field.TcpIpDnpPort));
        }

        /// <summary>
        /// HMI 2.0/2.1 keep the communication settings in the old record (codes 28/29), later
        /// ones in the extended record (30/31): the address sent must land in the one the device
        /// version names, and Load From Device must give back everything sent.
        /// </summary>
        [Theory]
        [InlineData("2.1")]
        [InlineData("2.2")]
        public void SendToDeviceThenLoadFromDeviceGivesBackWhatWasSent(string hmi)
        {
            using (var dev = new DeviceFixture(4321, hmi))
            {
                var info = new ConnectionInfo("4321", "127.0.0.1", (ushort)dev.Port);
                var sent = Edited();
                Assert.Equal("", sent.SendToDevice(new ConnectionManager(info), Dlg()));

                var cm = new ConnectionManager(info);
                Assert.True(cm.Start());
                var old = new FtuFieldSettingCommunication();
                var ext = new Ext();
                Assert.True(cm.ReadFromDevice(old) && cm.ReadFromDevice(ext));
                cm.Stop();
                Assert.Equal(new byte[] { 10, 1, 2, 3 }, hmi == "2.1" ? old.IpAddress : ext.IpAddress);
                Assert.NotEqual(new byte[] { 10, 1, 2, 3 }, hmi == "2.1" ? ext.IpAddress : old.IpAddress);

                var loaded = Hosted();
                Assert.Equal("", loaded.LoadFromDevice(new ConnectionManager(info), Dlg()));
                Assert.Equal(Saved(sent), Saved(loaded));
            }
        }

        /// <summary>A page whose first read and first write fail, and whose retries succeed.</summary>
        class FlakyPage : ISubForm
        {
            int reads, writes;
            public Form View => null;
            public string Text => "Flaky";
            public bool ReadFromDevice(ConnectionManager con, FtuFieldInfo deviceVersion) => ++reads > 1;
            public bool WriteToDevice(ConnectionManager con, FtuFieldInfo deviceVersion) => ++writes > 1;
            public void SaveToOption(LoadSaveSettingsVersion2.Options option) { }
            public void LoadFromOption(LoadSaveSettingsVersion2.Options option) { }
            public void SaveToOption(LoadSaveSettingsVersion3.Options option) { }
            public void LoadFromOption(LoadSaveSettingsVersion3.Options option) { }
        }

        /// <summary>
        /// A transfer reports failure exactly when a step finally fails: a page whose retry
        /// succeeds was transferred, and a device version read that fails skips every page.
        /// </summary>
        [Fact]
        public void DeviceTransferReportsAFailureOnlyWhenAStepFinallyFails()
        {
            using (var dev = new DeviceFixture(4321, "2.2"))
            {
                var cm = new ConnectionManager(new ConnectionInfo("4321", "127.0.0.1", (ushort)dev.Port));
                var lsd = new LoadSaveDevice(new List<ISubForm> { new FlakyPage(), new FlakyPage() }.AsReadOnly()) { ErrorMessage = "", Connection = cm };
                lsd.Load();
                Assert.Equal("", lsd.ErrorMessage);
                lsd.Save();
                Assert.Equal("", lsd.ErrorMessage);

                Assert.True(cm.Start());
                cm.EnableSendKeepAlive = false;
                dev.Stop();                                             // the connection stays open on this side; every read fails
                Assert.NotEqual("", Hosted().LoadFromDevice(cm, Dlg()));
            }
        }

        /// <summary>
        /// CopyFrom replays the addresses through their setters, which throw on a second pending
        /// change while CanChangeMultiParameter is off; both directions start from such a record
        /// (a fresh old record for an HMI 2.1 write, a record read from the device for a read).
        /// </summary>
        [Fact]
        public void CopyFromBetweenTheTwoCommunicationRecordsKeepsAddressesAndTheSourceState()
        {
            var page = new Ext { CanChangeMultiParameter = true };
            page.IpAddress = new byte[] { 10, 1, 2, 3 };
            page.SubnetMask = new byte[] { 255, 0, 0, 0 };

            var old = new FtuFieldSettingCommunication();
            old.CopyFrom(page);
            Assert.Equal(new byte[] { 10, 1, 2, 3 }, old.IpAddress);
            Assert.Equal(new byte[] { 255, 0, 0, 0 }, old.SubnetMask);
            Assert.True(old.CanChangeMultiParameter);

            var fromDevice = new FtuFieldSettingCommunication();
            page.CopyFrom(fromDevice);
            Assert.Equal(fromDevice.IpAddress, page.IpAddress);
            Assert.False(page.CanChangeMultiParameter);
            Assert.False(page.NeedWriteToDevice);
            var fresh = new Ext();
            fresh.CopyFrom(old);
            Assert.Equal(new byte[] { 255, 0, 0, 0 }, fresh.SubnetMask);

            var copy = new Ext();
            copy.CopyFrom(new Ext { CanChangeMultiParameter = true });
            Assert.True(copy.CanChangeMultiParameter);
        }
    }
}
