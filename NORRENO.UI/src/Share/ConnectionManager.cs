/*
 * Manages one device connection built from a ConnectionInfo. Start opens a fresh serial or network
 * transport, sends the password and starts a background keep-alive thread bound to that transport;
 * Stop closes it and raises Stopped. All reads and writes go through Exchange, which serialises
 * them under one lock, counts those in progress for WaitFinishReadWrite, and picks up a new
 * password from any successful system-settings exchange. The keep-alive thread polls every second,
 * stops the connection when a poll fails, and raises EventOccured when the device's event counter
 * flag changes.
 */
using System;
using System.Threading;
using NORRENO.Base;

namespace NORRENO.UI.Share
{
    /// <summary>
    /// One connection to the device: opens it with the password, serialises every exchange on it
    /// and, while enabled, polls the keep-alive, which stops the connection when the device is gone.
    /// </summary>
    public class ConnectionManager
    {
        /// <summary>
        /// Milliseconds slept between keep-alive polls.
        /// </summary>
        const int KEEP_ALIVE_INTERVAL = 1000;

        readonly ConnectionInfo info;
        readonly object exchangeLock = new object();
        DeviceConnection device;
        FtuFieldInfo deviceInfo;
        /// <summary>
        /// Number of exchanges in progress, including those still waiting for the lock; changed
        /// only through Interlocked.
        /// </summary>
        int exchanges;
        int password;

        public ConnectionManager(ConnectionInfo info)
        {
            this.info = info;
            // A password that does not parse leaves the field at 0; the field is written directly,
            // so PasswordChanged is not raised here.
            int.TryParse(info.Password, out password);
            EnableSendKeepAlive = true;
        }

        public event EventHandler Stopped;
        public event EventHandler PasswordChanged;
        public event EventHandler EventOccured;

        public bool IsConnected { get; private set; }

        public bool WaitFinishReadWrite => exchanges > 0;

        public bool EnableSendKeepAlive { get; set; }

        public int Password
        {
            get { return password; }
            private set
            {
                if (password == value) return;
                password = value;
                PasswordChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Start()
        {
            // When already connected, returns true without reopening.
            if (IsConnected) return true;
            // A new transport each time.
            device = info.IsSerial ? (DeviceConnection)new DeviceConnectionSerial(info.SerialPort)
                                   : new DeviceConnectionNet(info.Ip, info.Port);
            // If Open fails, the transport is dropped and false is returned, with IsConnected
            // still false.
            try { device.Open(); }
            catch { device = null; return false; }
            // Set before the password write because Exchange refuses to run while IsConnected is
            // false.
            IsConnected = true;
            if (!WriteToDevice(new FtuFieldPassword(Password)))
            {
                // A rejected password closes the transport without raising Stopped.
                IsConnected = false;
                Close();
                return false;
            }
            var keepAlive = new Thread(KeepAlive) { IsBackground = true };
            // The thread is given this transport, so it ends once a later Start replaces device.
            keepAlive.Start(device);
            return true;
        }

        public void Stop()
        {
            // Repeat calls do nothing, so Stopped is raised once per connection.
            if (!IsConnected) return;
            IsConnected = false;
            Close();
            Stopped?.Invoke(this, EventArgs.Empty);
        }

        void Close()
        {
            // Close errors are swallowed, so Stop still goes on to raise Stopped.
            try { device?.Close(); } catch { }
        }

        public bool ReadFromDevice(FtuFieldBase field)
        {
            return Exchange(field, false).Type == ResultType.Ok;
        }

        public bool WriteToDevice(FtuFieldBase field)
        {
            return WriteToDeviceWithAnswer(field).Type == ResultType.Ok;
        }

        public Result WriteToDeviceWithAnswer(FtuFieldBase field)
        {
            return Exchange(field, true);
        }

        public FtuFieldInfo GetDeviceInfo(bool cached)
        {
            // With cached false, or nothing cached yet, the info is read again; a failed read
            // returns null and keeps any older cached value.
            if (cached && deviceInfo != null) return deviceInfo;
            var ffi = new FtuFieldInfo();
            if (!ReadFromDevice(ffi)) return null;
            deviceInfo = ffi;
            return ffi;
        }

        Result Exchange(FtuFieldBase field, bool write)
        {
            Interlocked.Increment(ref exchanges);
            try
            {
                Result r;
                lock (exchangeLock)
                {
                    // Checked under the lock, so an exchange that queued before Stop gets
                    // UnknownError when its turn comes.
                    if (!IsConnected) return Result.UnknownError;
                    // Any exception from the field becomes UnknownError instead of reaching the
                    // caller.
                    try { r = write ? field.WriteToDevice(device) : field.ReadFromDevice(device); }
                    catch { r = Result.UnknownError; }
                }
                var system = field as FtuFieldSettingSystem;
                // Runs after the lock is released; a successful system-settings exchange copies
                // its Password field, and PasswordChanged fires only if the value differs.
                if (r.Type == ResultType.Ok && system != null)
                    Password = system[FtuFieldSettingSystem.Field.Password];
                return r;
            }
            finally
            {
                Interlocked.Decrement(ref exchanges);
            }
        }

        void KeepAlive(object connection)
        {
            int? lastEventCounterFlag = null;
            // The loop ends when the connection stops or when a newer Start has replaced the
            // transport this thread was given.
            while (IsConnected && device == connection)
            {
                Thread.Sleep(KEEP_ALIVE_INTERVAL);
                // With keep-alive disabled, the loop keeps sleeping without polling, so the thread
                // stays alive until polling is enabled again.
                if (!IsConnected || device != connection || !EnableSendKeepAlive) continue;
                var ka = new FtuFieldKeepAlive();
                if (!ReadFromDevice(ka) || !ka.IsConnectionAlive)
                {
                    // A transfer may have turned the keep-alive off while this read waited.
                    if (EnableSendKeepAlive && device == connection) Stop();
                    continue;
                }
                // The first successful poll only records the flag; a later change, such as 3 then
                // 4, raises EventOccured.
                if (lastEventCounterFlag.HasValue && lastEventCounterFlag.Value != ka.EventCounterFlag)
                    EventOccured?.Invoke(this, EventArgs.Empty);
                lastEventCounterFlag = ka.EventCounterFlag;
            }
        }
    }
}
