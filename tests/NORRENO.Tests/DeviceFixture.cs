using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NORRENO.Tests
{
    /// <summary>
    /// Runs the device stand-in (bin/FtuDevice.exe from stubs/FtuDevice) under mono on a free
    /// 127.0.0.1 port and kills it on Dispose. Per test:
    /// <c>using (var dev = new DeviceFixture(1234, "2.2")) { var dc = new DeviceConnectionNet("127.0.0.1", (ushort)dev.Port); ... }</c>,
    /// or shared by a test class through a subclass with one parameterless constructor
    /// (<c>class Dev : DeviceFixture { public Dev() : base(1234, "2.2") { } }</c>, then IClassFixture&lt;Dev&gt;).
    /// Stop() ends the device mid-test, as when it goes away.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        private readonly Process process;

        /// <param name="password">device password, 0..65535</param>
        /// <param name="hmiVersion">"major.minor"; "2.0"/"2.1" lead to the old communication settings (codes 28/29)</param>
        public DeviceFixture(int password, string hmiVersion)
        {
            Port = FreePort();

            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DeviceFixture).Assembly.CodeBase).LocalPath), "FtuDevice.exe");
            var listening = new ManualResetEvent(false);
            process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" {Port} {password} {hmiVersion}")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            // The output is drained all the time, so the device never blocks on a full pipe.
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("FtuDevice listening"))
                    listening.Set();
            };
            process.ErrorDataReceived += (s, e) => { };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!listening.WaitOne(20000))
            {
                Stop();
                throw new InvalidOperationException("FtuDevice did not start listening on port " + Port);
            }
        }

        /// <summary>A 127.0.0.1 port that nothing listens on now.</summary>
        public static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>TCP port the device listens on at 127.0.0.1.</summary>
        public int Port { get; }

        /// <summary>Kills the device now; its open connections drop.</summary>
        public void Stop()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
        }

        public void Dispose()
        {
            Stop();
            process.Dispose();
        }
    }
}
