using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Threading;

namespace NORRENO.Base.Net
{
    /// <summary>
    /// Socket-based client with the same star-prefix protocol. SendCommand and Close are serialized
    /// through objLock, and failures return an empty array rather than null.
    /// </summary>
    public class Client2
    {
        /// <summary>
        /// Клиент. создаётся при открытии. Если соединение потеряно, то клиент на null.
        /// </summary>
        private Socket client;

        /// <summary>
        /// Set by Close. Checked between each step of SendCommand and in the receive callback to
        /// abandon the exchange.
        /// </summary>
        private bool cancel;

        /// <summary>
        /// Количество поситываемых звёздочек.
        /// </summary>
        public const int COUNT_STAR = 2;

        /// <summary>
        /// Время ожидания ответа в мс. Как ждать будсдем - в секундах.
        /// Можно также добавить и время ожижания отправки данных.
        /// </summary>
        protected const int WAIT_FOR_ANSWER = 15000;

        /// <summary>
        /// Переменная, которая используется для того, чтобы увидеть, что закончился прием данных.
        /// </summary>
        private byte[] stars;

        /// <summary>
        /// Ip - для того, чтобы можно было переоткрыть.
        /// </summary>
        public String Ip { get; private set; }
        /// <summary>
        /// Port - для того, чтобы можно было переоткрыть.
        /// </summary>
        public UInt16 Port { get; private set; }

        /// <summary>
        /// Открывает соединение с устройством. 
        /// </summary>
        public void Open(String ip, UInt16 port)
        {
            Ip = ip;
            Port = port;
            stars = new byte[COUNT_STAR];
            for (int i = 0; i < COUNT_STAR; i++)
                stars[i] = 42; //*
            Start();
        }

        public void Start()
        {
            // The check is repeated inside the lock, so two callers cannot create two sockets.
            if (client != null)
            {
                return;
            }
            cancel = false;
            //Устанавливаем удаленную точку для сокета.
            try
            {
                lock (objLock)
                {
                    if (client != null)
                        return;
                    IPAddress ipAddress = IPAddress.Parse(Ip);
                    IPEndPoint remoteEP = new IPEndPoint(ipAddress, Port);
                    // Create a TCP/IP socket.
                    client = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    client.ReceiveTimeout = WAIT_FOR_ANSWER;
                    StateObject state = new StateObject();
                    state.client = client;
                    state.hasError = false;
                    client.BeginConnect(remoteEP, new AsyncCallback(ConnectCallback), state);
                    // Blocks until ConnectCallback signals, on success or failure alike.
                    state.connectDone.WaitOne();
                    // A failed connect leaves no socket behind, so the next Start tries again.
                    if (state.hasError)
                    {
                        client.Close();
                        client = null;
                    }
                    state = null;
                }
            }
            catch
            {
                client = null;
            }
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                // Retrieve the socket from the state object.
                state = (StateObject)ar.AsyncState;
                Socket client = state.client;

                // Complete the connection.
                client.EndConnect(ar);

                // Signal that the connection has been made.
                state.connectDone.Set();
            }
            catch (Exception)
            {
                if (state != null)
                    state.hasError = true;
                // The event is always set, so Start never waits forever after a failed connect.
                state.connectDone.Set();
            }
        }
        public void Close()
        {
            // This is set before taking the lock, so a SendCommand in progress stops at its next
            // check.
            cancel = true;
            if (client != null)
            {
                //Возможен таймаут т.к.произошла закрывание используемого нетворкстрима.
                //("Поток был прерван запросом на прерывание ввода-вывода или его закрытием")
                Thread.Sleep(500);
                lock (objLock)
                {
                    try
                    {
                        // A socket that never connected or has lost its peer cannot be shut down;
                        // it is closed all the same.
                        if (client.Connected)
                            client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        client.Dispose();
                        client = null;
                    }
                    catch { }
                }
            }
        }
        object objLock = new object();
        /// <summary>
        /// Отправляет команду на слейв устройство.
        /// </summary>
        /// <param name="cmd">Послыаемые байты.</param>
        /// <returns>Ответ в виде массива байт. 
        /// Если соединение потеряно в процессе приема, то вернётся null.
        /// </returns>
        public Byte[] SendCommand(Byte[] cmd, IDataReceiveChecker checker, int timeout)
        {
            // Returns an empty array on cancel, missing socket or any error, and the data
            // collected so far otherwise.
            Byte[] resp = null;
            lock (objLock)
            {
                if (cancel || client == null)
                    return new byte[0];
                try
                {
                    if (cancel) return new byte[0];
                    StateObject state = new StateObject();
                    state.client = client;
                    state.checker = checker;
                    state.timeout = timeout;
                    state.hasError = false;
                    state.data = new List<byte>();
                    if (!state.hasError)
                    {
                        // The stars and the command are sent as one buffer, so they go out in a
                        // single send.
                        byte[] data = new byte[cmd.Length + stars.Length];
                        Array.Copy(stars, 0, data, 0, stars.Length);
                        Array.Copy(cmd, 0, data, stars.Length, cmd.Length);
                        Send(state, data);
                        state.sendDone.WaitOne();
                    }
                    if (cancel) return new byte[0];
                    if (!state.hasError)
                    {
                        Receive(state);
                        state.receiveDone.WaitOne();
                    }
                    if (cancel) return new byte[0];
                    resp = state.data.ToArray();
                }
                catch
                {
                    resp = new byte[0];
                }
                return resp;
            }
        }

        private void Receive(StateObject state)
        {
            try
            {
                // Waits up to timeout ms for each chunk. A timeout marks an error and releases
                // SendCommand.
                if(!state.client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state).AsyncWaitHandle.WaitOne(state.timeout))
                {
                    state.hasError = true;
                    state.receiveDone.Set();
                }
            }
            catch
            {
                state.hasError = true;
                state.receiveDone.Set();
            }
        }

        private void ReceiveCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;
                Socket client = state.client;
                if (cancel)
                {
                    throw new Exception("Download canceled.");
                }
                // After a timeout has already released the waiter, late data is ignored.
                if (state.hasError) return;
                int len = client.EndReceive(ar);
                if (len > 0)
                {
                    for (int i = 0; i < len; i++)
                        state.data.Add(state.buffer[i]);
                    // The checker sees the accumulated data, stars included, before they are
                    // removed.
                    if (state.checker.IsFinishedReceive(state.data))
                    {
                        // Leading '*' bytes are removed only while they match. Unlike Client, a
                        // reply without them is kept.
                        for (int i = 0; i < stars.Length; i++)
                            if (state.data[0] == stars[i])
                                state.data.RemoveAt(0);
                        state.receiveDone.Set();
                    }
                    else
                    {
                        //Get the rest of the data.
                        if(!client.BeginReceive(state.buffer, 0, StateObject.BufferSize, 0, new AsyncCallback(ReceiveCallback), state).AsyncWaitHandle.WaitOne(state.timeout))
                        {
                            state.hasError = true;
                            state.receiveDone.Set();
                        }
                    }
                }
                else
                {
                    // The device closed the socket: the exchange ends as an error.
                    state.hasError = true;
                    state.receiveDone.Set();
                }
            }
            catch
            {
                // Any failure, cancel included, releases SendCommand with hasError set.
                if (state != null)
                    state.hasError = true;
                if (state != null)
                    state.receiveDone.Set();
            }
        }

        private void Send(StateObject state, byte[] byteData)
        {
            
            state.client.BeginSend(byteData, 0, byteData.Length, 0, new AsyncCallback(SendCallback), state);
        }

        private void SendCallback(IAsyncResult ar)
        {
            StateObject state = null;
            try
            {
                state = (StateObject)ar.AsyncState;
                Socket client = state.client;
                client.EndSend(ar);
                state.sendDone.Set();
            }
            catch
            {
                if(state != null)
                    state.hasError = true;
                // The event is set even on failure, so SendCommand never blocks forever on a send.
                state.sendDone.Set();
            }
        }

        class StateObject
        {
            public Socket client;
            /// <summary>
            /// Up to 1024 bytes are received per callback.
            /// </summary>
            public const int BufferSize = 1024;
            public byte[] buffer = new byte[BufferSize];
            public ManualResetEvent connectDone =
                new ManualResetEvent(false);
            public ManualResetEvent sendDone =
                new ManualResetEvent(false);
            public ManualResetEvent receiveDone =
                new ManualResetEvent(false);
            public bool hasError = false;
            public IDataReceiveChecker checker;
            public List<Byte> data = null;
            public int timeout;
        }


        /// <summary>
        /// Trace. Вывод в поток сообщеней. Имеет смысл только в режиме дебага.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceWrite(String msg)
        {
            Trace.Write(msg);
        }
        /// <summary>
        /// Trace. Вывод в поток сообщеней. с переводом строки. Имеет смысл только в режиме дебага.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceWriteLine(String msg)
        {
            Trace.WriteLine(msg);
        }
        /// <summary>
        /// Trace. Вывод в поток сообщеней. с переводом строки. Имеет смысл только в режиме дебага.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceWriteLine(String title, Byte[] bytes, Boolean showAll = false, int len = 0)
        {
            int shownCount;
            var notAll = false;
            // A non-positive len means the whole array.
            if (len <= 0)
                len = bytes.Length;
            else
                len = Math.Min(len, bytes.Length);
            if (showAll || len <= 15)
            {
                shownCount = len;
                notAll = false;
            }
            else
            {
                shownCount = 15;
                notAll = true;
            }
            Trace.Write(title + " : [");
            for (int i = 0; i < shownCount; i++)
                Trace.Write(String.Format("{0:X2} ", bytes[i]));
            if (notAll)
                Trace.WriteLine("...] (Count = " + len + ")");
            else
                Trace.WriteLine("]");
        }
    }
}
