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
            PortDialoge = new PortDialoge();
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

        internal PortDialoge PortDialoge { get; private set; }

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

        internal override Tuple<Result, byte[]> SendAndRecieve(byte[] data, IDataReceiveChecker rceiveChecker, int wiatForAnswerTimeout)
        {
            PortDialoge pdg = PortDialoge;
            // The command is sent and the reply is collected apart from this call, so this method
            // has to poll the state to wait for it.
            pdg.SendCommand(data, rceiveChecker, wiatForAnswerTimeout);
            //ждем результата работы
            while (pdg.State == PortDialoge.ActionState.Work)
            {
                // Polls every 100 ms while the exchange is still in progress; there is no limit of
                // its own on this loop.
                Thread.Sleep(100);
            }
            //проверим ошибки
            if (pdg.GetError() != PortDialoge.Error.NoError && pdg.GetError() != PortDialoge.Error.TimeoutError)
            {
                pdg.ResetState();
                return Tuple.Create(new Result(ResultType.ConnectionError), (byte[])null);
            }
            //проверим полный пакет
            byte[] answer = pdg.GetAnswer();
            // The state is reset right after the answer is read, so the next command starts fresh
            // whatever the checks below decide.
            pdg.ResetState();
            if (answer.Length < 0x4)
            {
                pdg.ResetState();
                return Tuple.Create(new Result(ResultType.ConnectionError), (byte[])null);
            }
            //проверим таймаут
            if (pdg.GetError() == PortDialoge.Error.TimeoutError)
            {
                pdg.ResetState();
                return Tuple.Create(new Result(ResultType.ConnectionError), (byte[])null);
            }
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
