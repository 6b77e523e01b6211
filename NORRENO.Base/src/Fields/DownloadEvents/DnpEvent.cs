namespace NORRENO.Base.Fields.DownloadEvents {
    using System;
    using System.Text;


    /// <summary>
    /// One 32-byte event record read from a downloaded block. All fields are little-endian.
    /// </summary>
    public class DnpEvent
    {
        /// <summary>
        /// PointType
        /// </summary>
        public byte PointType { get; protected set; }

        /// <summary>
        /// Count
        /// </summary>
        public byte Count { get; protected set; }

        /// <summary>
        /// Mapped index
        /// </summary>
        public ushort Index { get; protected set; }

        /// <summary>
        /// Value
        /// </summary>
        public long Va { get; protected set; }

        /// <summary>
        /// Binary: non
        /// Analog / CounterInput: Value of Phase B
        /// </summary>
        public long Vb { get; protected set; }

        /// <summary>
        /// Binary: non
        /// Analog / CounterInput: Value of Phase C
        /// </summary>
        public long Vc { get; protected set; }

        /// <summary>
        /// Binary: non
        /// Analog / CounterInput: Value of Phase N
        /// </summary>
        public long Vn { get; protected set; }

        /// <summary>
        /// Binary: non
        /// Analog / CounterInput: Fault Sequence Number
        /// </summary>
        public byte Sequence { get; protected set; }


        /// <summary>
        /// Waveform type signature
        /// </summary>
        public byte Sign { get; protected set; }

        /// <summary>
        /// Event date and time
        /// </summary>
        public DateTime DateTime { get; protected set; }

        /// <summary>
        /// Command Source Byte
        /// </summary>
        public byte LocalRemote { get; protected set; }

        /// <summary>
        /// Fault Indicater:Permanent or Temporary
        /// used by convert for analog val
        /// </summary>
        public byte FaultPermanentOrTemporary { get; protected set; }

        /// <summary>
        /// Fault Direction
        /// used by convert for analog val
        /// </summary>
        public byte FaultDirection { get; protected set; }

        /// <summary>
        /// Event type byte
        /// </summary>
        public byte Etype { get; protected set; }


        public DnpEvent(byte[] data, int start)
        {
            if (data == null || data.Length == 0)
            {
                // The text given here becomes the parameter name, not the message, because it is
                // the only constructor argument.
                throw new ArgumentNullException("data is null or empty.");
            }
            // A record takes bytes start to start + 31. The last byte read is at start + 31, which
            // holds Sign.
            if (data.Length < start + 32)
            {
                throw new ArgumentException("'data' is small or 'start' is invalid.");
            }
            PointType = data[start];
            start++;
            Count = data[start];
            start++;
            Index = WorkFunctions.ToIntLE(data, start);
            start += 2;
            Va = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            try
            {
                // Milliseconds arrive as a 16-bit value. Taking it modulo 1000 keeps a bad value
                // within the valid range.
                ushort milliseconds = WorkFunctions.ToIntLE(data, start);
                start += 2;

                StringBuilder st = new StringBuilder();
                // The date and time bytes are BCD, from seconds up to year, so the hex text of
                // each byte is its decimal digits. For example, 0x23 becomes "23", giving the year
                // 2023. Only years 2000 to 2099 can be expressed.
                st.Append("20");
                st.Append(data[start + 5].ToString("X2"));
                st.Append("/");
                st.Append(data[start + 4].ToString("X2"));
                st.Append("/");
                st.Append(data[start + 3].ToString("X2"));
                st.Append(" ");
                st.Append(data[start + 2].ToString("X2"));
                st.Append(":");
                st.Append(data[start + 1].ToString("X2"));
                st.Append(":");
                st.Append(data[start + 0].ToString("X2"));
                start += 6;

                st.Append(" " + (milliseconds % 1000).ToString("D3"));


                string text = st.ToString();
                // Substring offsets follow the text "yyyy/MM/dd HH:mm:ss fff" built above.
                DateTime = new DateTime(int.Parse(text.Substring(0, 4)), int.Parse(text.Substring(5, 2)), int.Parse(text.Substring(8, 2)), int.Parse(text.Substring(11, 2)), int.Parse(text.Substring(14, 2)), int.Parse(text.Substring(17, 2)), int.Parse(text.Substring(20, 3)));
            }
            catch
            {
                // When a byte is not valid BCD or the date is impossible, the event gets
                // 1999-01-01 instead of making the whole record fail.
                DateTime = new DateTime(1999, 1, 1);
            }
            // One flag byte holds three fields: bits 0-1 are the source, bits 2-3 are permanent or
            // temporary, and bits 4-5 are the direction.
            LocalRemote = (byte)(data[start] & 0b_0000_0011);
            FaultPermanentOrTemporary = (byte)((data[start] & 0b_0000_1100) >> 2);
            FaultDirection = (byte)((data[start] & 0b_0011_0000) >> 4);
            start++;
            Etype = data[start];
            start++;
            Vb = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            Vc = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            Vn = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            Sequence = data[start];
            start++;
            Sign = data[start];
            
        }
    }
}
