using System;
using System.IO.Ports;
using System.Threading;

namespace NORRENO.Base
{
    /// <summary>
    /// Подключение к прибору через последовательный порт RS232 и дальше
    /// </summary>
    public class DeviceConnectionSerial : DeviceConnection
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="port">Имя порта</param>
        public DeviceConnectionSerial(string port)
        {
            Port = port;
            PortDialoge = new PortDialoge2();
            // The port always runs at 38400 baud, 8 data bits, no parity, one stop bit and no
            // handshake.
            ConfigurationPort = new ConfigurationPort()
            {
                Handshake = Handshake.None,
                Parity = Parity.None,
                StopBits = StopBits.One,
                BaudRate = 38400,
                DataBits = 8
            };
            // The check runs after the port objects are created.
            if (String.IsNullOrEmpty(port))
                throw new ArgumentNullException("port");
        }
        /// <summary>
        /// Имя порта
        /// </summary>
        public string Port { get; protected set; }

        internal PortDialoge2 PortDialoge { get; private set; }

        internal ConfigurationPort ConfigurationPort { get; private set; }

        internal override Int32 GetExtraHeader()
        {
            // Serial replies carry no extra bytes ahead of the frame.
            return 0;
        }

        /// <summary>
        /// Открыть подключение
        /// </summary>
        public override void Open()
        {
            PortDialoge.Open(Port, ConfigurationPort);
        }

        /// <summary>
        /// Закрыть подключение
        /// </summary>
        public override void Close()
        {
            PortDialoge.Close();
        }

        internal override Tuple<Result, byte[]> SendAndRecieve(byte[] data, IDataReceiveChecker receiveChecker, int waitForAnswerTimeout)
        {
            // PortDialoge2 reads the port itself: Mono never raises SerialPort.DataReceived, which
            // PortDialoge waits on.
            var res = PortDialoge.Send(data, receiveChecker, waitForAnswerTimeout);
            byte[] answer = res.Item1;
            //проверим ошибки, таймаут и полный пакет
            if (res.Item2 || res.Item3 || answer == null || answer.Length < 0x4)
                return Tuple.Create(new Result(ResultType.ConnectionError), (byte[])null);
            //все корректно!
            return Tuple.Create(new Result(ResultType.Ok), answer);
        }


        /// <summary>
        /// Строковое представление
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("Port: {0}", Port);
        }
    }
}
