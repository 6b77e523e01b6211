/*
 * Reads and writes a Modbus map file: a 14-byte ASCII signature, a 2-byte version, then the bytes
 * of a ConnectionConfiguration followed by those of a ReadingCell. Load checks the header and then
 * has each object parse its own part from a shared running index. Save appends the same parts in
 * the same order. Both methods report failure by returning false rather than throwing.
 */
namespace NORRENO.Base.File
{
    using Fields.ModbusReading;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Work with save/load modbus map.
    /// File format:
    /// Sinature = "NORRENO-Modbus"(14 bytes)
    /// Version = "V1"(2 byte)
    /// Data:
    /// ConnectionConfiguration 4 bytes.
    /// ReadingCell 400 bytes.
    /// </summary>
    public static class LoadSaveModbus
    {
        #region String
        /// <summary>
        /// Signature.
        /// </summary>
        private static string Signature = "NORRENO-Modbus";

        /// <summary>
        /// Version.
        /// </summary>
        private static string Version = "V1";
        #endregion

        #region Load/Save function
        /// <summary>
        /// Load from file name
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <param name="cc">ConnectionConfiguration.</param>
        /// <param name="rc">ReadingCell.</param>
        /// <returns>True if successful, else false.</returns>
        public static bool Load(string filename, ConnectionConfiguration cc, ReadingCell rc)
        {
            try
            {
                if (!File.Exists(filename))
                {
                    return false;
                }

                FileInfo fi = new FileInfo(filename);

                // This is only an upper bound, 404 + 14 + 2 = 420 bytes; shorter files pass here
                // and are rejected later.
                if (fi.Length > 404 + Signature.Length + Version.Length)
                {
                    return false;
                }

                // The bytes are wrapped read-only because both ConvertFromCommandFormat methods
                // take a ReadOnlyCollection.
                ReadOnlyCollection<byte> filedata = Array.AsReadOnly(File.ReadAllBytes(filename));

                byte[] sig = System.Text.Encoding.ASCII.GetBytes(Signature);
                byte[] ver = System.Text.Encoding.ASCII.GetBytes(Version);

                int indexStart = 0;

                #region Verity
                // Check signature
                for (int i = 0; i < sig.Length; i++)
                {
                    // A file shorter than the header makes this indexer throw, which the catch
                    // turns into false.
                    if (sig[i] != filedata[indexStart])
                    {
                        return false;
                    }

                    indexStart++;
                }

                // Check version
                for (int i = 0; i < ver.Length; i++)
                {
                    if (ver[i] != filedata[indexStart])
                    {
                        return false;
                    }

                    indexStart++;
                }
                #endregion

                // Each parser returns the index just past what it consumed, so the order must
                // match Save. The ConnectionConfiguration reads 4 bytes from offset 16 and throws
                // FormatException if fewer remain. cc is filled before rc parses, so it may
                // already hold file values when false is returned.
                indexStart = cc.ConvertFromCommandFormat(filedata, indexStart);
                indexStart = rc.ConvertFromCommandFormat(filedata, indexStart);

                // The parsers must end exactly at the end of the file, so trailing bytes also fail
                // the load.
                if (indexStart != fi.Length)
                {
                    return false;
                }
            }
            catch
            {
                // Any exception, including one from a null cc or rc, becomes false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Save to file name.
        /// </summary>
        /// <param name="filename">File path</param>
        /// <param name="cc">ConnectionConfiguration.</param>
        /// <param name="rc">ReadingCell.</param>
        /// <returns>True if successful, else false.</returns>
        public static bool Save(string filename, ConnectionConfiguration cc, ReadingCell rc)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                List<byte> data = new List<byte>();

                byte[] sig = System.Text.Encoding.ASCII.GetBytes(Signature);
                byte[] ver = System.Text.Encoding.ASCII.GetBytes(Version);

                data.AddRange(sig);
                data.AddRange(ver);

                // The connection bytes go before the reading-cell bytes, the order Load expects.
                cc.ConvertToCommandFormat(data);
                rc.ConvertToCommandFormat(data);

                File.WriteAllBytes(filename, data.ToArray());
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
