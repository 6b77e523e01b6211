// Stand-in for the FTU (feeder terminal unit) itself, the device NORRENO configures. Own code,
// written from the frame layouts of 008 NORRENO.Base (the table in shared NOTES, "device protocol").
//
// Start:  mono bin/FtuDevice.exe PORT PASSWORD [HMI]      e.g.  mono bin/FtuDevice.exe 5020 1234 2.2
//   PORT      TCP port; listens on 127.0.0.1 only
//   PASSWORD  device password (0..65535) that FtuFieldPassword (code 3) must send
//   HMI       HMI version major.minor reported by GetInfo (default 2.2); 2.0 and 2.1 lead the
//             client to the old communication settings (codes 28/29), later ones to 30/31
// TCP and serial share the one port, told apart per frame: a frame preceded by "**" (TCP,
// DeviceConnectionNet) is answered with "**" in front, a frame without stars (serial,
// DeviceConnectionSerial 38400 8N1 through `socat pty,link=/dev/ttyUSB9,raw,echo=0
// tcp:127.0.0.1:PORT`) is answered without.
// State is kept in memory: a set stores its payload and the matching get returns it, fitted to the
// answer length; a get of something never set returns 008's own defaults. Commands, settings
// written, date set, map/Modbus updates and firmware uploads are logged as 32-byte DnpEvent records.
// Error codes: 1 wrong password, 2 bad value (date, firmware header, short payload), 3 bad checksum.
// A command it does not know is answered NoOperation. Prints one line per frame to stdout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NORRENO.Base;

namespace FtuDevice
{
    static class Program
    {
        static ushort password;
        static byte hmiMajor = 2, hmiMinor = 2;
        static byte programVersion = 0x12;          // BCD, like byte 8 of a firmware image
        static readonly Dictionary<string, byte[]> store = new Dictionary<string, byte[]>();
        static readonly List<byte[]> events = new List<byte[]>();
        static ushort eventFlag;
        static int eventCursor;
        static TimeSpan clockOffset;
        static byte[] image = new byte[0];
        static readonly Dictionary<byte, Func<byte[], byte[]>> handlers = new Dictionary<byte, Func<byte[], byte[]>>();

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            password = args.Length > 1 ? ushort.Parse(args[1]) : (ushort)0;
            if (args.Length > 2)
            {
                string[] v = args[2].Split('.');
                hmiMajor = byte.Parse(v[0]);
                hmiMinor = byte.Parse(v[1]);
            }
            Setup();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("FtuDevice listening on 127.0.0.1:{0}, HMI {1}.{2}", port, hmiMajor, hmiMinor);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Setup()
        {
            // get code, answer length, key (bytes of the request that pick a slot), 008 default, event logged on set
            Stored(20, 28, 0, 0, () => new FtuFieldSettingSystem { [FtuFieldSettingSystem.Field.Password] = password }, 208);
            Stored(22, 68, 0, 0, () => new FtuFieldSettingIO(), 208);
            Stored(24, 52, 0, 0, () => new FtuFieldSettingPQM(), 208);
            Stored(26, 356, 2, 1, () => new FtuFieldSettingAnalogOutput(Groups.Group1), 208);   // per group
            Stored(28, 128, 0, 0, () => new FtuFieldSettingCommunication(), 208);
            Stored(30, 188, 0, 0, () => new FtuFieldSettingCommunicationExtend(), 208);
            Stored(50, 4, 0, 0, () => new FtuModbusConnection(), 0);
            Stored(52, 400, 0, 0, () => new FtuModbusConfig(), 0);
            Stored(68, 568, 0, 2, null, 0);                                           // DNP map: type, part
            Stored(84, 428, 0, 2, null, 0);                                           // IEC map: type, part
            Stored(130, 48, 0, 0, null, 208);

            handlers[3] = p => BitConverter.ToUInt16(p, 0) == DevicePassword() ? Ok() : Error(1);
            handlers[10] = p => Data(new byte[] { 0x01, 0, (byte)eventFlag, (byte)(eventFlag >> 8) });
            handlers[14] = Command;
            handlers[15] = p => Data(Text("FTU", 16).Concat(new byte[] { programVersion, 0 }));
            handlers[16] = p => Data(Saved(new FtuFieldDate { DateTime = DateTime.Now + clockOffset }));
            handlers[17] = p =>
            {
                var d = new FtuFieldDate();
                if (!d.Load(p, 0))
                    return Error(2);
                clockOffset = d.DateTime - DateTime.Now;
                Log(209, 17);                                   // "Time Changed"
                return Ok();
            };
            handlers[18] = p => Data(Text("FTU-SIM-0001", 16).Concat(new byte[] { 0x10, 0, programVersion, 0, 0x11, 0, hmiMinor, hmiMajor }));
            handlers[32] = p => Data(Fit(Enumerable.Range(1, 33).SelectMany(i => BitConverter.GetBytes((ushort)(10 * i))), 66));
            handlers[38] = p => Data(Fit(Enumerable.Range(1, 50).SelectMany(i => BitConverter.GetBytes((ushort)(10 * i))), 128));
            // switching: close/open, local/remote + BCD time; fault current: seq, sign, 2 reserved,
            // currents A B C N (s32), phase, type/direction (temporary, forward) + BCD time
            handlers[34] = p => Data(Page(p, 44, new byte[] { 1, 1 }.Concat(Bcd()), new byte[] { 0, 0 }.Concat(Bcd())));
            handlers[36] = p => Data(Page(p, 144, new byte[] { 1, 0, 0, 0 }.Concat(new[] { 523, 498, 511, 12 }.SelectMany(x => BitConverter.GetBytes(x)))
                .Concat(new byte[] { 0, 0x05 }).Concat(Bcd())));
            handlers[44] = p =>
            {
                eventCursor = 0;
                return Data(BitConverter.GetBytes((ushort)events.Count).Concat(BitConverter.GetBytes((ushort)15)));
            };
            handlers[45] = p =>
            {
                byte[] page = Fit(events.Skip(eventCursor).Take(15).SelectMany(e => e), 480);
                eventCursor += 15;
                return Data(page);
            };
            handlers[46] = p => { eventCursor = 0; return Ok(); };
            foreach (byte c in new byte[] { 48, 62, 64, 80 })                         // ready reads, Modbus update start
                handlers[c] = p => Ok();
            handlers[63] = p => { Log(208, 63); return Ok(); };                       // Modbus update finish: "Setting Changed"
            handlers[66] = p => ClearMap("68:");
            handlers[67] = p => { Log(211, 67); return Ok(); };                       // "DNP Config Changed"
            handlers[82] = p => ClearMap("84:");
            handlers[83] = p => { Log(212, 83); return Ok(); };                       // "IEC Config Changed"
            handlers[96] = p =>
            {
                var a = new List<byte>();
                for (int i = 0; i < 24; i++)
                    a.Add((byte)(0x61 + 5 * i));                                      // 2-bit digital-input states
                for (int i = 0; i < 88; i++)
                    a.AddRange(BitConverter.GetBytes(2200 + 137 * i));                // analog values, raw
                return Data(a);
            };
            // firmware upload: start carries page 0, write carries page n, finish reads the header
            // as 002 UploadFirmware does (AA 55 .. .. CD AB, program version BCD at byte 8)
            handlers[253] = p => { image = p.Skip(4).ToArray(); return Ok(); };
            handlers[254] = p =>
            {
                int at = BitConverter.ToUInt16(p, 0) * 512;
                if (image.Length < at + 512)
                    Array.Resize(ref image, at + 512);
                Array.Copy(p, 4, image, at, 512);
                return Ok();
            };
            handlers[255] = p =>
            {
                if (image.Length < 16 || image[0] != 0xAA || image[1] != 0x55 || image[4] != 0xCD || image[5] != 0xAB)
                    return Error(2);
                programVersion = image[8];
                Log(213, 255);                                  // "RTU Restart"
                return Ok();
            };
        }

        static void Stored(byte get, int length, int keyAt, int keyLen, Func<FtuFieldBase> def, byte point)
        {
            Func<byte[], string> key = p => get + ":" + string.Join(",", p.Skip(keyAt).Take(keyLen));
            handlers[get] = p =>
            {
                byte[] v;
                if (!store.TryGetValue(key(p), out v))
                    v = def == null ? new byte[0] : Saved(def());
                byte[] a = Fit(v, length);
                Array.Copy(p, keyAt, a, keyAt, keyLen);         // echo group / map type and part
                return Data(a);
            };
            handlers[(byte)(get + 1)] = p =>
            {
                store[key(p)] = p;
                if (point != 0)
                    Log(point, get + 1);                        // 208 "Setting Changed"
                return Ok();
            };
        }

        // The password is the one in the system settings, as written to it.
        static ushort DevicePassword()
        {
            byte[] v;
            if (!store.TryGetValue("20:", out v))
                return password;
            var s = new FtuFieldSettingSystem();
            s.Load(Fit(v, 28), 0);
            return s[FtuFieldSettingSystem.Field.Password];
        }

        static byte[] Command(byte[] p)
        {
            ushort type = BitConverter.ToUInt16(p, 0);
            if (type == 6)                                      // ClearEvent
            {
                events.Clear();
                eventFlag++;
                return Ok();
            }
            if (type >= 1 && type <= 3)                         // restore system / IO / communication settings
            {
                string[] keys = type == 1 ? new[] { "20:" } : type == 2 ? new[] { "22:" } : new[] { "28:", "30:" };
                foreach (string k in keys)
                    store.Remove(k);
                Log(210, type);                                 // "Reset Factory"
            }
            else
                Log(215, type);                                 // FI reset, battery test
            return Ok();
        }

        static byte[] ClearMap(string prefix)
        {
            foreach (string k in store.Keys.Where(k => k.StartsWith(prefix)).ToList())
                store.Remove(k);
            return Ok();
        }

        /// <summary>Appends a DnpEvent record (layout of 008 Fields/DownloadEvents/DnpEvent.cs).</summary>
        static void Log(byte pointType, int index)
        {
            DateTime t = DateTime.Now + clockOffset;
            var e = new byte[32];
            e[0] = pointType;
            e[1] = 1;
            BitConverter.GetBytes((ushort)index).CopyTo(e, 2);
            BitConverter.GetBytes((ushort)t.Millisecond).CopyTo(e, 8);
            Bcd().Reverse().ToArray().CopyTo(e, 10);           // ss mm HH dd MM yy
            e[16] = 0x03;                                       // local
            events.Add(e);
            eventFlag++;
        }

        static byte[] Page(byte[] p, int length, params IEnumerable<byte>[] records)
        {
            bool first = p[0] == 0 && p[1] == 0;
            var a = new List<byte> { p[0], p[1] };
            a.AddRange(BitConverter.GetBytes((ushort)(first ? records.Length : 0)));
            if (first)
                a.AddRange(records.SelectMany(r => r));
            return Fit(a, length);
        }

        static byte[] Bcd()
        {
            DateTime t = DateTime.Now + clockOffset;
            return new[] { t.Year % 100, t.Month, t.Day, t.Hour, t.Minute, t.Second }.Select(x => WorkFunctions.ConvertToBCD((byte)x)).ToArray();
        }

        static byte[] Saved(FtuFieldBase f)
        {
            var l = new List<byte>();
            f.Save(l);
            return l.ToArray();
        }

        static byte[] Text(string s, int n) => Fit(Encoding.ASCII.GetBytes(s), n);

        static byte[] Fit(IEnumerable<byte> v, int n)
        {
            byte[] a = new byte[n];
            byte[] b = v.ToArray();
            Array.Copy(b, a, Math.Min(b.Length, n));
            return a;
        }

        static byte[] Frame(byte cmd, IEnumerable<byte> payload)
        {
            byte[] b = payload.ToArray();
            var f = new List<byte> { 0x55, cmd, (byte)(b.Length + 1), (byte)((b.Length + 1) >> 8) };
            f.AddRange(b);
            f.Add(WorkFunctions.NegativeRepresentationTwoComplement(WorkFunctions.CalcluteCrcSum(f.ToArray())));
            return f.ToArray();
        }

        static byte[] Data(IEnumerable<byte> payload) => Frame(0, payload);
        static byte[] Ok() => Frame(0, new byte[0]);
        static byte[] Error(ushort code) => Frame(1, BitConverter.GetBytes(code));

        static byte[] Handle(byte cmd, byte[] p)
        {
            Func<byte[], byte[]> h;
            Console.WriteLine("cmd {0}, {1} bytes", cmd, p.Length);
            if (!handlers.TryGetValue(cmd, out h))
                return Frame(2, new byte[0]);                   // NoOperation
            try
            {
                return h(p);
            }
            catch (Exception)
            {
                return Error(2);
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream s = client.GetStream();
                int stars = 0;
                try
                {
                    while (true)
                    {
                        int b = s.ReadByte();
                        if (b < 0)
                            return;
                        if (b == '*')
                        {
                            stars++;
                            continue;
                        }
                        if (b != 0x55)
                        {
                            stars = 0;
                            continue;
                        }
                        byte[] head = ReadN(s, 3);
                        int len = head[1] | head[2] << 8;
                        byte[] rest = ReadN(s, len);
                        byte[] frame = new byte[] { 0x55 }.Concat(head).Concat(rest).ToArray();
                        byte[] answer;
                        lock (store)
                            answer = len < 1 || WorkFunctions.CalcluteCrcSum(frame) != 0 ? Error(3) : Handle(head[0], rest.Take(len - 1).ToArray());
                        if (stars > 0)
                            answer = new byte[] { 0x2A, 0x2A }.Concat(answer).ToArray();
                        s.Write(answer, 0, answer.Length);
                        stars = 0;
                    }
                }
                catch (IOException)
                {
                    // connection dropped
                }
            }
        }

        static byte[] ReadN(NetworkStream s, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0, r; got < n; got += r)
                if ((r = s.Read(b, got, n - got)) <= 0)
                    throw new IOException("closed");
            return b;
        }
    }
}
