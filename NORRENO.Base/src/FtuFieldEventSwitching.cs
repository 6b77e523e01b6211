/*
 * Requests one page of switching events and parses the reply into Record objects. Each record
 * holds an open/close flag, a local/remote flag and a BCD time stamp. The request carries the page
 * as two bytes, and the 44-byte answer holds page, count and up to five 8-byte records (4 + 5 × 8
 * = 44).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NORRENO.Base
{
public class FtuFieldEventSwitching : FtuFieldBase
{
    protected const int LENGTH_ANSWER = 44;
    public const int RECORD_PER_PAGE = 5;

    private List<Record> lstRecords = new List<Record>();

    public class Record
    {
        /// <summary>
        /// Record layout: close flag (1), local flag (1), time stamp (6), 8 bytes in all. Any
        /// non-zero flag byte counts as true.
        /// </summary>
        internal Record(byte[] data, int start)
        {
            //0- open, 1- close
            IsClose = data[start] != 0;
            start += 1;

            //0- remote, 1- local
            IsLocal = data[start] != 0;
            start += 1;

            for (int i = 0; i < 6; i++)
            {
                // The converted bytes are written back into the caller's buffer in place.
                data[i + start] = WorkFunctions.ConvertFromBCD(data[i + start]);
            }

            StringBuilder sb = new StringBuilder();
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
            // The time stamp text has the form "20YY/MM/DD hh:mm:ss". An out-of-range part throws
            // here, which makes ConvertFromCommandFormat return false.
            DateTime = new DateTime(int.Parse(tempDateTime.Substring(0, 4)), int.Parse(tempDateTime.Substring(5, 2)), int.Parse(tempDateTime.Substring(8, 2)), int.Parse(tempDateTime.Substring(11, 2)), int.Parse(tempDateTime.Substring(14, 2)), int.Parse(tempDateTime.Substring(17, 2)));
        }

        public bool IsClose { get; protected set; }
        public bool IsLocal { get; protected set; }
        public DateTime DateTime { get; protected set; }
    }

    public FtuFieldEventSwitching(ushort page)
        : base(Commands.GetEventSwitching, Commands.Ok, LENGTH_ANSWER)
    {
        Page = page;
        Count = 0;
    }

    protected override void GetCommandAdditional(List<byte> lst)
    {
        byte[] pageBytes = new byte[2];
        WorkFunctions.ToArrayLE(Page, pageBytes, 0);
        lst.AddRange(pageBytes);
    }

    protected override bool ConvertFromCommandFormat(byte[] data, int start)
    {
        // All 44 bytes are required even when the reply holds fewer than five records.
        if (data.Length - start < LENGTH_ANSWER)
        {
            return false;
        }

        try
        {
            Page = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            Count = WorkFunctions.ToIntLE(data, start);
            start += sizeof(UInt16);

            lstRecords.Clear();
            // Count comes from the reply unchecked; reading past the buffer throws and is caught
            // below.
            for (int i = 0; i < Count; i++)
            {
                lstRecords.Add(new Record(data, start));
                // Each record takes 8 bytes.
                start += 8;
            }
        }
        catch
        {
            // Records added before the failure stay in the list.
            return false;
        }

        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
    }

    public ushort Page { get; protected set; }
    public ushort Count { get; protected set; }
    public Record[] Records { get { return lstRecords.ToArray(); } }
    public Record this[int index] { get { return lstRecords[index]; } }
}
}
