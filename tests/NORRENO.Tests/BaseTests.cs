/*
 * Checks the device fields' wire format from the client side. A one-shot loopback TCP listener
 * captures the request a field sends and replies with a scripted answer frame. Each test then
 * asserts the exact request bytes and the Result the field takes from the reply. Further tests
 * save and reload the IO configuration file, and exercise the settings records and the event-row
 * converter without any socket.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NORRENO.Base;
using NORRENO.Base.File;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// The frames FtuFieldBase sends and how it takes the answers, over a loopback socket that
    /// answers one fixed frame to every request and keeps the last request it got.
    /// </summary>
    public class FrameTests
    {
        static byte[] Exchange(byte[] answer, Func<DeviceConnection, Result> call, out Result result)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint when
            // the connection is built.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            byte[] request = null;
            var device = new Thread(() =>
            {
                // Serves one connection and one Receive, so the whole request must arrive in a
                // single read of at most 1024 bytes, and only one exchange per call is answered.
                using (var s = listener.AcceptSocket())
                {
                    var buf = new byte[1024];
                    int n = s.Receive(buf);
                    request = buf.Take(n).ToArray();
                    // The reply starts with the same two 0x2A bytes that every captured request
                    // starts with, followed by the scripted answer.
                    s.Send(new byte[] { 0x2A, 0x2A }.Concat(answer).ToArray());
                    // Holds the socket open for 200 ms after the reply before disposing it, giving
                    // the client time to read the reply before the connection closes.
                    Thread.Sleep(200);
                }
            });
            device.Start();
            var dc = new DeviceConnectionNet("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
            dc.Open();
            result = call(dc);
            dc.Close();
            // Joining after Close makes sure the device thread has stored request before it is
            // returned.
            device.Join();
            listener.Stop();
            return request;
        }

        [Fact]
        public void WriteSendsHeaderLengthPayloadAndChecksumAndTakesEachAnswer()
        {
            byte[] sent = Exchange(new byte[] { 0x55, 0x00, 0x01, 0x00, 0xAA }, dc => new FtuFieldPassword(0x1234).WriteToDevice(dc), out Result ok);
            // The password 0x1234 appears as 0x34 0x12, low byte first. The last byte makes the
            // bytes after 0x2A 0x2A sum to a multiple of 256: 0x55+0x03+0x03+0x00+0x34+0x12 =
            // 0xA1, and 0xA1+0x5F = 0x100.
            Assert.Equal(new byte[] { 0x2A, 0x2A, 0x55, 0x03, 0x03, 0x00, 0x34, 0x12, 0x5F }, sent);
            Assert.Equal(0, sent.Skip(2).Sum(b => b) % 256);
            Assert.Equal(ResultType.Ok, ok.Type);

            // The same layout with 0x01 in the second byte gives Error, with the code carried as
            // 0x07 0x00 (7); the checksum again closes the sum at 0x100.
            Exchange(new byte[] { 0x55, 0x01, 0x03, 0x00, 0x07, 0x00, 0xA0 }, dc => new FtuFieldPassword(1).WriteToDevice(dc), out Result error);
            Assert.Equal(ResultType.Error, error.Type);
            Assert.Equal(7, error.Code);

            // 0x02 in that byte gives NoOperation.
            Exchange(new byte[] { 0x55, 0x02, 0x01, 0x00, 0xA8 }, dc => new FtuFieldPassword(1).WriteToDevice(dc), out Result noOperation);
            Assert.Equal(ResultType.NoOperation, noOperation.Type);
        }

        [Fact]
        public void ReadSendsTheGetCodeAndRefusesABadChecksum()
        {
            var ka = new FtuFieldKeepAlive();
            // The request carries only the get code, and its bytes after the prefix also sum to
            // 0x100 (0x55+0x0A+0x01+0xA0).
            byte[] sent = Exchange(new byte[] { 0x55, 0x00, 0x05, 0x00, 0x01, 0x00, 0x02, 0x00, 0xA3 }, dc => ka.ReadFromDevice(dc), out Result ok);
            Assert.Equal(new byte[] { 0x2A, 0x2A, 0x55, 0x0A, 0x01, 0x00, 0xA0 }, sent);
            Assert.Equal(ResultType.Ok, ok.Type);
            // The reply's payload values 1 and 2 come back as IsConnectionAlive true and
            // EventCounterFlag 2.
            Assert.True(ka.IsConnectionAlive);
            Assert.Equal(2, ka.EventCounterFlag);

            // Only the last byte differs (0xA4), so the sum is 0x101 and the reply is refused as
            // FormatError instead of being parsed.
            Exchange(new byte[] { 0x55, 0x00, 0x05, 0x00, 0x01, 0x00, 0x02, 0x00, 0xA4 }, dc => new FtuFieldKeepAlive().ReadFromDevice(dc), out Result bad);
            Assert.Equal(ResultType.FormatError, bad.Type);
        }

        [Fact]
        public void IOConfigFileIsSavedAndLoadedBackAndAForeignFileIsRefused()
        {
            // GetTempFileName creates the file, so Save overwrites an existing empty file.
            string file = Path.GetTempFileName();
            var options = new LoadSaveIOConfig.Options();
            // Field index 1 and option index 2 are used so that a non-first cell is set; option
            // index 0 must still be false after the round trip.
            var field = SMAH1.EnumInfoBase<FtuFieldIOConfig.Field>.GetFields()[1];
            var option = SMAH1.EnumInfoBase<FtuFieldIOConfig.Options>.GetFields()[2];
            options.Data[field, option] = true;
            Assert.True(LoadSaveIOConfig.Save(file, options));
            var loaded = LoadSaveIOConfig.Load(file);
            Assert.True(loaded.Data[field, option]);
            Assert.False(loaded.Data[field, SMAH1.EnumInfoBase<FtuFieldIOConfig.Options>.GetFields()[0]]);

            byte[] data = File.ReadAllBytes(file);
            // Overwriting the first byte makes the file foreign, and Load must then return null
            // rather than throw.
            data[0] = (byte)'X';
            File.WriteAllBytes(file, data);
            Assert.Null(LoadSaveIOConfig.Load(file));
            File.Delete(file);
        }
    }

    /// <summary>
    /// The settings records in single-change mode and the event rows, without a device.
    /// </summary>
    public class FieldTests
    {
        /// <summary>
        /// Writing field 0 with its current value uses up the record's one allowed change, so a
        /// different value written to field 1 must throw and leave the stored value unchanged.
        /// Assert.Throws&lt;Exception&gt; passes only for exactly System.Exception, not for a
        /// subclass.
        /// </summary>
        static void SecondChangeIsRefusedAndNotStored<T>(Func<T, ushort> get, Action<T, ushort> set) where T : struct
        {
            var fields = SMAH1.EnumInfoBase<T>.GetFields();
            set(fields[0], get(fields[0]));
            ushort before = get(fields[1]);
            Assert.Throws<Exception>(() => set(fields[1], (ushort)(before + 1)));
            Assert.Equal(before, get(fields[1]));
        }

        [Fact]
        public void ASecondChangeBeforeTheWriteIsRefusedAndLeavesTheStoredValue()
        {
            // Each of the three settings records must keep the same single-change rule.
            var system = new FtuFieldSettingSystem();
            SecondChangeIsRefusedAndNotStored<FtuFieldSettingSystem.Field>(f => system[f], (f, v) => system[f] = v);
            var io = new FtuFieldSettingIO();
            SecondChangeIsRefusedAndNotStored<FtuFieldSettingIO.Field>(f => io[f], (f, v) => io[f] = v);
            var pqm = new FtuFieldSettingPQM();
            SecondChangeIsRefusedAndNotStored<FtuFieldSettingPQM.Field>(f => pqm[f], (f, v) => pqm[f] = v);
        }

        [Fact]
        public void ADoubleBitInputEventShowsTheStateOfBothBits()
        {
            var record = new byte[32];
            // Byte 0 stays at 204 while byte 4 takes 0, 1 and 2, and column 5 of each converted
            // row must show the matching status text.
            record[0] = 204;
            foreach (var (va, status) in new[] { (0, "Open"), (1, "Close"), (2, "Not defined") })
            {
                record[4] = (byte)va;
                var row = new NORRENO.Base.Fields.DownloadEvents.Converter().Convert(0, new NORRENO.Base.Fields.DownloadEvents.DnpEvent(record, 0));
                Assert.Equal(status, row.Values[5]);
            }
        }
    }
}
