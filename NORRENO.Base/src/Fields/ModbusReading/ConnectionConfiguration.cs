namespace NORRENO.Base.Fields.ModbusReading
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Lớp hiện thực chức năng đọc/ghi thông tin cấu hình thiết lập cổng kết nối Modbus Master.
    /// </summary>
    public class ConnectionConfiguration
    {
        #region Propety
        /// <summary>
        /// Lấy, thiết lập BaudRate.
        /// </summary>
        public BaudRate BaudRate { get; set; }

        /// <summary>
        /// Lấy, thiết lập Parity.
        /// </summary>
        public Parity Parity { get; set; }

        /// <summary>
        /// Lấy, thiết lập StopBits.
        /// </summary>
        public StopBits StopBits { get; set; }

        /// <summary>
        /// Lấy, thiết lập nubmer DataBits.
        /// </summary>
        public byte DataBits { get; set; }
        #endregion

        #region Function public
        /// <summary>
        /// Chuyển đổi object từ command format sang dạng object.
        /// </summary>
        /// <param name="lstSource">List out.</param>
        /// <param name="start">Start index.</param>
        /// <returns>Number byte parse success.</returns>
        public int ConvertFromCommandFormat(ReadOnlyCollection<byte> lstSource, int start)
        {
            // Needs four bytes from start: baud rate, parity, stop bits and data bits, in that
            // order.
            if (lstSource.Count < start + 4)
            {
                throw new FormatException("Index " + start.ToString() + ": There is not enough data");
            }

            this.BaudRate = (BaudRate)lstSource[start];
            start++;
            this.Parity = (Parity)lstSource[start];
            start++;
            this.StopBits = (StopBits)lstSource[start];
            start++;
            this.DataBits = lstSource[start];
            start++;

            // Returns the index after the four bytes, not the count parsed.
            return start;
        }

        /// <summary>
        /// Chuyển đổi object dạng object sang format của command.
        /// </summary>
        /// <param name="lstAppend">List byte to add result</param>
        public void ConvertToCommandFormat(List<byte> lstAppend)
        {
            // One byte each, in the same order ConvertFromCommandFormat reads; enum values above
            // 255 are truncated.
            lstAppend.Add((byte)this.BaudRate);
            lstAppend.Add((byte)this.Parity);
            lstAppend.Add((byte)this.StopBits);
            lstAppend.Add(this.DataBits);
        }

        /// <summary>
        /// Copy từ instance khác.
        /// </summary>
        /// <param name="source">ConnectionConfiguration source instance.</param>
        public void CopyFrom(ConnectionConfiguration source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.BaudRate = source.BaudRate;
            this.Parity = source.Parity;
            this.StopBits = source.StopBits;
            this.DataBits = source.DataBits;
        }

        /// <summary>
        /// Copy đến instance khác.
        /// </summary>
        /// <param name="destination">ConnectionConfiguration dest instance.</param>
        public void CopyTo(ConnectionConfiguration destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            // Copying runs through CopyFrom, so both directions copy the same four properties.
            destination.CopyFrom(this);
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Contructs a new ConnectionConfiguration instance.
        /// </summary>
        public ConnectionConfiguration()
        {
            // Defaults: 115200 baud, no parity, one stop bit, 8 data bits.
            this.BaudRate = BaudRate._115200;
            this.Parity = Parity.None;
            this.StopBits = StopBits.One;
            this.DataBits = 8;
        }
        #endregion
    }
}
