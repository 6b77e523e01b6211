using System.Threading;
using NORRENO.Base;
using NORRENO.UI.Share;
using Xunit;

namespace NORRENO.Tests
{
    /// <summary>
    /// ConnectionManager against the device stand-in over TCP.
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
                Assert.Equal(0, changed);
                system[FtuFieldSettingSystem.Field.Password] = 42;
                Assert.True(con.WriteToDevice(system));
                Assert.Equal(1, changed);
                Assert.Equal(42, con.Password);
                con.Stop();
            }
        }
    }
}
