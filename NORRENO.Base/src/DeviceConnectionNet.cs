/*
 * Talks to a device over TCP through a Client2 instance. The constructor stores the address and
 * port, and Open and Close pass straight to the client. SendAndRecieve sends a command and wraps
 * the reply as a Result plus bytes. GetExtraHeader reports the extra header size for this
 * transport.
 */
using System;
using NORRENO.Base.Net;

namespace NORRENO.Base
{
    /// <summary>
    /// Подключение к прибору через Ethernet
    /// </summary>
    public class DeviceConnectionNet : DeviceConnection
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="ip">IP-адрес</param>
        /// <param name="port">Порт</param>
        public DeviceConnectionNet(string ip, UInt16 port)
        {
            IP = ip;
            Port = port;
            Client = new Client2();
            // A null or empty address throws ArgumentNullException; the port value is not checked.
            if (String.IsNullOrEmpty(ip))
                throw new ArgumentNullException("ip");
        }

        /// <summary>
        /// IP-адресс для подключения
        /// </summary>
        public string IP { get; protected set; }

        /// <summary>
        /// Порт для подключения
        /// </summary>
        public UInt16 Port { get; protected set; }

        /// <summary>
        /// Returns 2 for TCP, where the serial connection returns 0.
        /// </summary>
        internal override Int32 GetExtraHeader()
        {
            return 2;
        }

        /// <summary>
        /// Клиентское подключение
        /// </summary>
        public Client2 Client { get; protected set; }

        /// <summary>
        /// Открыть подключение
        /// </summary>
        public override void Open()
        {
            Client.Open(IP, Port);
        }

        /// <summary>
        /// Закрыть подключение
        /// </summary>
        public override void Close()
        {
            Client.Close();
        }

        internal override Tuple<Result, byte[]> SendAndRecieve(Byte[] data, IDataReceiveChecker receiveChecker, int waitForAnswerTimeout)
        {
            // The client gets one second more than the caller asked for, so 3000 ms becomes 4000
            // ms; receiveChecker is handed on unchanged.
            byte[] answer = Client.SendCommand(data, receiveChecker, waitForAnswerTimeout + 1000);
            if (answer == null || answer.Length == 0)
            {
                return Tuple.Create(new Result(ResultType.ConnectionError), (Byte[])null);
            }
            // Replies shorter than four bytes count as connection errors, just like no reply. Any
            // longer reply is returned as Ok with no format check at this point.
            if (answer.Length < 0x4)
            {
                return Tuple.Create(new Result(ResultType.ConnectionError), (Byte[])null);
            }
            return Tuple.Create(new Result(ResultType.Ok), answer);
        }


        /// <summary>
        /// Строковое представление
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("TCP: '{0}', {1}", IP, Port);
        }
    }
}
