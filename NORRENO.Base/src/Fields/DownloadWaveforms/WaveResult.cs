/*
 * Assembles a current and voltage waveform from ten downloaded parts, and stores it in or restores
 * it from a binary file. Build takes the time, title, field and type from a SearchResult and
 * checks that all parts agree and are numbered 0 to 9. It then interleaves their samples into
 * 1280-sample buffers and trims them to the First..End window. Save writes a signature, a version,
 * a timestamp, the metadata and both channels as little-endian integers. Load reads the same
 * layout back and rebuilds Title from Field, and both methods report failure as false or null
 * rather than throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using SMAH1;
using System.Globalization;
using NORRENO.Base.Fields.DownloadEvents;

namespace NORRENO.Base.Fields.DownloadWaveforms
{
    /// <summary>
    /// Represents waveform data of 'Voltage' and 'Current'.
    /// </summary>
    public class WaveResult
    {
        #region Properties

        /// <summary>
        /// Gets 'DateTime'.
        /// </summary>
        public DateTime DateTime { get; protected set; }

        /// <summary>
        /// Gets 'Title'.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets 'Field'.
        /// </summary>
        public FtuFieldReadOnly.DigitalInputField Field { get; protected set; }

        /// <summary>
        /// Gets 'Type'.
        /// </summary>
        public WaveformType Type { get; protected set; }

        /// <summary>
        /// Gets 'Voltage'. It is reconstructed from 'Current Vx', 'Voltage Vx' of 'FTU<->PC' commands.
        /// </summary>
        public int[] Voltage { get; protected set; }

        /// <summary>
        /// Gets 'Current'. It is reconstructed from 'Current Vx', 'Voltage Vx' of 'FTU<->PC' commands.
        /// </summary>
        public int[] Current { get; protected set; }

        /// <summary>
        /// Gets 'Count Of Pre'. It is reconstructed from 'Current Vx', 'Voltage Vx' of 'FTU<->PC' commands.
        /// </summary>
        public int CountOfPre { get; protected set; }

        /// <summary>
        /// Gets 'Sampling'. This property is used for extracting 'Samaples / Cycle' value from data.
        /// </summary>
        public byte Sampling { get; protected set; }

        /// <summary>
        /// Gets 'Frequency'. This property is used for extracting 'Samaples / Cycle' value from data.
        /// </summary>
        public byte Frequency { get; protected set; }
        #endregion

        /// <summary>
        /// Prevents a default instance of the <see cref="WaveResult"/> class from being created.
        /// </summary>
        protected WaveResult()
        { }

        #region Methods

        /// <summary>
        /// Builds a 'WaveResult' class from data. This function extracts informations about current
        /// and voltage waveforms.
        /// </summary>
        /// <param name="ftus">Parts of the downloaded waveform.</param>
        /// <param name="info">informations. This parameter is used for extracting 'Date Time' and 'Type', ...</param>
        /// <returns>The built waveform result.</returns>
        public static WaveResult Build(FtuDownloadWaveformDataResult[] ftus, SearchResult info)
        {
            // info must not be null, because it is read before any check on ftus.
            WaveResult ret = new WaveResult();
            ret.DateTime = info.DateTime;
            ret.Title = info.Title;
            ret.Field = info.Field;
            ret.Type = info.Type;

            if (ftus == null)
            {
                throw new ArgumentNullException("ftus");
            }

            if (ftus.Length != 10)
            {
                throw new ArgumentException("ftus");
            }

            // Sorting by Part lets the loop below require that position i holds part i, so parts
            // may arrive in any order but none may be missing or repeated.
            ftus = ftus
                .OrderBy(a => a.Part)
                .ToArray();

            int i;
            // Every part is compared with part 0, so one mismatched header value in any part
            // rejects the whole set.
            for (i = 0; i < 10; i++)
            {
                if (ftus[i].Sign != ftus[0].Sign)
                {
                    throw new ArgumentException("The 'Sign' are not the same.");
                }

                if (ftus[i].First != ftus[0].First)
                {
                    throw new ArgumentException("The 'First' are not the same.");
                }

                if (ftus[i].End != ftus[0].End)
                {
                    throw new ArgumentException("The 'End' are not the same.");
                }

                if (ftus[i].Border != ftus[0].Border)
                {
                    throw new ArgumentException("The 'Border' are not the same.");
                }

                if (ftus[i].Sampling != ftus[0].Sampling)
                {
                    throw new ArgumentException("The 'Sampling' are not the same.");
                }

                if (ftus[i].Frequency != ftus[0].Frequency)
                {
                    throw new ArgumentException("The 'Frequency' are not the same.");
                }

                if (ftus[i].Part != i)
                {
                    throw new ArgumentException("The 'Parts' are not consecutive.");
                }
            }
            int count = ftus[0].End - ftus[0].First + 1;

            if ((i < 6) || (i % 2 != 0))
            {
                throw new ArgumentException("Invalid 'End' and 'First'.");
            }
            byte sampling = ftus[0].Sampling;
            byte half = (byte)(sampling / 2);

            int[] voltage = new int[1280];
            int[] current = new int[1280];

            for (i = 0; i < 10; i++)
            {
                for (int k = 0; k < 4; k++)
                {
                    // With Sampling 64, half is 32, so part 2, block 1 lands at 2*128 + 32 = 288
                    // and takes voltage from Data[64..95] and current from Data[96..127]; four
                    // blocks of 32 fill the part's 128 slots. The current offset stays at 32
                    // whatever Sampling is.
                    int index = (i * 128) + (k * half);
                    Array.Copy(ftus[i].Data, (k * sampling), voltage, index, half);
                    Array.Copy(ftus[i].Data, (k * sampling) + 32, current, index, half);
                }
            }

            // First and End count in units of half, so with First 4, End 38 and half 32 the result
            // skips 128 samples and keeps 1088.
            count = ftus[0].First * half;
            i = ftus[0].End * half;
            // If End*half exceeds 1280, Take returns only the samples that remain, and an End
            // below First gives empty arrays.
            ret.Voltage = voltage.Skip(count).Take(i - count).ToArray();
            ret.Current = current.Skip(count).Take(i - count).ToArray();
            ret.Sampling = sampling;
            ret.Frequency = ftus[0].Frequency;
            // The pre-count runs from the trimmed start up to unit 30; with First 4 and half 32 it
            // is 26 * 32 = 832.
            ret.CountOfPre = (30 - ftus[0].First) * half;
            return ret;
        }

        /// <summary>
        /// Saves to file.
        /// </summary>
        /// <param name="filename">Filename.</param>
        /// <returns>'True' if successfully completed.</returns>
        public bool Save(string filename)
        {
            // Any exception inside this block, including the size check, becomes a false return.
            try
            {
                // The existing file is removed before the new data is built, so a failure after
                // this point leaves no file at that path.
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }

                byte[] sig = Encoding.ASCII.GetBytes(Signature);
                byte[] ver = Encoding.ASCII.GetBytes(Version);
                byte[] ar2 = new byte[2];
                byte[] ar4 = new byte[4];

                // The capacity equals the exact final size: 4 bytes per sample for both channels,
                // 17 header bytes after the version text, plus the signature and version bytes.
                List<byte> data = new List<byte>(Voltage.Length * 2 * 4 + 4 + 2 + 11 + sig.Length + ver.Length);
                data.AddRange(sig);
                data.AddRange(ver);

                GregorianCalendar cal = new GregorianCalendar();

                // The year takes two little-endian bytes, and the month, day, hour, minute and
                // second take one byte each, all read through a Gregorian calendar; milliseconds
                // are dropped.
                WorkFunctions.ToArrayLE((ushort)cal.GetYear(DateTime), ar2, 0);
                data.AddRange(ar2);
                data.Add((byte)cal.GetMonth(DateTime));
                data.Add((byte)cal.GetDayOfMonth(DateTime));
                data.Add((byte)cal.GetHour(DateTime));
                data.Add((byte)cal.GetMinute(DateTime));
                data.Add((byte)cal.GetSecond(DateTime));

                // Field and Type are cast to ushort, as are CountOfPre and the sample count below,
                // so the layout gives each of these values two bytes.
                WorkFunctions.ToArrayLE((ushort)Field, ar2, 0);
                data.AddRange(ar2);
                WorkFunctions.ToArrayLE((ushort)Type, ar2, 0);
                data.AddRange(ar2);
                data.Add(Sampling);
                data.Add(Frequency);
                WorkFunctions.ToArrayLE((ushort)CountOfPre, ar2, 0);
                data.AddRange(ar2);
                // Only the length of Voltage is written. Current is expected to match it; if it
                // does not, the size check fails and Save returns false.
                WorkFunctions.ToArrayLE((ushort)Voltage.Length, ar2, 0);
                data.AddRange(ar2);
                foreach (int sample in Voltage)
                {
                    // Each sample becomes four signed little-endian bytes, with all voltage
                    // samples first and all current samples after them.
                    WorkFunctions.ToArrayLE_S(sample, ar4, 0);
                    data.AddRange(ar4);
                }
                foreach (int sample in Current)
                {
                    WorkFunctions.ToArrayLE_S(sample, ar4, 0);
                    data.AddRange(ar4);
                }

                // E.g. 1088 samples give 1088 * 8 + 17 + 16 + 2 = 8739 bytes.
                if (data.Count != Voltage.Length * 2 * 4 + 4 + 2 + 11 + sig.Length + ver.Length)
                {
                    throw new Exception("Something error (in save)!");
                }
                System.IO.File.WriteAllBytes(filename, data.ToArray());
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both strings are written as ASCII at the start of every file and compared byte for byte
        /// by Load, so changing either one makes earlier files load as null.
        /// </summary>
        static string Signature = @"NORRENO-Waveform";
        static string Version = "V1";

        /// <summary>
        /// Loads from file.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>'Null'  if failed.</returns>
        public static WaveResult Load(string filename)
        {
            // index is the read cursor, and each field advances it by that field's size in the
            // layout Save writes.
            int index = 0;

            WaveResult result = new WaveResult();
            try
            {
                if (!System.IO.File.Exists(filename))
                {
                    return null;
                }

                // A read past the end of a short file, or an invalid date, throws and is caught
                // below, giving null.
                byte[] data = System.IO.File.ReadAllBytes(filename);
                byte[] sig = Encoding.ASCII.GetBytes(Signature);
                byte[] ver = Encoding.ASCII.GetBytes(Version);

                for (int i = 0; i < sig.Length; i++)
                {
                    if (sig[i] != data[index])
                    {
                        return null;
                    }

                    index++;
                }

                for (int i = 0; i < ver.Length; i++)
                {
                    if (ver[i] != data[index])
                    {
                        return null;
                    }

                    index++;
                }

                int year = WorkFunctions.ToIntLE(data, index);
                int month = data[index + 2];
                int day = data[index + 3];
                int hour = data[index + 4];
                int min = data[index + 5];
                int sec = data[index + 6];
                // Milliseconds are zero because Save stores whole seconds only.
                result.DateTime = new DateTime(year, month, day, hour, min, sec, 0, new GregorianCalendar());
                index += 7;

                result.Field = (FtuFieldReadOnly.DigitalInputField)(WorkFunctions.ToIntLE(data, index));
                index += 2;
                result.Type = (WaveformType)(WorkFunctions.ToIntLE(data, index));
                index += 2;
                // Title is not stored in the file and is looked up again from Field.
                result.Title = FtuFieldReadOnly.FieldInfoOf(result.Field).ItemTitle;
                result.Sampling = data[index];
                index++;
                result.Frequency = data[index];
                index++;
                result.CountOfPre = WorkFunctions.ToIntLE(data, index);
                index += 2;
                int length = WorkFunctions.ToIntLE(data, index);
                index += 2;

                // The total size must match the header arithmetic exactly; for example, length 100
                // requires 800 + 17 + 18 = 835 bytes, and any extra or missing byte rejects the
                // file.
                if (data.Length != length * 2 * 4 + 4 + 2 + 11 + sig.Length + ver.Length)
                {
                    throw new Exception("Something error (in load)!");
                }

                result.Voltage = new int[length];
                for (int i = 0; i < length; i++)
                {
                    // Each sample is read back as a signed 4-byte value and narrowed to int,
                    // reversing the writes in Save.
                    result.Voltage[i] = (int)(WorkFunctions.ToLongLE_S(data, index));
                    index += 4;
                }

                result.Current = new int[length];
                for (int i = 0; i < length; i++)
                {
                    result.Current[i] = (int)(WorkFunctions.ToLongLE_S(data, index));
                    index += 4;
                }
            }
            catch
            {
                return null;
            }
            return result;
        }
        #endregion
    }
}
