namespace NORRENO.Base.Fields.ModbusReading
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Lớp hiện thực chức năng đọc/ghi thông tin cấu hình trạng thái ReadingCell.
    /// </summary>
    public class CellState
    {
        #region Propety
        /// <summary>
        /// Lấy, thiết lập Act State.
        /// </summary>
        public ActState Act { get; set; }

        /// <summary>
        /// Lấy, thiết lập V/ Ln/Un.
        /// </summary>
        public VnV VnV { get; set; }

        /// <summary>
        /// Lấy, thiết lập Endian.
        /// </summary>
        public ByteOrder Endian { get; set; }
        #endregion

        #region Function public
        /// <summary>
        /// Chuyển đổi object từ command format sang dạng object.
        /// </summary>
        /// <param name="lstSource">List byte source.</param>
        /// <param name="start">Start index.</param>
        /// <returns>Number byte parse success.</returns>
        public int ConvertFromCommandFormat(ReadOnlyCollection<byte> lstSource, int start)
        {
            byte value = lstSource[start];

            // Bit 0 is Act, bits 1-2 VnV, bit 3 Endian; bits 4-7 are ignored. For 0x0D: Act 1, VnV
            // 2, Endian 1.
            this.Act = (ActState)(value & 0x01);
            this.VnV = (VnV)((value & 0x06) >> 1);
            this.Endian = (ByteOrder)((value & 0x08) >> 3);

            // Returns the index after the byte read, not a count.
            start += 1;

            return start;
        }

        /// <summary>
        /// Chuyển đổi object dạng object sang format của command.
        /// </summary>
        /// <param name="lstAppend">List byte to add result.</param>
        public void ConvertToCommandFormat(List<byte> lstAppend)
        {
            // Packs into the same bit layout that ConvertFromCommandFormat reads. Values wider
            // than their field spill into the next bits.
            byte tmp = 0;

            tmp |= (byte)this.Act;
            tmp |= (byte)(((byte)this.VnV) << 1);
            tmp |= (byte)(((byte)this.Endian) << 3);

            lstAppend.Add(tmp);
        }

        /// <summary>
        /// Copy from other instance.
        /// </summary>
        /// <param name="source">CellState source instance.</param>
        public void CopyFrom(CellState source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            this.Act = source.Act;
            this.VnV = source.VnV;
            this.Endian = source.Endian;
        }

        /// <summary>
        /// Copy to other instance.
        /// </summary>
        /// <param name="destination">CellState dest instance.</param>
        public void CopyTo(CellState destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            // Copying runs through CopyFrom, so both directions copy the same three properties.
            destination.CopyFrom(this);
        }
        #endregion

        #region Contructor
        /// <summary>
        /// Contructs a new CellState instance.
        /// </summary>
        public CellState()
        {

        }
        #endregion
    }
}
