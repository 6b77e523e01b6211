/*
 * Turns a downloaded byte buffer into search results, one for each 32-byte record, and then sorts
 * them. The public Parse walks the buffer and stops at the first all-zero record. For each record
 * it asks the private Parse to decode it through DnpEvent, check that it is a binary-input event
 * with a usable index, and classify its sign through WaveformTypeDetector. Any record that fails a
 * check throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SMAH1;

namespace NORRENO.Base.Fields.DownloadWaveforms
{
    /// <summary>
    /// Represents one 'SearchResult'
    /// </summary>
    public partial class SearchResult
    {
        /// <summary>
        /// Converts array of byte to 'Array of SearchResult'.
        /// </summary>
        /// <param name="data">Source</param>
        /// <returns></returns>
        public static SearchResult[] Parse(byte[] data)
        {
            List<SearchResult> lst = new List<SearchResult>();

            // An empty buffer yields an empty array. A length that is not a multiple of 32 leaves
            // a short tail record, and the private Parse throws on it.
            for (int i = 0; i < data.Length; i += 32)
            {
                SearchResult sr = Parse(data, i);
                if (sr == null)
                {
                    break;
                }
                // The buffer position is recorded before sorting so it can break ties in the sort
                // and still identify the record afterwards; for example, offset 96 gives row 3.
                sr.RowIndex = i / 32;
                lst.Add(sr);
            }

            return lst
                .OrderBy(a => a.Type)
                .ThenBy(a => a.DateTime)
                .ThenBy(a => a.RowIndex)
                .ToArray();

        }

        private static SearchResult Parse(byte[] data, int start)
        {
            if ((data == null) || (data.Length == 0))
            {
                throw new ArgumentNullException("data is null or empty.");
            }

            if (data.Length < start + 32)
            {
                throw new ArgumentException("'data' is small or 'start' is invalid.");
            }

            SearchResult result = new SearchResult();
            result.data = new byte[32];
            Array.Copy(data, start, result.data, 0, 32);

            // An all-zero record marks the end of the used entries, and returning null tells the
            // caller to stop.
            bool allZero = true;
            for (int i = 0; i < 32; i++)
            {
                allZero &= data[start + i] == 0;
            }
            if (allZero)
            {
                return null;
            }

            Fields.DownloadEvents.DnpEvent evnt = new Fields.DownloadEvents.DnpEvent(result.data, 0);

            // Frequency and Sampling are fixed values here and are not read from the record.
            result.Frequency = 50;
            result.Sampling = 64;
            result.DateTime = evnt.DateTime;
            result.Sign = evnt.Sign;

            byte pType = evnt.PointType;
            if ((pType < 193) || (pType > 195))
            {
                throw new Exception("Event is not Binary Input.");
            }

            if (evnt.Index == ushort.MaxValue)
            {
                throw new Exception("Event has invalid index. Please clear events.");
            }

            // Index is a position in the DigitalInputField list, not an enum value, so an index
            // past the end of the list throws.
            result.Field = EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields()[evnt.Index];
            result.Title = FtuFieldReadOnly.FieldInfoOf(result.Field).ItemTitle;
            result.Type = WaveformTypeDetector.Detect(result.Sign);

            if (result.Type == WaveformType.None)
            {
                throw new Exception("Event sign is not valid.");
            }

            return result;
        }
    }

    /// <summary>
    /// Provides 'WaveformType' of a 'Sign'.
    /// </summary>
    public static class WaveformTypeDetector
    {
        /// <summary>
        /// Detects 'WaveformType' of a 'Sign'
        /// </summary>
        /// <param name="sign">Source.</param>
        /// <returns>'WaveformType' of a 'Sign'.</returns>
        public static WaveformType Detect(byte sign)
        {
            // Example: sign 150 gives PQM, while 0 or anything above 200 gives None, which the
            // private Parse rejects.
            if ((sign >= 1) && (sign <= 100))
            {
                return WaveformType.Fault;
            }

            if ((sign >= 101) && (sign <= 200))
            {
                return WaveformType.PQM;
            }

            return WaveformType.None;
        }
    }
}
