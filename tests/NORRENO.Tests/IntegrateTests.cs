/*
 * Drives the integrating program end to end on the test thread. Each test resets the static
 * application context by reflection, then builds and shows MainForm and finds its controls by
 * name. Click presses a button while a WinForms timer fills in the file dialogs and closes the
 * message boxes that the work raises, recording their captions. Pump processes messages until a
 * condition holds or 30 seconds pass. DeviceFixture processes answer over TCP for the connection,
 * password and device-load tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NORRENO.Base;
using NORRENO.Base.File;
using NORRENO.Integrate;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// NORRENO-Integrate's MainForm as Program builds it, hosting the modules Child.Load finds in bin/.
    /// </summary>
    public class IntegrateTests
    {
        /// <summary>
        /// A fresh MyApplicationContext, as one run of the program has, so Child.Load runs again
        /// and the module views belong to this test's thread; then MainForm, shown.
        /// </summary>
        static MainForm Main()
        {
            // The field is found by its name and its static, non-public binding. If either
            // changes, GetField returns null and SetValue throws, so the test fails here.
            typeof(MainForm).Assembly.GetType("NORRENO.Integrate.MyApplicationContext")
                .GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var f = new MainForm();
            f.Show();
            // DoEvents processes the messages that Show posted before the test reads control
            // state.
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Controls.Find with true searches every descendant, and First throws if none of the
        /// matches belongs to f itself.
        /// </summary>
        static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).First(c => c.FindForm() == f);   // not a module's own

        static void Pump(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(30);
            // Calling DoEvents in the loop lets the awaited work raise its events on this thread.
            // Checking done once more afterwards turns a 30-second timeout into a test failure
            // instead of a hang.
            while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(done());
        }

        static void Tcp(MainForm f, int port, string pass)
        {
            C<RadioButton>(f, "rbtnTCP").Checked = true;
            C<TextBox>(f, "txtIp").Text = "127.0.0.1";
            C<NumericUpDown>(f, "numPort").Value = port;
            C<TextBox>(f, "txtPass").Text = pass;
        }

        static Child Select(MainForm f, string title)
        {
            var lbx = C<ListBox>(f, "lbx");
            // The space after the title stops a name from matching a longer title that merely
            // starts with it. Single throws unless exactly one module matches.
            lbx.SelectedItem = lbx.Items.Cast<Child>().Single(c => c.Title.StartsWith(title + " "));
            return (Child)lbx.SelectedItem;
        }

        /// <summary>
        /// Clicks a button and waits for the work it starts: a file dialog it opens is given file,
        /// and the captions of the message boxes it shows are returned.
        /// </summary>
        static List<string> Click(MainForm f, string button, string file = null)
        {
            var boxes = new List<string>();
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // ToArray takes a snapshot of OpenForms first, because closing a message box
                // changes that collection during the loop. Forms that need Invoke belong to
                // another thread and are skipped.
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => !d.InvokeRequired && d.Visible).ToArray())
                    if (d.GetType().Name == "DialogForm")
                    {
                        // The first editable combo box of the dialog takes the file name, and its
                        // Save or Open button confirms it.
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        d.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }
                    else if (d.GetType().Name == "MessageBoxForm")
                    {
                        boxes.Add(d.Text);
                        d.Close();
                    }
            };
            t.Start();
            C<Button>(f, button).PerformClick();
            // If the button's work never disables the form, this returns at once, so only work
            // that disables the main form is waited for.
            Pump(() => f.Enabled);                    // a message box at the end is shown and closed before this sees it
            t.Dispose();
            return boxes;
        }

        static string Temp(string ext) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);

        [Fact]
        public void ProgramShowsTheSplashThenTheModulesAndEndsWhenTheWindowCloses()
        {
            typeof(MainForm).Assembly.GetType("NORRENO.Integrate.MyApplicationContext")
                .GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            bool splash = false;
            Child[] listed = null;
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // The splash form may already be gone when the main form appears, so its presence
                // is or-ed in on every tick.
                splash |= Application.OpenForms.OfType<SplashForm>().Any();
                var main = Application.OpenForms.OfType<MainForm>().FirstOrDefault(m => m.Visible);
                if (main == null) return;
                t.Stop();
                listed = C<ListBox>(main, "lbx").Items.Cast<Child>().ToArray();
                main.Close();
            };
            t.Start();
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);    // returns once the context quits
            t.Dispose();

            Assert.True(splash);
            Assert.Equal(new[] { "Basic", "Settings", "DnpMap", "IecMap", "Modbus" }, listed.Select(c => c.Title.Split(' ')[0]));
            Assert.All(listed, c => Assert.NotNull(c.Icon));
        }

        [Fact]
        public void SelectingAModuleShowsItsViewAndTheButtonsItAsksFor()
        {
            var f = Main();
            string[] buttons = { "btnLoadFile", "btnSaveFile", "btnLoadDevice", "btnSendDevice", "btnExportExcel" };
            Child dnp = Select(f, "DnpMap");
            Assert.True(dnp.Form.ChildGetView().Visible);
            // DnpMap asks for all five file and device buttons. Basic, selected next, asks for
            // none of them, and its view replaces the DnpMap view.
            Assert.All(buttons, b => Assert.True(C<Button>(f, b).Visible));
            Child basic = Select(f, "Basic");
            Assert.True(basic.Form.ChildGetView().Visible);
            Assert.False(dnp.Form.ChildGetView().Visible);
            Assert.All(buttons, b => Assert.False(C<Button>(f, b).Visible));
            f.Close();
        }

        [Fact]
        public void ConnectIsEnabledOnlyForAValidIpAndAFourDigitPassword()
        {
            var f = Main();
            var connect = C<Button>(f, "btnConnect");
            Tcp(f, 5000, "1234");
            Assert.True(connect.Enabled);
            // Port 5000 only fills the field, and nothing connects. "123" has three digits and
            // "12a4" has a letter, and both disable Connect. "0123" stays valid with its leading
            // zero, and the three-part address "127.0.0" disables Connect again.
            C<TextBox>(f, "txtPass").Text = "123";
            Assert.False(connect.Enabled);
            C<TextBox>(f, "txtPass").Text = "12a4";
            Assert.False(connect.Enabled);
            Tcp(f, 5000, "0123");
            C<TextBox>(f, "txtIp").Text = "127.0.0";
            Assert.False(connect.Enabled);
            f.Close();
        }

        [Fact]
        public void ConnectsOverTcpAndDisconnects()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var f = Main();
                Tcp(f, dev.Port, "1234");
                Click(f, "btnConnect");
                Assert.True(C<Button>(f, "btnDisconnect").Visible);
                // While connected, the group box holding the connection fields is disabled. After
                // Disconnect, both the group box and the Connect button come back.
                Assert.False(C<GroupBox>(f, "gbxConnection").Enabled);
                Click(f, "btnDisconnect");
                Assert.True(C<Button>(f, "btnConnect").Visible);
                Assert.True(C<GroupBox>(f, "gbxConnection").Enabled);
                f.Close();
            }
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var f = Main();
                Tcp(f, dev.Port, "4321");
                // The fixture was started with password 1234, so 4321 is refused and the form
                // stays disconnected.
                Click(f, "btnConnect");
                Assert.True(C<Button>(f, "btnConnect").Visible);
                Assert.False(C<Button>(f, "btnDisconnect").Visible);
                f.Close();
            }
        }

        [Fact]
        public void ClosingWhileConnectedDisconnectsThenCloses()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var f = Main();
                bool closed = false;
                f.FormClosed += (s, e) => closed = true;
                Tcp(f, dev.Port, "1234");
                Click(f, "btnConnect");
                f.Close();
                Assert.False(closed);               // the first close only disconnects
                // Pump keeps processing messages until the disconnect finishes and the form then
                // closes and raises FormClosed.
                Pump(() => closed);
                Assert.True(f.IsDisposed);
            }
        }

        [Fact]
        public void APasswordAModuleSendsIsEchoedIntoTheBox()
        {
            string file = Temp(".set");
            var options = new LoadSaveSettingsVersion3.Options();
            // The settings file sets the password to 42, so sending it changes the password the
            // device accepts.
            options.System[FtuFieldSettingSystem.Field.Password] = 42;
            Assert.True(LoadSaveSettingsVersion3.Save(file, options));
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var f = Main();
                Select(f, "Settings");
                Assert.Empty(Click(f, "btnLoadFile", file));
                Tcp(f, dev.Port, "1234");
                Click(f, "btnConnect");
                Assert.Empty(Click(f, "btnSendDevice"));
                // The new password comes back as four digits with leading zeros, the form the
                // Connect check accepts.
                Assert.Equal("0042", C<TextBox>(f, "txtPass").Text);
                Click(f, "btnDisconnect");
                Click(f, "btnConnect");             // the device now takes the echoed password
                Assert.True(C<Button>(f, "btnDisconnect").Visible);
                f.Close();
                Pump(() => f.IsDisposed);
            }
            File.Delete(file);
        }

        [Fact]
        public void AnOfflineModuleSavesLoadsAndExportsItsFiles()
        {
            var f = Main();
            Select(f, "DnpMap");
            string map = Temp(".dnp"), xlsx = Temp(".xlsx");
            // No map was built, so the saved .dnp holds whatever the DnpMap module has at start.
            // Saving it and loading it back must raise no message box.
            Assert.Empty(Click(f, "btnSaveFile", map));
            Assert.Empty(Click(f, "btnLoadFile", map));
            Assert.Empty(Click(f, "btnExportExcel", xlsx));
            Assert.True(new FileInfo(xlsx).Length > 0);
            // Loading the workbook as a map raises exactly one message box, captioned ERROR.
            Assert.Equal(new[] { "ERROR" }, Click(f, "btnLoadFile", xlsx));   // not a map file
            File.Delete(map);
            File.Delete(xlsx);
            f.Close();
        }

        [Fact]
        public void LoadFromDeviceWithoutAConnectionUsesTheFields()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var f = Main();
                Select(f, "Settings");
                Tcp(f, dev.Port, "1234");
                // Connect is never pressed, so Load Device takes the address, port and password
                // from the fields. The right password gives no message box, and the wrong one
                // gives a single ERROR box.
                Assert.Empty(Click(f, "btnLoadDevice"));
                Tcp(f, dev.Port, "4321");
                Assert.Equal(new[] { "ERROR" }, Click(f, "btnLoadDevice"));
                f.Close();
            }
        }
    }
}
