/*
 * Holds the 24 per-phase measurement parameters and a status block that together make up one
 * 400-byte reading block, and converts that block to and from bytes. Reading first checks the
 * size, the marker 85 at offset 398 and an XOR checksum. It then hands consecutive 16-byte slices
 * to each ReadingParameter in a fixed order, ending with Status. Writing emits the same order,
 * pads with zeros, and appends the marker and a checksum; copying fills this cell's own parameter
 * objects one by one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NORRENO.Base.Fields.ModbusReading
{
    /// <summary>
    /// Represents a 400-Bytes response to 'ReadingCommands' command.
    /// </summary>
    public class ReadingCell
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReadingCell()
        {
            // Every parameter and Status is created up front because the parse and copy methods
            // fill existing objects in place rather than creating new ones.
            V1 = new ReadingParameter();
            V2 = new ReadingParameter();
            V3 = new ReadingParameter();
            I1 = new ReadingParameter();
            I2 = new ReadingParameter();
            I3 = new ReadingParameter();
            P1 = new ReadingParameter();
            P2 = new ReadingParameter();
            P3 = new ReadingParameter();
            Q1 = new ReadingParameter();
            Q2 = new ReadingParameter();
            Q3 = new ReadingParameter();
            S1 = new ReadingParameter();
            S2 = new ReadingParameter();
            S3 = new ReadingParameter();
            PF1 = new ReadingParameter();
            PF2 = new ReadingParameter();
            PF3 = new ReadingParameter();
            THDV1 = new ReadingParameter();
            THDV2 = new ReadingParameter();
            THDV3 = new ReadingParameter();
            THDI1 = new ReadingParameter();
            THDI2 = new ReadingParameter();
            THDI3 = new ReadingParameter();
            Status = new CellState();
        }

        #region Properties

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter V1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter V2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter V3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter I1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter I2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter I3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter P1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter P2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter P3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter Q1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter Q2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter Q3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter S1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter S2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter S3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter PF1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter PF2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter PF3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDV1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDV2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDV3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDI1 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDI2 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public ReadingParameter THDI3 { get; protected set; }

        /// <summary>
        /// Gets parameter.
        /// </summary>
        public CellState Status { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        /// Parses a 400-byte response.
        /// </summary>
        /// <param name="lstSource">Source. The '400-byte response that should be converted.</param>
        /// <param name="start">Index of start of 'ReadingCell' block.</param>
        /// <returns>Returns (current index + 400) of the source.</returns>
        public int ConvertFromCommandFormat(ReadOnlyCollection<byte> lstSource, int start)
        {
            // The whole block must be present before any byte is read, so a short buffer fails
            // before any parameter changes; for example, start 400 with 700 bytes throws.
            if (lstSource.Count < start + 400)
            {
                throw new FormatException("Index " + start.ToString() + ": There is not enough data.");
            }

            // Offset 398 holds the marker 85 and offset 399 holds the checksum byte, matching what
            // ConvertToCommandFormat writes.
            const int last_offset = 400 - 2;
            if (lstSource[start + last_offset] != 85)
            {
                throw new FormatException("Signature error.");
            }

            // The writer sets the last byte to the XOR of the first 399, so the XOR over all 400
            // is zero for an intact block. For example, if the first 399 XOR to 0x3A, the last
            // byte is 0x3A and 0x3A ^ 0x3A = 0.
            byte crc = 0;
            for (int i = 0; i < 400; i++)
            {
                crc ^= lstSource[start + i];
            }
            if (crc != 0)
            {
                throw new FormatException("CRC error.");
            }

            // Indexing must be respected. (V1, V2, V3, ..., Status)
            start = V1.ConvertFromCommandFormat(lstSource, start);
            // Like V1 before it, each parameter reads 16 bytes (4 header bytes, 10 command bytes
            // and 2 skipped) and returns the next offset, so V1 starts at 0, V2 at 16 and THDI3 at
            // 368.
            start = V2.ConvertFromCommandFormat(lstSource, start);
            start = V3.ConvertFromCommandFormat(lstSource, start);

            start = I1.ConvertFromCommandFormat(lstSource, start);
            start = I2.ConvertFromCommandFormat(lstSource, start);
            start = I3.ConvertFromCommandFormat(lstSource, start);

            start = P1.ConvertFromCommandFormat(lstSource, start);
            start = P2.ConvertFromCommandFormat(lstSource, start);
            start = P3.ConvertFromCommandFormat(lstSource, start);

            start = Q1.ConvertFromCommandFormat(lstSource, start);
            start = Q2.ConvertFromCommandFormat(lstSource, start);
            start = Q3.ConvertFromCommandFormat(lstSource, start);

            start = S1.ConvertFromCommandFormat(lstSource, start);
            start = S2.ConvertFromCommandFormat(lstSource, start);
            start = S3.ConvertFromCommandFormat(lstSource, start);

            start = PF1.ConvertFromCommandFormat(lstSource, start);
            start = PF2.ConvertFromCommandFormat(lstSource, start);
            start = PF3.ConvertFromCommandFormat(lstSource, start);

            start = THDV1.ConvertFromCommandFormat(lstSource, start);
            start = THDV2.ConvertFromCommandFormat(lstSource, start);
            start = THDV3.ConvertFromCommandFormat(lstSource, start);

            start = THDI1.ConvertFromCommandFormat(lstSource, start);
            start = THDI2.ConvertFromCommandFormat(lstSource, start);
            start = THDI3.ConvertFromCommandFormat(lstSource, start);

            // Status starts at offset 384, right after the 384 bytes taken by the 24 parameters.
            start = Status.ConvertFromCommandFormat(lstSource, start);

            // The 15 skipped bytes cover the 13 zero pad bytes, the marker and the checksum. The
            // result is the block start plus 400 only when Status takes one byte, which is the
            // space the 400-byte layout leaves for it.
            start += 15;

            // Callers can pass this value as start to parse the next block in the same buffer.
            return start;
        }

        /// <summary>
        /// Creates a command array from data.
        /// </summary>
        /// <param name="lstAppend">destination</param>
        public void ConvertToCommandFormat(List<byte> lstAppend)
        {
            // The block is built in a local list so the checksum covers only this block and not
            // whatever lstAppend already holds.
            var lst = new List<byte>();

            // Indexing must be respected. (V1, V2, V3, ..., Status)
            V1.ConvertToCommandFormat(lst);
            V2.ConvertToCommandFormat(lst);
            V3.ConvertToCommandFormat(lst);

            I1.ConvertToCommandFormat(lst);
            I2.ConvertToCommandFormat(lst);
            I3.ConvertToCommandFormat(lst);

            P1.ConvertToCommandFormat(lst);
            P2.ConvertToCommandFormat(lst);
            P3.ConvertToCommandFormat(lst);

            Q1.ConvertToCommandFormat(lst);
            Q2.ConvertToCommandFormat(lst);
            Q3.ConvertToCommandFormat(lst);

            S1.ConvertToCommandFormat(lst);
            S2.ConvertToCommandFormat(lst);
            S3.ConvertToCommandFormat(lst);

            PF1.ConvertToCommandFormat(lst);
            PF2.ConvertToCommandFormat(lst);
            PF3.ConvertToCommandFormat(lst);

            THDV1.ConvertToCommandFormat(lst);
            THDV2.ConvertToCommandFormat(lst);
            THDV3.ConvertToCommandFormat(lst);

            THDI1.ConvertToCommandFormat(lst);
            THDI2.ConvertToCommandFormat(lst);
            THDI3.ConvertToCommandFormat(lst);

            Status.ConvertToCommandFormat(lst);

            // Thirteen zero bytes pad the block so that, with Status writing one byte, the marker
            // lands at offset 384 + 1 + 13 = 398.
            for (int i = 0; i < 13; i++)
            {
                lst.Add(0);
            }
            lst.Add(85);

            // crc becomes the XOR of the 399 bytes so far; appending it makes the XOR of the whole
            // block zero, which the reader checks.
            byte crc = 0;
            for (int i = 0; i < lst.Count; i++)
            {
                crc ^= lst[i];
            }
            lst.Add(crc);

            // Nothing is added to lstAppend until the whole block is complete.
            lstAppend.AddRange(lst);
        }

        /// <summary>
        /// Copies data from source.
        /// </summary>
        /// <param name="source">source source</param>
        public void CopyFrom(ReadingCell source)
        {
            // A null source is rejected before any field is copied, so a failed call leaves this
            // cell unchanged.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Values go into this cell's existing ReadingParameter objects, including a copy of
            // each Command byte, so the two cells share no parameter objects.
            V1.CopyFrom(source.V1);
            V2.CopyFrom(source.V2);
            V3.CopyFrom(source.V3);

            I1.CopyFrom(source.I1);
            I2.CopyFrom(source.I2);
            I3.CopyFrom(source.I3);

            P1.CopyFrom(source.P1);
            P2.CopyFrom(source.P2);
            P3.CopyFrom(source.P3);

            Q1.CopyFrom(source.Q1);
            Q2.CopyFrom(source.Q2);
            Q3.CopyFrom(source.Q3);

            S1.CopyFrom(source.S1);
            S2.CopyFrom(source.S2);
            S3.CopyFrom(source.S3);

            PF1.CopyFrom(source.PF1);
            PF2.CopyFrom(source.PF2);
            PF3.CopyFrom(source.PF3);

            THDV1.CopyFrom(source.THDV1);
            THDV2.CopyFrom(source.THDV2);
            THDV3.CopyFrom(source.THDV3);

            THDI1.CopyFrom(source.THDI1);
            THDI2.CopyFrom(source.THDI2);
            THDI3.CopyFrom(source.THDI3);

            Status.CopyFrom(source.Status);
        }

        /// <summary>
        /// Copies data to destination.
        /// </summary>
        /// <param name="destination">data destination.</param>
        public void CopyTo(ReadingCell destination)
        {
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }

            // This is CopyFrom called from the source side, so the destination's objects are
            // filled in place rather than replaced.
            destination.CopyFrom(this);
        }
        #endregion
    }
}
