using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Threading;

namespace NORRENO.Base.Net
{
    public class Client
    {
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
        /// Клиент. создаётся при открытии. Если соединение потеряно, то клиент на null.
        /// </summary>
        private TcpClient client;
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
        /// Вырабатывать исключение не должна и определять её состояния.
        /// </summary>
        public void Open(String ip, UInt16 port)
        {
            Ip = ip;
            Port = port;
            // Open does not throw. On any connect failure or timeout, client is left null and
            // IsConnected reports false.
            networkStream = null;
            client = new TcpClient();
            var asyncResult = client.BeginConnect(IPAddress.Parse(ip), port, null, null);
            var waitHandle = asyncResult.AsyncWaitHandle;
            try
            {
                // TimeSpan.FromSeconds treats WAIT_FOR_ANSWER as seconds here.
                if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(WAIT_FOR_ANSWER), false))
                {
                    client.Close();
                    throw new TimeoutException();
                }
                client.EndConnect(asyncResult);
            }
            catch (Exception)
            {
                client = null;
            }
            finally
            {
                waitHandle.Close();
            }
            // Every command is prefixed with these two '*' bytes, and the reply is expected to
            // begin with them too.
            stars = new byte[COUNT_STAR];
            for(int i = 0; i < COUNT_STAR; i++)
                stars[i] = 42; //*
        }
        public void Close()
        {
            // The stream is dropped first, so a SendCommand blocked in Read sees null and returns
            // null.
            if (networkStream != null)
            {
                networkStream.Close();
                networkStream.Dispose();
                networkStream = null;
            }
            if (IsConnected)
                client.Close();
        }
        /// <summary>
        /// Возвращает состояние соединения.
        /// </summary>
        public Boolean IsConnected
        {
            get
            {
                try
                {
                    if (client == null)
                        return false;
                    return client.Connected;
                }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Отправляет команду на слейв устройство.
        /// </summary>
        /// <param name="cmd">Послыаемые байты.</param>
        /// <returns>Ответ в виде массива байт. 
        /// Если соединение потеряно в процессе приема, то вернётся null.
        /// </returns>
        private NetworkStream networkStream = null;
        /// <summary>
        /// The reply is read in 64-byte pieces until the checker accepts it, the link drops, or
        /// COUNT_STAR passes end. Returns null if Close runs while a read is waiting.
        /// </summary>
        public Byte[] SendCommand(Byte[] cmd, IDataReceiveChecker checker, int timeout)
        {
            byte[] buff = new byte[64];
            int readCount, i, pass;
            List<Byte> readData = new List<byte>();
            if (networkStream == null)
                networkStream = client.GetStream();
            networkStream.ReadTimeout = timeout;
            //Отправляем звёздочки.
            networkStream.Write(stars, 0, stars.Length);
            //Отправляем команду.
            networkStream.Write(cmd, 0, cmd.Length);
            //Читаем входные данные.
            // ##########################################################################
            // Чтение данных, частями по несколько байт,
            // чтение заканчиваем либо по кол-ву повторений,
            // либо по прочтению всей порции (буфер не заполнен полностью),
            // а проверка на окончание производится на каждой порции данных.
            // ##########################################################################
            for (pass = 0; pass < COUNT_STAR && IsConnected && !checker.IsFinishedReceive(readData); pass++)
            {
                // Every pass after the first pauses for 500 ms to let more of the reply arrive.
                if (pass != 0)
                {
                    //Если это первая итерации, то данный блок кода не актуален.
                    Thread.Sleep(500);
                }
                do
                {
                    try
                    {
                        if(networkStream != null)
                            readCount = networkStream.Read(buff, 0, 64);
                        else
                        {
                            readCount = 0;
                            readData.Clear();
                        }
                    }
                    catch { readCount = 0; if(networkStream == null) {readData.Clear(); return null; }} //возможен вызов метода закрытия соединения при ожидании данных.
                    // A full 64-byte read means more data may already be waiting, so reading
                    // continues in the same pass.
                    if (readCount == 64)
                        readData.AddRange(buff); //делает именно AddRange(byte[])
                    else
                    {
                        for (i = 0; i < readCount; i++)
                            readData.Add(buff[i]);
                    }
                } while (readCount == 64 && IsConnected && !checker.IsFinishedReceive(readData) );
            }
            // Leading '*' bytes are stripped. If the reply does not start with them, it is cleared
            // and an empty array is returned. Replies of 2 bytes or fewer are returned unchanged.
            if (readData.Count > stars.Length)
            {
                for(i = 0; i < stars.Length; i++)
                    if (readData[0] == stars[i])
                        readData.RemoveAt(0);
                    else
                    {
                        readData.Clear();
                        break;
                    }
            }
            return readData.ToArray();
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
        private void TraceWriteLine(String title, Byte[] bytes, Boolean showAll = false)
        {
            int len;
            var notAll = false;
            // Shows at most 15 bytes unless showAll is set.
            if (showAll || bytes.Length <= 15)
            {
                len = bytes.Length;
                notAll = false;
            }
            else
            {
                len = 15;
                notAll = true;
            }
            Trace.Write(title + " : [");
            for (int i = 0; i < len; i++)
                Trace.Write(String.Format("{0:X2} ", bytes[i]));
            if (notAll)
                Trace.Write("...");
            Trace.WriteLine("]");
        }
    }
}
