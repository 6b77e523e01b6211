/*
 * Runs one serial request/reply exchange at a time using the port stream's asynchronous reads and
 * writes. Open creates the port and starts a background thread that alone closes it; Close signals
 * that thread and waits until it has cleared the port field. Send empties the port buffers, writes
 * the command, then reads chunk by chunk, passing everything gathered so far to an
 * IDataReceiveChecker until it reports the reply complete. _objLock serialises Open, Close and the
 * exchange, and a StateObject carries each exchange's buffers, flags and completion events.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace NORRENO.Base
{
    /// <summary>
    /// Управляет диалогом по заданому порту.
    /// </summary>
    internal class PortDialoge2
    {
        /// <summary>
        /// Per-exchange state shared by the waiting caller and the stream callbacks. Stream
        /// collects every chunk read, and Data receives the full reply once the checker accepts it.
        /// sendDone and receiveDone release Send, while HasError and TimeoutError record how the
        /// exchange ended.
        /// </summary>
        private class StateObject
        {
            public readonly SerialPort SerialPort;
            public readonly byte[] Buffer;
            public readonly IDataReceiveChecker Checker;

            public int Timeout { get; set; }
            public bool TimeoutError { get; set; }
            public bool HasError { get; set; }

            public readonly MemoryStream Stream = new MemoryStream();
            internal ManualResetEvent sendDone = new ManualResetEvent(false);
            internal ManualResetEvent receiveDone = new ManualResetEvent(false);

            public StateObject(SerialPort serialPort, IDataReceiveChecker checker)
            {
                SerialPort = serialPort;
                Buffer = new byte[BUFFER_SIZE];
                Checker = checker;

                TimeoutError = false;
                HasError = false;
                Timeout = 0; //< в настоящее время выставляе ется в методе Send
            }

            public byte[] Data { get; set; }
        }

        const int BUFFER_SIZE = 1024;
        /// <summary>
        /// Used only in Open, as the port's read and write timeouts; Send waits with the caller's
        /// timeout instead.
        /// </summary>
        protected const int WAIT_FOR_ANSWER = 5000;
        private readonly object _objLock = new object();

        private SerialPort _serialPort;
        protected ManualResetEvent threadStop = new ManualResetEvent(false);

        #region init
        public bool IsStarted
        {
            get
            {
                try
                {
                    lock (_objLock)
                    {
                        if (_serialPort == null)
                            return false;
                        return _serialPort.IsOpen;
                    }
                }
                catch
                {
                }
                return false;
            }
        }

        public void Open(string port, ConfigurationPort config)
        {
            lock (_objLock)
            {
                // Returns without action when the name is not in GetPortNames (compared
                // case-insensitively) or when a port already exists. Exceptions from
                // SerialPort.Open propagate to the caller.
                var found = false;
                foreach (var s in SerialPort.GetPortNames())
                {
                    if (String.Compare(s, port, true) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                    return;

                if (_serialPort == null)
                {
                    // The field is set only once the port is open, so a failed Open leaves it null.
                    var serialPort = new SerialPort(port)
                    {
                        Handshake = config.Handshake,
                        Parity = config.Parity,
                        StopBits = config.StopBits,
                        BaudRate = config.BaudRate,
                        DataBits = config.DataBits,

                        NewLine = "\r\n",
                        ReadTimeout = WAIT_FOR_ANSWER,
                        ReadBufferSize = BUFFER_SIZE,
                        WriteTimeout = WAIT_FOR_ANSWER,
                        WriteBufferSize = BUFFER_SIZE
                    };
                    serialPort.Open();
                    _serialPort = serialPort;

                    // Each port gets a fresh stop event. The watcher polls every 10 ms, and when
                    // the port closes or the event is set, its finally block closes the port and
                    // clears the field. This is the only place the field is reset to null.
                    threadStop = new ManualResetEvent(false);
                    (new Thread(() =>
                    {
                        try
                        {
                            while (_serialPort.IsOpen)
                            {
                                Thread.Sleep(10);
                                if (threadStop.WaitOne(0))
                                    break;
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (_serialPort != null)
                                _serialPort.Close();
                            _serialPort = null;
                        }
                    }) { IsBackground = true }).Start();
                }

            }
        }

        public void Close()
        {
            // Holds the lock while waiting, so no exchange can start meanwhile. It returns once
            // the watcher has cleared the field, or at once if no port exists.
            lock (_objLock)
            {
                threadStop.Set();
                while (_serialPort != null)
                {
                    Thread.Sleep(10);
                }
            }
        }
        #endregion

        public Tuple<byte[], bool, bool> Send(byte[] cmd, IDataReceiveChecker checker, int timeout)
        {
            // Returns the reply bytes (null unless the checker accepted them), whether an error
            // occurred and whether that error was a timeout. A null or empty command, or a closed
            // port, throws before any I/O.
            if (cmd == null || cmd.Length == 0)
                throw new ArgumentNullException("command");

            if (IsStarted == false)
                throw new IOException("Serial port is closed.");

            var state = new StateObject(_serialPort, checker) { Timeout = timeout };

            lock (_objLock)
            {
                // Bytes left over in either direction are dropped, so the checker sees only this
                // exchange's reply.
                _serialPort.DiscardOutBuffer();
                _serialPort.DiscardInBuffer();

                Send(state, cmd);
                // Wait for the operation to complete
                state.sendDone.WaitOne();

                // The read starts only after sendDone is set, and only if the write recorded no
                // error or timeout.
                if (!state.HasError)
                {
                    Receive(state);
                    state.receiveDone.WaitOne();
                }
            }

            return Tuple.Create(state.Data, state.HasError, state.TimeoutError);
        }

        public void Dispose()
        {
            Close();
        }

        #region inner

        private void Receive(StateObject state)
        {
            (new Action(() =>
            {
                try
                {
                    // Waits up to state.Timeout for the first chunk; on timeout it signals done
                    // and the pending read stays outstanding until ReceiveCallback ends it.
                    var waitRes = _serialPort.BaseStream.BeginRead(state.Buffer, 0, state.Buffer.Length, ReceiveCallback, state).AsyncWaitHandle.WaitOne(state.Timeout);
                    if (waitRes == false)
                    {
                        state.HasError = true;
                        state.TimeoutError = true;
                        state.receiveDone.Set();
                    }
                }
                catch (Exception e)
                {
                    Log("Receive", 1, e);
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            })).Invoke();
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            Thread.Sleep(50);
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;

                // A read left pending by a timeout is ended here, so the stream takes the next
                // command; its bytes belong to no exchange any more.
                if (state.HasError == true)
                {
                    state.SerialPort.BaseStream.EndRead(ar);
                    return;
                }

                if (state.SerialPort.IsOpen)
                {
                    // Read data from the remote device.
                    var count = state.SerialPort.BaseStream.EndRead(ar);
                    // No bytes mean the port has dropped (end of stream): the exchange ends as an
                    // error.
                    if (count == 0)
                    {
                        state.HasError = true;
                        state.receiveDone.Set();
                        return;
                    }
                    // Each chunk is appended to Stream, and then the whole stream is read back
                    // from the start. That read leaves the position at the end, so the next chunk
                    // appends; for example, chunks of 6 and 4 bytes give the checker 6 bytes, then
                    // 10.
                    state.SerialPort.BaseStream.Flush();
                    state.Stream.Write(state.Buffer, 0, count);
                    state.Stream.Flush();

                    // Read all available data
                    state.Stream.Seek(0, SeekOrigin.Begin);
                    var content = new byte[state.Stream.Length];
                    state.Stream.Read(content, 0, content.Length);

                    // check for finish data enter
                    var stop = state.Checker.IsFinishedReceive(content.ToList());
                    if (stop == true)
                    {
                        state.Data = content;
                        state.receiveDone.Set();
                    }
                    else
                    {
                        // The next read is started from inside this callback and gets its own full
                        // Timeout, so the limit applies per chunk. With 1000 ms, for example,
                        // chunks arriving every 800 ms keep the exchange going.
                        var waitRes = _serialPort.BaseStream.BeginRead(state.Buffer, 0, state.Buffer.Length, ReceiveCallback, state).AsyncWaitHandle.WaitOne(state.Timeout);
                        if (waitRes == false)
                        {
                            state.HasError = true;
                            state.TimeoutError = true;
                            state.receiveDone.Set();
                        }
                    }
                }
                else
                {
                    // The port was closed or dropped while the read was pending: the exchange ends
                    // as an error.
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            }
            catch (Exception e)
            {
                Log("ReceiveCallback", 1, e);
                if (state != null)
                {
                    state.HasError = true;
                    state.receiveDone.Set();
                }
            }
        }

        private void Send(StateObject state, byte[] byteData)
        {
            (new Action(() =>
            {
                try
                {
                    // The write is allowed a fixed 2000 ms, regardless of the caller's timeout.
                    // Exceeding it records an error and a timeout and sets sendDone, which
                    // releases Send.
                    var waitRes = _serialPort.BaseStream.BeginWrite(byteData, 0, byteData.Length, SendCallback, state).AsyncWaitHandle.WaitOne(2000);
                    if(waitRes == false)
                    {
                        state.HasError = true;
                        state.TimeoutError = true;
                        state.sendDone.Set();
                    }
                }
                catch (Exception e)
                {
                    Log("Send", 1, e);
                    state.HasError = true;
                    state.sendDone.Set();
                }
            })).Invoke();
        }

        private void SendCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                // Retrieve the state object.
                state = (StateObject)ar.AsyncState;

                // Complete sending the data to the remote device.
                if (state.SerialPort.IsOpen)
                {
                    state.SerialPort.BaseStream.EndWrite(ar);
                    state.SerialPort.BaseStream.Flush();
                }
                // Signal that all bytes have been sent.
                state.sendDone.Set();
            }
            catch
            {
                if(state != null)
                {
                    state.HasError = true;
                    state.sendDone.Set();
                }
            }
        }

        #region log system
        [Conditional("DEBUG")]
        private void TraceWrite(string msg)
        {
            Trace.Write(msg);
        }

        [Conditional("DEBUG")]
        private void TraceWriteLine(string msg)
        {
            Trace.WriteLine(msg);
        }

        [Conditional("DEBUG")]
        private void TraceWriteLine(string title, byte[] bytes, bool showAll = false, int cnt = 0)
        {
            var show = false;
            // A cnt of 0 or less means the whole array. Above 15, the count is cut to 15 with
            // three trailing dots unless showAll is set; for example, 40 bytes with cnt 0 print 15
            // values.
            if (cnt <= 0)
                cnt = bytes.Length;

            if (showAll || cnt <= 15)
            {
                show = false;
            }
            else
            {
                cnt = 15;
                show = true;
            }
            Trace.Write(title + " : [");
            for (var i = 0; i < cnt; i++)
            {
                Trace.Write(String.Format("{0:X2} ", bytes[i]));
            }
            if (show) Trace.Write("...");
            Trace.WriteLine("]");
        }

        /// <summary>
        /// Has an empty body, so the exceptions passed in are dropped; the catch blocks still
        /// record the failure in the state flags.
        /// </summary>
        void Log(string title, int index, Exception exp)
        {
        }
        #endregion // log system

        #endregion
    }
}
