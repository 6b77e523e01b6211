/*
 * Tests the connection layer in two ways. ConnectionManager runs against DeviceFixture for login,
 * field writes and reads, the Stopped and PasswordChanged events and keep-alive loss. The TCP and
 * serial transports run against a scripted loopback listener that acts on a running request count.
 * Single exchanges can go unanswered, end partway through a reply or reset the connection, and
 * each keep-alive read is bounded by a timeout. Serial cases reach the listener through a socat
 * pseudo-terminal and rerun themselves in a child runner when the pty shim is not preloaded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using NORRENO.Base;
using NORRENO.UI.Share;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// ConnectionManager against the device stand-in over TCP; the transports themselves against a
    /// scripted device on a loopback socket, reached over TCP or through a socat pty.
    /// </summary>
    public class ConnectionTests
    {
        static ConnectionManager Connect(DeviceFixture dev, string password)
        {
            return new ConnectionManager(new ConnectionInfo(password, "127.0.0.1", (ushort)dev.Port));
        }

        [Fact]
        public void StartTakesTheRightPasswordAndRefusesAWrongOne()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var wrong = Connect(dev, "4321");
                // A wrong password makes Start return false and leaves the manager disconnected.
                Assert.False(wrong.Start());
                Assert.False(wrong.IsConnected);

                var con = Connect(dev, "1234");
                Assert.True(con.Start());
                Assert.True(con.IsConnected);
                Assert.Equal(1234, con.Password);
                con.Stop();
            }
        }

        [Fact]
        public void AFieldWrittenIsReadBackAndStopRaisesStopped()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var con = Connect(dev, "1234");
                Assert.True(con.Start());
                var date = new FtuFieldDate { DateTime = new System.DateTime(2024, 2, 3, 4, 5, 6) };
                Assert.True(con.WriteToDevice(date));
                var back = new FtuFieldDate();
                Assert.True(con.ReadFromDevice(back));
                Assert.Equal(date.DateTime, back.DateTime);
                Assert.NotNull(con.GetDeviceInfo(false));

                int stopped = 0;
                con.Stopped += (s, e) => stopped++;
                con.Stop();
                // Stop raises Stopped exactly once, and reads after it return false instead of
                // throwing.
                Assert.Equal(1, stopped);
                Assert.False(con.IsConnected);
                Assert.False(con.ReadFromDevice(back));
            }
        }

        [Fact]
        public void KeepAliveStopsTheConnectionWhenTheDeviceGoesAway()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var con = Connect(dev, "1234");
                var stopped = new ManualResetEvent(false);
                con.Stopped += (s, e) => stopped.Set();
                Assert.True(con.Start());
                dev.Stop();
                // Keep-alive must notice the missing device and raise Stopped within 20 s.
                Assert.True(stopped.WaitOne(20000));
                Assert.False(con.IsConnected);
            }
        }

        [Fact]
        public void AWrittenSystemPasswordBecomesThePasswordInUse()
        {
            using (var dev = new DeviceFixture(1234, "2.2"))
            {
                var con = Connect(dev, "1234");
                Assert.True(con.Start());
                int changed = 0;
                con.PasswordChanged += (s, e) => changed++;
                var system = new FtuFieldSettingSystem();
                Assert.True(con.ReadFromDevice(system));
                // Reading the system record raises no PasswordChanged; only writing a new password
                // does, and Password then follows it.
                Assert.Equal(0, changed);
                system[FtuFieldSettingSystem.Field.Password] = 42;
                Assert.True(con.WriteToDevice(system));
                Assert.Equal(1, changed);
                Assert.Equal(42, con.Password);
                con.Stop();
            }
        }

        /// <summary>
        /// The same reply frame as in FrameTests, without the leading 0x2A 0x2A. The TCP case adds
        /// that prefix, and the serial case sends the frame bare.
        /// </summary>
        static readonly byte[] KeepAliveAnswer = { 0x55, 0x00, 0x05, 0x00, 0x01, 0x00, 0x02, 0x00, 0xA3 };

        /// <summary>
        /// A device on 127.0.0.1:port that hands each request it gets (numbered from 0 over all
        /// connections) with its socket to act.
        /// </summary>
        static TcpListener Device(int port, Action<Socket, int> act)
        {
            // Binding the given port rather than 0 lets a caller create its connection before the
            // device starts listening.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                var buf = new byte[1024];
                try
                {
                    // n counts requests across all connections, so a script can act on, say, the
                    // third request even when it arrives on a new socket.
                    for (int n = 0; ; )
                    {
                        var s = listener.AcceptSocket();
                        try
                        {
                            // Each Receive that returns data counts as one request. A closed or
                            // reset socket ends this connection's loop, and stopping the listener
                            // makes AcceptSocket throw, which ends the thread.
                            while (s.Receive(buf) > 0)
                                act(s, n++);
                        }
                        catch { }
                    }
                }
                catch { }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>Reads the keep-alive, failing the test when the exchange does not end.</summary>
        static ResultType ReadKeepAlive(DeviceConnection dc)
        {
            // Runs the read on a pool thread so an exchange that never ends fails the test after
            // 15 s instead of hanging it.
            var read = Task.Run(() => new FtuFieldKeepAlive().ReadFromDevice(dc).Type);
            Assert.True(read.Wait(15000), "the exchange did not end");
            return read.Result;
        }

        [Fact]
        public void TcpEndsAnExchangeTheDeviceDropsAndConnectsAgainAfterwards()
        {
            // Nothing listens on this port until Device starts.
            int port = DeviceFixture.FreePort();
            var dc = new DeviceConnectionNet("127.0.0.1", (ushort)port);
            dc.Open();                                               // the device is offline
            Assert.Equal(ResultType.ConnectionError, ReadKeepAlive(dc));
            byte[] answer = new byte[] { 0x2A, 0x2A }.Concat(KeepAliveAnswer).ToArray();
            var device = Device(port, (s, n) =>
            {
                if (n == 1)
                    s.Send(answer, 6, SocketFlags.None);             // closes mid-reply
                else if (n == 2)
                    s.LingerState = new LingerOption(true, 0);       // resets the connection
                else
                {
                    s.Send(answer);
                    return;
                }
                s.Close();
            });
            dc.Open();                                               // and now it is there
            // Request 0 is answered in full, and request 1 gets only the first 6 bytes and a
            // close, which must end the read without Ok.
            Assert.Equal(ResultType.Ok, ReadKeepAlive(dc));
            Assert.NotEqual(ResultType.Ok, ReadKeepAlive(dc));
            dc.Close();
            dc.Open();
            // Request 2 on the reopened connection meets a reset, reported as ConnectionError;
            // after another reopen, request 3 is answered in full.
            Assert.Equal(ResultType.ConnectionError, ReadKeepAlive(dc));
            dc.Close();
            dc.Open();
            Assert.Equal(ResultType.Ok, ReadKeepAlive(dc));
            dc.Close();
            device.Stop();
        }

        /// <summary>
        /// A pty has no modem-control lines, so SerialPort.Open there needs bin/ptyshim.so preloaded
        /// (README); run without it, a serial case runs itself again in a runner started with it.
        /// </summary>
        static bool RanWithPtyShim([CallerMemberName] string method = null)
        {
            // Inside the child runner the preload is present, so the test body runs there.
            if ((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").Contains("ptyshim"))
                return false;
            string bin = Path.GetDirectoryName(new Uri(typeof(ConnectionTests).Assembly.CodeBase).LocalPath);
            // Starts the same runner executable on the test assembly for just this method, whose
            // name CallerMemberName supplies.
            var start = new ProcessStartInfo("mono", $"\"{Environment.GetCommandLineArgs()[0]}\" \"{Path.Combine(bin, "NORRENO.Tests.dll")}\" -method NORRENO.Tests.ConnectionTests.{method}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(bin, "ptyshim.so");
            using (var runner = Process.Start(start))
            {
                // Output is read asynchronously so that a full stdout pipe cannot block the child
                // while this waits for it to exit.
                var output = runner.StandardOutput.ReadToEndAsync();
                bool exited = runner.WaitForExit(60000);
                if (!exited)
                    runner.Kill();
                // The child's output becomes the failure message, and a runner killed after 60 s
                // also fails.
                Assert.True(exited && runner.ExitCode == 0, output.Result);
            }
            // true tells the caller that its body has already run in the child.
            return true;
        }

        static void Link(string link, string target)
        {
            // -sfn replaces an existing link in place, so the same path can be repointed.
            Process.Start("ln", $"-sfn {target} {link}").WaitForExit();
        }

        [Fact]
        public void SerialOpensOnceThePortWorksAndEndsExchangesAfterATimeoutOrADrop()
        {
            if (RanWithPtyShim())
                return;
            int port = DeviceFixture.FreePort();
            // The first request is not answered, the second is, and the third is dropped mid-reply.
            var device = Device(port, (s, n) =>
            {
                if (n == 1)
                    s.Send(KeepAliveAnswer);
                else if (n == 2)
                {
                    s.Send(KeepAliveAnswer, 4, SocketFlags.None);
                    s.Close();
                }
            });
            // The free port number keeps the paths unique; name is a second link that the test
            // repoints from the null device to the pty.
            string pty = "/dev/ttyUSB" + port, name = pty + "0";
            // socat creates the pty, links it at pty and relays it to the listener.
            var socat = Process.Start(new ProcessStartInfo("socat", $"pty,link={pty},raw,echo=0 tcp:127.0.0.1:{port}") { UseShellExecute = false });
            // Waits up to 5 s (100 × 50 ms) for socat to create the link.
            for (int i = 0; i < 100 && !File.Exists(pty); i++)
                Thread.Sleep(50);
            try
            {
                // A port that does not open at first, and then does.
                Link(name, "/dev/null");
                var dc = new DeviceConnectionSerial(name);
                // While name points at the null device Open must throw, and the same object must
                // open once the link points at the pty.
                Assert.ThrowsAny<Exception>(() => dc.Open());
                Link(name, pty);
                dc.Open();
                // Request 0 gets no reply, so the read ends with ConnectionError; request 1 is
                // answered; request 2's partial reply and close give ConnectionError again.
                Assert.Equal(ResultType.ConnectionError, ReadKeepAlive(dc));
                Assert.Equal(ResultType.Ok, ReadKeepAlive(dc));
                Assert.Equal(ResultType.ConnectionError, ReadKeepAlive(dc));
                dc.Close();
            }
            finally
            {
                File.Delete(name);
                // The pty link is deleted only when socat is still running and has to be killed.
                if (!socat.HasExited)
                {
                    socat.Kill();
                    File.Delete(pty);
                }
                device.Stop();
            }
        }
    }
}
