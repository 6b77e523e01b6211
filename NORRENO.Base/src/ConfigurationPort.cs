/*
 * Holds the serial line settings that PortDialoge.Open and PortDialoge2.Open copy onto a
 * SerialPort before opening it. Clone returns a new instance carrying the same five values.
 */
using System.IO.Ports;

namespace NORRENO.Base
{
    internal class ConfigurationPort
    {
        /// <summary>
        /// Defaults are RTS handshake, no parity, one stop bit, 115200 baud and 8 data bits.
        /// </summary>
        internal ConfigurationPort()
        {
            Handshake = Handshake.RequestToSend;
            Parity = Parity.None;
            StopBits = StopBits.One;
            BaudRate = 115200;
            DataBits = 8;
        }

        #region Fields
        public Handshake Handshake { get; set; }

        public Parity Parity { get; set; }

        public StopBits StopBits { get; set; }

        public int BaudRate { get; set; }

        public int DataBits { get; set; }
        #endregion

        ConfigurationPort Clone()
        {
            return new ConfigurationPort
            {
                Handshake = this.Handshake,
                Parity = this.Parity,
                StopBits = this.StopBits,
                BaudRate = this.BaudRate,
                DataBits = this.DataBits
            };
        }
    }
}
