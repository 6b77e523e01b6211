/*
 * Requests one page of fault-current events and parses the reply into Record objects. The request
 * carries the page number as two bytes. The 144-byte answer holds the page, a record count and up
 * to five 28-byte records (4 + 5 × 28 = 144). Each Record decodes sequence and sign bytes, four
 * signed phase currents widened to Int64, the fault phase, a packed type/direction byte and a
 * six-byte BCD time stamp. Callers read the results through Page, Count, Records or the integer
 * indexer after ConvertFromCommandFormat returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.ComponentModel;

namespace NORRENO.Base
{
public class FtuFieldEventFaultCurrent : FtuFieldBase
{
    protected const int LENGTH_ANSWER = 144;
    public const int RECORD_PER_PAGE = 5;

    private List<Record> lstRecords = new List<Record>();

    public enum FaultPhase : byte { [Description("Phase A")] PhaseA, [Description("Phase B")] PhaseB, [Description("Phase C")] PhaseC, [Description("Phase N")] PhaseN }
    public enum FaultType : byte { [Description("Permanent")] Permanent, [Description("Temporary")] Temporary, [Description("")] Other }
    public enum FaultDirection : byte { [Description("Forward")] Forward = 1, [Description("Reverse")] Reverse = 2, [Description("")] Other = 0 }

    public class Record
    {
        /// <summary>
        /// Layout from start: sequence (1), sign (1), reserved (2), phases A, B, C and N (4 each),
        /// fault phase (1), type (1), time stamp (6), 28 bytes in all.
        /// </summary>
        internal Record(byte[] data, int start)
        {
            Sequence = data[start];
            start += 1;
            Sign = data[start];
            start += 1;
            start += 2; // reserved

            PhaseA = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            PhaseB = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            PhaseC = WorkFunctions.ToLongLE_S(data, start);
            start += 4;
            PhaseN = WorkFunctions.ToLongLE_S(data, start);
            start += 4;

            // A byte above 3 becomes an enum value with no named member; no exception is raised.
            FaultPhase = (FaultPhase)data[start];
            start += 1;

            //0- permanent, 1- temporary
            byte type = data[start];
            start += 1;

            // Example: type byte 0x05 has low bits 01, giving Temporary, and bits 2-3 equal to 01,
            // giving Forward. Low bits 10 or 11 both map to Other.
            switch (type & 0x03)
            {
                case 0: FaultType = FaultType.Permanent; break;
                case 1: FaultType = FaultType.Temporary; break;
                default: FaultType = FaultType.Other; break;
            }

            switch ((type & 0x0C) >> 2) // 0- other, 1- forward, 2- reverse
            {
                case 1: FaultDirection = FaultDirection.Forward; break;
                case 2: FaultDirection = FaultDirection.Reverse; break;
                default: FaultDirection = FaultDirection.Other; break;
            }

            for (int i = 0; i < 6; i++)
            {
                // The converted values are written back into the caller's buffer, so after this
                // constructor those six bytes no longer hold what was received.
                data[i + start] = WorkFunctions.ConvertFromBCD(data[i + start]);
            }

            StringBuilder sb = new StringBuilder();
            // Builds "20YY/MM/DD hh:mm:ss" with each part zero-padded to two digits. The fixed
            // substring offsets below (0, 5, 8, 11, 14, 17) rely on this to pick out year, month,
            // day, hour, minute and second.
            sb.Append("20");                // year
            sb.Append(data[start].ToString("D2"));
            start += 1;
            sb.Append("/");                 // month
            sb.Append(data[start].ToString("D2"));
            start += 1;
            sb.Append("/");                 // day
            sb.Append(data[start].ToString("D2"));
            start += 1;
            sb.Append(" ");                 // hour
            sb.Append(data[start].ToString("D2"));
            start += 1;
            sb.Append(":");                 // minute
            sb.Append(data[start].ToString("D2"));
            start += 1;
            sb.Append(":");                 // second
            sb.Append(data[start].ToString("D2"));
            start += 1;

            string tempDateTime = sb.ToString();
            // An impossible value such as month 0 makes the DateTime constructor throw. The
            // exception reaches the catch in ConvertFromCommandFormat, and the whole parse returns
            // false.
            DateTime = new DateTime(int.Parse(tempDateTime.Substring(0, 4)), int.Parse(tempDateTime.Substring(5, 2)), int.Parse(tempDateTime.Substring(8, 2)), int.Parse(tempDateTime.Substring(11, 2)), int.Parse(tempDateTime.Substring(14, 2)), int.Parse(tempDateTime.Substring(17, 2)));
        }

        public byte Sequence { get; protected set; }
        public byte Sign { get; protected set; }
        public Int64 PhaseA { get; protected set; }
        public Int64 PhaseB { get; protected set; }
        public Int64 PhaseC { get; protected set; }
        public Int64 PhaseN { get; protected set; }
        public FaultPhase FaultPhase { get; protected set; }
        public FaultType FaultType { get; protected set; }
        public FaultDirection FaultDirection { get; protected set; }
        public DateTime DateTime { get; protected set; }
    }

    public FtuFieldEventFaultCurrent(ushort page)
        : base(Commands.GetEventFaultCurrent, Commands.Ok, LENGTH_ANSWER)
    {
        Page = page;
        // Count stays 0 and the record list stays empty until a reply is parsed.
        Count = 0;
    }

    protected override void GetCommandAdditional(List<byte> lst)
    {
        byte[] pageBytes = new byte[2];
        // Page is appended to the request as a two-byte value.
        WorkFunctions.ToArrayLE(Page, pageBytes, 0);
        lst.AddRange(pageBytes);
    }

    protected override bool ConvertFromCommandFormat(byte[] data, int start)
    {
        if (data.Length - start < LENGTH_ANSWER)
        {
            return false;
        }

        try
        {
            // Page is replaced by the page number echoed in the reply.
            Page = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            Count = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            lstRecords.Clear();
            // Count is not limited to RECORD_PER_PAGE; reading records past the end of the buffer
            // throws, which becomes a false result.
            for (int i = 0; i < Count; i++)
            {
                lstRecords.Add(new Record(data, start));
                start += 28;
            }
        }
        catch
        {
            // On failure, Page, Count and any records already added keep the values set during
            // this call.
            return false;
        }

        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
    }

    public ushort Page { get; protected set; }
    public ushort Count { get; protected set; }
    /// <summary>
    /// Each call returns a new array copied from the list.
    /// </summary>
    public Record[] Records { get { return lstRecords.ToArray(); } }
    public Record this[int index] { get { return lstRecords[index]; } }
}
}
