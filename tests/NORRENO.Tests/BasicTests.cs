/*
 * Drives the Basic UI end to end. Each test hosts MainView in OnlineBaseForm, connects it to a
 * DeviceFixture the way the UI's own connect path does, then reads and clicks controls by name.
 * Helpers walk the control tree and pump the message loop while polling for a condition. They also
 * answer modal message boxes and file dialogs from a timer, so that a click that opens one can
 * return. The tests cover device info and the clock, online states, event pages and their export,
 * firmware upload, settings reset, and loss of the device partway through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using NORRENO.Base;
using NORRENO.Basic;
using NORRENO.UI.Controls;
using NORRENO.UI.Share;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-Basic through its MainView inside OnlineBaseForm, connected to the device stand-in
    /// as the Connect button does. Tabs: Device, Online, Events, Setting Reset.
    /// </summary>
    public class BasicTests
    {
        /// <summary>
        /// Owns one connected view per test and tears it down in the reverse order of setup. Con is
        /// writable because a test that ends the session replaces it, and Dispose then stops the
        /// replacement.
        /// </summary>
        sealed class Session : IDisposable
        {
            public readonly DeviceFixture Dev;
            public readonly MainView View = new MainView();
            public readonly OnlineBaseForm Host;
            public ConnectionManager Con;

            public Session(string hmi = "2.2")
            {
                // The fixture accepts password 1234 and reports hmi as its HMI version. The view
                // then gets the connection, the started notice and the active notice in that
                // order, which Dispose undoes step by step.
                Dev = new DeviceFixture(1234, hmi);
                Host = new OnlineBaseForm(View);
                Host.Show();
                Con = new ConnectionManager(new ConnectionInfo("1234", "127.0.0.1", (ushort)Dev.Port));
                Assert.True(Con.Start());
                View.ChildUpdateConnection(Con);
                View.ChildSartedConnection();
                View.ChildActive();
            }

            public Control Root => View.ChildGetView();

            /// <summary>
            /// Selecting the index first makes that page the visible one; the page's first control
            /// is the embedded page whose controls the tests search.
            /// </summary>
            public Control Tab(int i)
            {
                ((TabControl)Root).SelectedIndex = i;
                return ((TabControl)Root).TabPages[i].Controls[0];
            }

            public void Dispose()
            {
                View.ChildUpdateConnection(null);
                View.ChildInactive();
                Con.Stop();
                Host.Dispose();
                Dev.Dispose();
            }
        }

        /// <summary>
        /// Flattens the tree depth-first, each control before its children, and leaves out c
        /// itself.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Searches all descendants and takes the first match, so a missing name throws rather than
        /// returning null.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

        /// <summary>
        /// Polls done every 20 ms for up to ms, pumping window messages in between so that Invoke,
        /// BeginInvoke and timer work keeps running on this thread. The final assert checks done
        /// once more, so a condition met on the last pass still passes.
        /// </summary>
        static void WaitFor(Func<bool> done, int ms = 15000)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>Clicks, and answers the modal form of that type the click opens.</summary>
        static void Answer(string formType, Action<Form> answer, Action click)
        {
            // A WinForms timer ticks on this UI thread and keeps ticking inside the nested message
            // loop of a modal dialog. The tick can therefore find and answer the dialog while
            // click is still blocked in it.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == formType);
                // Keeps ticking until a form with that type name appears; stopping before answer
                // keeps the same form from being answered twice.
                if (f == null) return;
                timer.Stop();
                answer(f);
            };
            timer.Start();
            click();
            // If the click opened no such form, the timer is disposed without answer ever being
            // called.
            timer.Dispose();
        }

        /// <summary>
        /// Strips the &amp; mnemonic markers, so a button shown as &amp;OK matches OK.
        /// </summary>
        static void Press(Form f, string text) => All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>OK in the MessageBox that the click asks.</summary>
        static void Confirmed(Action click) => Answer("MessageBoxForm", f => Press(f, "OK"), click);

        /// <summary>Types file into the open/save dialog that the click opens and accepts it.</summary>
        static void FileChosen(string file, string button, Action click) => Answer("DialogForm", f =>
        {
            // The editable drop-down combo box is taken as the dialog's file name box.
            All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            Press(f, button);
        }, click);

        /// <summary>
        /// Raises Click through the protected OnClick, for controls such as PushButton that these
        /// tests click without PerformClick.
        /// </summary>
        static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        /// <summary>
        /// Single requires exactly one form of type T in the view.
        /// </summary>
        static ListView List<T>(Session s) where T : Form => Find<ListView>(All(s.Root).OfType<T>().Single(), "lvEvents");

        /// <summary>
        /// Only builds a random path; unlike GetTempFileName it creates nothing, so tests can wait
        /// on File.Exists.
        /// </summary>
        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

        static State StateOf(Session s, string item)
        {
            // Pairs a caption label with its state control by name suffix: a label named lblX
            // whose text is item leads to the State named sttX.
            Label lbl = All(s.Root).OfType<Label>().Single(l => l.Name.StartsWith("lbl") && l.Text == item);
            return Find<State>(s.Root, "stt" + lbl.Name.Substring(3));
        }

        [Fact]
        public void DeviceShowsSerialVersionsAndClockAndSetsTheClock()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(0);
                // btnSet becoming enabled is taken as the sign that the device tab has read its
                // values.
                WaitFor(() => Find<Button>(tab, "btnSet").Enabled);
                Assert.Equal("FTU-SIM-0001", Find<TextBox>(tab, "txtSerial").Text);
                Assert.Equal("12 - 11", Find<TextBox>(tab, "txtVerProg").Text);
                Assert.Equal("2.2", Find<TextBox>(tab, "txtVerHmi").Text);
                Assert.Equal(DateTime.Now.ToString("yyyy MMM dd"), Find<TextBox>(tab, "txtDate").Text);

                var set = new DateTime(2023, 7, 8, 9, 10, 11);
                Find<DateTimePicker>(tab, "dtSetDate").Value = set;
                Find<DateTimePicker>(tab, "dtSetTime").Value = set;
                // The date field is checked right after PerformClick with no wait, so the click's
                // write and read-back must finish before it returns.
                Find<Button>(tab, "btnSet").PerformClick();
                Assert.Equal("2023 Jul 08", Find<TextBox>(tab, "txtDate").Text);
                TimeSpan back = TimeSpan.Parse(Find<TextBox>(tab, "txtTime").Text);
                // The read-back time may run up to five seconds past the set time, covering the
                // clock ticking between the write and the read.
                Assert.InRange(back, set.TimeOfDay, set.TimeOfDay.Add(TimeSpan.FromSeconds(5)));

                Find<Button>(tab, "btnNow").PerformClick();
                // Now refills the pickers from the host clock, and only the year is compared.
                Assert.Equal(DateTime.Now.Year, Find<DateTimePicker>(tab, "dtSetDate").Value.Year);
            }
        }

        [Fact]
        public void OnlineShowsTheDigitalInputsAndTheBatteryTestMarksItsItems()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(1);
                // The stand-in's first status byte 0x61: Switch Status 1 (Close), Operator Place 0.
                WaitFor(() => StateOf(s, "Switch Status").StateIndex == 1);
                Assert.Equal(0, StateOf(s, "Operator Place").StateIndex);
                // The battery items start at state 3 and must show 2 right after the click, with
                // no wait in between.
                Assert.Equal(3, StateOf(s, "Battery Status Item 1").StateIndex);

                Find<Button>(tab, "btnBatteryTest").PerformClick();
                Assert.Equal(2, StateOf(s, "Battery Status Item 1").StateIndex);
                Assert.Equal(2, StateOf(s, "Battery Status Item 2").StateIndex);
                Assert.Equal(0, StateOf(s, "Battery Status").StateIndex);
            }
        }

        [Fact]
        public void OnlineEmptiesWhenTheDeviceGoesAway()
        {
            using (var s = new Session())
            {
                s.Tab(1);
                WaitFor(() => StateOf(s, "Switch Status").StateIndex == 1);
                s.Dev.Stop();
                // Once the device stops, the states must fall back to index -1 within WaitFor's 15
                // s.
                WaitFor(() => StateOf(s, "Switch Status").StateIndex == -1);
            }
        }

        [Fact]
        public void EventsShowCountersSwitchingAndFaultCurrent()
        {
            using (var s = new Session())
            {
                // Each page's forms are windows inside their page, none a window of its own.
                Assert.All(All(s.Root).OfType<Form>(), f => Assert.True(!f.IsHandleCreated || f.Parent.IsHandleCreated, f.Text));
                Control tab = s.Tab(2);
                // Only the selected third page reports Visible.
                Assert.Equal(new[] { false, false, true, false }, ((TabControl)s.Root).TabPages.Cast<TabPage>().Select(p => p.Visible));
                ListView counters = List<EventCounterInputForm>(s);
                // An HMI 2.2 device lists 50 counters, against 33 for HMI 2.1 in the last test.
                WaitFor(() => counters.Items.Count == 50);
                // Each counter row holds the counter's name, its value and an empty third column.
                Assert.Equal(new[] { "Restart Count", "10", "" }, counters.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text));

                // pbtn2 and pbtn3 switch the events tab to its switching and fault current pages.
                Click(Find<PushButton>(tab, "pbtn2"));
                ListView switching = List<EventSwitchingForm>(s);
                WaitFor(() => switching.Items.Count == 2);
                Assert.Equal("Close", switching.Items[0].SubItems[2].Text);
                Assert.Equal("Remote", switching.Items[1].SubItems[3].Text);

                Click(Find<PushButton>(tab, "pbtn3"));
                ListView fault = List<EventFaultCurrentForm>(s);
                WaitFor(() => fault.Items.Count == 1);
                // The first three columns are skipped, and the rest are compared in order.
                Assert.Equal(new[] { "523", "498", "511", "12", "PhaseA", "Temporary", "Forward" },
                    fault.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(3).Select(x => x.Text));
            }
        }

        [Fact]
        public void DownloadAllEventsSavesTheLogAndClearEventEmptiesIt()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(2);
                // Writing the date gives the log an event, which the export shows in its first
                // data row.
                Assert.True(s.Con.WriteToDevice(new FtuFieldDate { DateTime = new DateTime(2024, 2, 3, 4, 5, 6) }));

                string file = Temp(".xlsx");
                FileChosen(file, "Save", () => Find<Button>(tab, "btnDownloadAllEvent").PerformClick());
                // The file can exist before the export ends, so the wait also requires the wait
                // dialog to be gone; it closes only after its background work returns.
                WaitFor(() => File.Exists(file) && !Application.OpenForms.Cast<Form>().Any(f => f.Name == "WaitProgressForm"));
                using (var wb = new XLWorkbook(file))
                {
                    Assert.Equal("Events", wb.Worksheet(1).Name);
                    Assert.Equal("Time Changed", wb.Worksheet(1).Cell(2, 5).GetString());
                    Assert.Equal("2024 Feb 03", wb.Worksheet(1).Cell(2, 2).GetString());
                }

                // btnClearEvent asks for confirmation before clearing.
                Confirmed(() => Find<Button>(tab, "btnClearEvent").PerformClick());
                File.Delete(file);
                var start = new FtuFieldDownloadEventsStart();
                // The event count is polled through the connection until the device reports none.
                WaitFor(() => s.Con.ReadFromDevice(start) && start.Count == 0);
                FileChosen(file, "Save", () => Find<Button>(tab, "btnDownloadAllEvent").PerformClick());
                WaitFor(() => File.Exists(file) && !Application.OpenForms.Cast<Form>().Any(f => f.Name == "WaitProgressForm"));
                using (var wb = new XLWorkbook(file))
                    Assert.True(wb.Worksheet(1).Cell(2, 1).IsEmpty());
                File.Delete(file);
            }
        }

        /// <summary>
        /// Builds an image of length bytes with fixed bytes at offsets 0, 1, 4 and 5, the version
        /// at offset 8 and a 32-bit length at offset 12. The default header 1300 matches a
        /// 1300-byte file, while a 1301-byte file with header 1300 is refused.
        /// </summary>
        static string Firmware(int length, byte version, int header = 1300)
        {
            var b = new byte[length];
            b[0] = 0xAA; b[1] = 0x55; b[4] = 0xCD; b[5] = 0xAB; b[8] = version;
            BitConverter.GetBytes(header).CopyTo(b, 12);
            string file = Temp(".bin");
            File.WriteAllBytes(file, b);
            return file;
        }

        [Fact]
        public void UploadFirmwareSendsTheFileAndEndsTheSession()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(0);
                WaitFor(() => Find<Button>(tab, "btnUploadFirmware").Enabled);
                // 0x13 differs from the 0x12 the device runs, as the refused-upload test shows, so
                // this upload goes ahead.
                string file = Firmware(1300, 0x13);
                FileChosen(file, "Open", () => Find<Button>(tab, "btnUploadFirmware").PerformClick());
                // A finished upload ends the connection, so the test reconnects before reading the
                // new program version.
                WaitFor(() => !s.Con.IsConnected);
                File.Delete(file);

                // Replacing s.Con makes Session.Dispose stop this new connection.
                s.Con = new ConnectionManager(new ConnectionInfo("1234", "127.0.0.1", (ushort)s.Dev.Port));
                Assert.True(s.Con.Start());
                Assert.Equal(0x13, s.Con.GetDeviceInfo(false).ProgramVersion);
            }
        }

        [Fact]
        public void UploadOfTheFirmwareTheDeviceRunsIsRefused()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(0);
                WaitFor(() => Find<Button>(tab, "btnUploadFirmware").Enabled);
                string file = Firmware(1300, 0x12), caption = null;
                // The message box opens while the file dialog's click is still running, so a
                // second Answer is nested inside the click that FileChosen performs.
                FileChosen(file, "Open", () => Answer("MessageBoxForm", f => { caption = f.Text; Press(f, "OK"); },
                    () => Find<Button>(tab, "btnUploadFirmware").PerformClick()));
                File.Delete(file);
                Assert.Equal("Upload Canceled", caption);
                Assert.True(s.Con.IsConnected);
                // A refused upload leaves the connection up and the program version unchanged.
                Assert.Equal(0x12, s.Con.GetDeviceInfo(false).ProgramVersion);
            }
        }

        [Fact]
        public void DownloadAndUploadThatLoseTheDeviceReportFailure()
        {
            using (var s = new Session())
            {
                bool? ok = null;
                var de = new DownloadEvents(s.Host, Temp(".xlsx")) { Connection = s.Con };
                de.Finish += (o, a) => ok = a.IsSuccess;
                // The device stops before Run, so the download fails from the start and Finish
                // must report IsSuccess false.
                s.Dev.Stop();
                de.Run();
                WaitFor(() => ok.HasValue);
                Assert.False(ok.Value);
            }
            using (var s = new Session())
            {
                // One page: the finish follows the start after the half-second pause.
                bool? ok = null;
                string file = Firmware(512, 0x13, 512);
                var uf = new UploadFirmware(s.Host, file) { Connection = s.Con };
                uf.Finish += (o, a) => ok = a.IsSuccess;
                uf.Run();
                // Value 1 on the wait dialog marks the first page as sent, and stopping the device
                // then makes the upload fail.
                WaitFor(() => Application.OpenForms.OfType<SMAH1.Forms.Wait.WaitProgressForm>().Any(w => w.Value == 1));
                s.Dev.Stop();
                WaitFor(() => ok.HasValue);
                File.Delete(file);
                Assert.False(ok.Value);
            }
        }

        [Fact]
        public void AFirmwareFileWhoseLengthIsNotItsHeadersIsRefused()
        {
            string file = Firmware(1301, 0x13);
            // The length check runs in the constructor, before any connection, so a plain Form
            // serves as owner; Throws matches exactly Exception.
            var e = Assert.Throws<Exception>(() => new UploadFirmware(new Form(), file));
            Assert.Equal("File format error", e.Message);
            File.Delete(file);
        }

        [Fact]
        public void SettingResetRestoresTheSystemSettings()
        {
            using (var s = new Session())
            {
                Control tab = s.Tab(3);
                // CanChangeMultiParameter lets both fields be set before one write. Password stays
                // at the session's 1234 because a written system password becomes the one in use.
                var system = new FtuFieldSettingSystem { CanChangeMultiParameter = true };
                system[FtuFieldSettingSystem.Field.Password] = 1234;
                system[FtuFieldSettingSystem.Field.DefaultGroup] = 2;
                Assert.True(s.Con.WriteToDevice(system));

                Confirmed(() => Find<Button>(tab, "btnRestoreSystem").PerformClick());
                // The reset counts as done once DefaultGroup, written as 2, reads back as 0.
                WaitFor(() => s.Con.ReadFromDevice(system) && system[FtuFieldSettingSystem.Field.DefaultGroup] == 0);
            }
        }

        [Fact]
        public void AnOldDeviceShowsItsShortCounterListAndPagesPastTheLogAreEmpty()
        {
            using (var s = new Session("2.1"))
            {
                Control tab = s.Tab(2);
                ListView counters = List<EventCounterInputForm>(s);
                // An HMI 2.1 device lists 33 counters.
                WaitFor(() => counters.Items.Count == 33);

                Click(Find<PushButton>(tab, "pbtn2"));
                ListView switching = List<EventSwitchingForm>(s);
                Form view = All(s.Root).OfType<EventSwitchingForm>().Single();
                WaitFor(() => switching.Items.Count == 2);
                Find<Button>(view, "btnNext").PerformClick();
                // Page 2 lies past the two events in the log, so it shows no rows, and Prev brings
                // the two back.
                WaitFor(() => Find<Label>(view, "lblPage").Text == "Page 2" && switching.Items.Count == 0);
                Find<Button>(view, "btnPrev").PerformClick();
                WaitFor(() => switching.Items.Count == 2);
            }
        }
    }
}
