/*
 * Builds the two request fields for sending firmware: a start packet, and a write packet for each
 * numbered block. Each carries a 512-byte Data array and declares an answer length of 0. Their
 * parse step returns true without reading the reply, so any reply content is accepted.
 */
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Начало передачи прошивки
    /// </summary>
    public class FtuFieldUploadProgramStart : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 0;

        public FtuFieldUploadProgramStart() : base(Commands.Ok, Commands.UploadFirmwareStart, LENGTH_ANSWER)
        {
            Data = new byte[512];
        }

        public byte[] Data { get; protected set; }

        #region FtuFieldBase

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // The request body is 516 bytes: two zeroed two-byte words written by
            // WorkFunctions.ToArrayLE, then the whole Data array.
            var bytes = new byte[2];
            WorkFunctions.ToArrayLE((ushort)0, bytes);
            lst.AddRange(bytes); // unused
            lst.AddRange(bytes); // unused
            lst.AddRange(Data);
        }

        #endregion
    }

    /// <summary>
    /// Передача отдельного блока прошивки
    /// </summary>
    public class FtuFieldUploadProgramWrite : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 0;

        public FtuFieldUploadProgramWrite(ushort partIndex) : base(Commands.Ok, Commands.UploadFirmwareWrite, LENGTH_ANSWER)
        {
            Data = new byte[512];
            PartIndex = partIndex;
        }

        public byte[] Data { get; protected set; }
        public ushort PartIndex { get; protected set; }

        #region FtuFieldBase

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // Uses the same 516-byte layout as the start packet, except that the first word holds
            // PartIndex. The buffer can be reused because AddRange copies its bytes into the list,
            // so for PartIndex 3 the first word is already in the list before the buffer is
            // overwritten with zero.
            var bytes = new byte[2];
            WorkFunctions.ToArrayLE(PartIndex, bytes);
            lst.AddRange(bytes);
            WorkFunctions.ToArrayLE((ushort)0, bytes);
            lst.AddRange(bytes); // unused
            lst.AddRange(Data);
        }

        #endregion
    }
}
