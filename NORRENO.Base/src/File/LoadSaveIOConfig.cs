namespace NORRENO.Base.File
{
    using SMAH1;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Work with save/load IO config file.
    /// File format: 
    /// Sinature = "NORRENO-IOConfig"(16 bytes)
    /// Version = "V1"(2 byte)
    /// Data = [function][option] 8x8 (64 bytes)
    /// </summary>
    public static class LoadSaveIOConfig
    {
        #region Options class
        /// <summary>
        /// Hàm thực thi tùy chọn đọc/ghi cấu hình IO.
        /// </summary>
        public class Options
        {
            #region Constructor
            /// <summary>
            /// Contructs a new LoadSaveIOConfig.Options instance.
            /// </summary>
            public Options()
            {
                this.Data = new FtuFieldIOConfig();
            }
            #endregion

            #region Property
            /// <summary>
            /// Lấy, thiết lập IO config.
            /// </summary>
            public FtuFieldIOConfig Data { get; set; }
            #endregion

            #region Function public
            /// <summary>
            /// Sanity test this instance.
            /// </summary>
            /// <returns>True if all is OK.</returns>
            public bool Validate()
            {
                return true;
            }
            #endregion
        }
        #endregion

        #region String
        /// <summary>
        /// Signature.
        /// </summary>
        private static string Signature = "NORRENO-IOConfig";

        /// <summary>
        /// Version.
        /// </summary>
        private static string Version = "V1";
        #endregion

        #region Load/Save function
        /// <summary>
        /// Load option from file name.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>Options if success, else null.</returns>
        public static Options Load(string filename)
        {
            Options option = new Options();

            try
            {
                if (!File.Exists(filename))
                {
                    return null;
                }

                FileInfo fi = new FileInfo(filename);

                // Minimum size is 64 data bytes plus 16 signature and 2 version bytes, 82 in all;
                // longer files are accepted and the extra bytes ignored.
                if (fi.Length < 64 + Signature.Length + Version.Length)
                {
                    return null;
                }

                byte[] data = File.ReadAllBytes(filename);

                byte[] sig = Encoding.ASCII.GetBytes(Signature);
                byte[] ver = Encoding.ASCII.GetBytes(Version);

                int indexStart = 0;

                for (int i = 0; i < sig.Length; i++)
                {
                    if (sig[i] != data[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                for (int i = 0; i < ver.Length; i++)
                {
                    if (ver[i] != data[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                foreach (FtuFieldIOConfig.Options o in EnumInfoBase<FtuFieldIOConfig.Options>.GetFields())
                {
                    foreach (FtuFieldIOConfig.Field f in EnumInfoBase<FtuFieldIOConfig.Field>.GetFields())
                    {
                        // Any nonzero byte reads as true.
                        option.Data[f, o] = data[GetIndex(f, o) + indexStart] > 0;
                    }
                }
            }
            catch
            {
                return null;
            }

            return option;
        }

        /// <summary>
        /// Save option to file name.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>True if success, else false.</returns>
        public static bool Save(string filename, Options options)
        {
            // This Validate always returns true, so the exception below is never thrown from here.
            if (!options.Validate())
            {
                // Thrown outside the try, so it reaches the caller instead of turning into false.
                throw new ArgumentException("Fill all in option.");
            }

            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                List<byte> data = new List<byte>();

                byte[] sig = Encoding.ASCII.GetBytes(Signature);
                byte[] ver = Encoding.ASCII.GetBytes(Version);

                // The 64-byte table is laid out 8 options by 8 fields, see GetIndex.
                byte[] ioConfig = new byte[64];

                foreach (FtuFieldIOConfig.Options o in EnumInfoBase<FtuFieldIOConfig.Options>.GetFields())
                {
                    foreach (FtuFieldIOConfig.Field f in EnumInfoBase<FtuFieldIOConfig.Field>.GetFields())
                    {
                        // Stored as 0 or 1, one byte per flag.
                        ioConfig[GetIndex(f, o)] = (byte)(options.Data[f, o] ? 1 : 0);
                    }
                }

                data.AddRange(sig);
                data.AddRange(ver);
                data.AddRange(ioConfig);

                File.WriteAllBytes(filename, data.ToArray());
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Function private
        /// <summary>
        /// Get index.
        /// </summary>
        /// <param name="f">FtuFieldIOConfig.Field instance.</param>
        /// <param name="o">FtuFieldIOConfig.Options instance.</param>
        /// <returns>Int index.</returns>
        private static int GetIndex(FtuFieldIOConfig.Field f, FtuFieldIOConfig.Options o)
        {
            // Option selects a row of 8, field a column. For option 2 and field 5 the index is
            // 2*8+5 = 21. Enum values must stay within 0..7 or entries collide or run past 64.
            return (int)o * 8 + (int)f;
        }
        #endregion
    }
}
