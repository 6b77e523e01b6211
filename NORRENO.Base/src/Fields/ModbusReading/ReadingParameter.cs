using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NORRENO.Base.Fields.ModbusReading
{
    /// <summary>
    /// Represents one parameter by format of 'ReadingCommands' ModBus command.
    /// </summary>
    public class ReadingParameter
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ReadingParameter()
        {
            // The array has 12 bytes but only the first 10 are read, written, copied or
            // serialized.
            Command = new byte[12];
            for (int i = 0; i < 10; i++)
            {
                this.Command[i] = 0;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets act status of the parameter. Some parameters do not support getting read
        /// so can not be asked from target.
        /// </summary>
        public ActState Act { get; set; }

        /// <summary>
        /// Gets or sets length of result.
        /// </summary>
        public byte ResponseLength { get; set; }

        /// <summary>
        /// Gets or sets index of start of ASK section in the result of all registers in the modbus.
        /// </summary>
        public byte ResponseAnswerStart { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the number in the result is signed or unsigned.
        /// </summary>
        public Signed ResponseAnswerSigned { get; set; }

        /// <summary>
        /// Gets or sets count of decimal place.
        /// </summary>
        public byte ResponseAnswerDecimalPlace { get; set; }

        /// <summary>
        /// Gets or sets length of asked data.
        /// </summary>
        public byte ResponseAnswerLength { get; set; }

        /// <summary>
        /// Gets or sets number of valid bytes in the 'Command' array.
        /// </summary>
        public byte CommandLength { get; set; }

        /// <summary>
        /// Gets bytes of the command string.
        /// </summary>
        public byte[] Command { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Parses ModBus-Command format of parameter and converts it to internal format.
        /// </summary>
        /// <param name="lstSource">source. One ModBus-Command string.</param>
        /// <param name="start">Index of start of parameter format.</param>
        /// <returns>index of end of parameter format.</returns>
        public int ConvertFromCommandFormat(ReadOnlyCollection<byte> lstSource, int start)
        {
            // checks data size.
            if (lstSource.Count < start + 16)
            {
                // One parameter is always 16 bytes: a flags byte, ResponseLength,
                // ResponseAnswerStart, a nibble byte, 10 command bytes and 2 trailing bytes.
                throw new FormatException("Index " + start.ToString() + ": There is not enough data");
            }

            // parses data.
            byte tmp = lstSource[start];
            start++; //1
            // Flags byte: bit 0 is Act, bits 4 to 6 the decimal place count (0 to 7), bit 7 the
            // sign flag; bits 1 to 3 are ignored.
            Act = (ActState)(tmp & 0x01);
            ResponseAnswerDecimalPlace = (byte)((tmp & 0x70) >> 4);
            ResponseAnswerSigned = (Signed)((tmp & 0x80) >> 7);

            ResponseLength = lstSource[start];
            start++; //2

            ResponseAnswerStart = lstSource[start];
            start++; //3

            tmp = lstSource[start];
            start++; //4
            // Low nibble is ResponseAnswerLength and high nibble CommandLength, so both are
            // limited to 0 to 15.
            ResponseAnswerLength = (byte)(tmp & 0x0F);
            CommandLength = (byte)((tmp & 0xF0) >> 4);

            for (int i = 0; i < 10; i++)
            {
                Command[i] = lstSource[start];
                start++; //5 + --> 14
            }

            // The two trailing bytes are skipped without being read; ConvertToCommandFormat always
            // writes them as zero.
            start += 2;
            return start;
        }

        /// <summary>
        /// Converts data from internal format to ModBus-Command format. The last added item is zero.
        /// </summary>
        /// <param name="lstAppend">destination. Appends data to this 'IList(Of Byte)'</param>
        public void ConvertToCommandFormat(List<byte> lstAppend)
        {
            byte tmp = 0;
            tmp |= (byte)Act;
            // The decimal place is masked to three bits, so a value above 7 loses its high bits,
            // e.g. 9 is written as 1.
            tmp |= (byte)((ResponseAnswerDecimalPlace & 0x07) << 4);
            tmp |= (byte)(((byte)ResponseAnswerSigned) << 7);
            lstAppend.Add(tmp);

            lstAppend.Add(ResponseLength);

            lstAppend.Add(ResponseAnswerStart);

            tmp = 0;
            // High nibble CommandLength, low nibble ResponseAnswerLength; e.g. 6 and 2 give 0x62.
            // Values above 15 are masked to their low four bits.
            tmp += (byte)(CommandLength & 0x0F);
            tmp <<= 4;
            tmp += (byte)(ResponseAnswerLength & 0x0F);
            lstAppend.Add(tmp);

            for (int i = 0; i < 10; i++)
            {
                lstAppend.Add(Command[i]);
            }

            // Two zero bytes pad the parameter to its fixed 16 bytes.
            lstAppend.Add(0);
            lstAppend.Add(0);
        }

        /// <summary>
        /// Copies data from 'source'.
        /// </summary>
        /// <param name="source">source source.</param>
        public void CopyFrom(ReadingParameter source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            Act = source.Act;
            ResponseLength = source.ResponseLength;
            ResponseAnswerStart = source.ResponseAnswerStart;
            ResponseAnswerLength = source.ResponseAnswerLength;
            ResponseAnswerSigned = source.ResponseAnswerSigned;
            ResponseAnswerDecimalPlace = source.ResponseAnswerDecimalPlace;
            CommandLength = source.CommandLength;

            // Only the 10 serialized command bytes are copied, matching the wire format.
            for (int i = 0; i < 10; i++)
            {
                Command[i] = source.Command[i];
            }
        }

        /// <summary>
        /// Copies data to 'destination'.
        /// </summary>
        /// <param name="destination">data destination.</param>
        public void CopyTo(ReadingParameter destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            destination.CopyFrom(this);
        }
        #endregion
    }
}
