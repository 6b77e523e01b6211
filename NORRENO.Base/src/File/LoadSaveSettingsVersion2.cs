namespace NORRENO.Base.File
{
    using SMAH1;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Work with load save setting file.
    /// This class implement only for Version 2.
    /// </summary>
    public static class LoadSaveSettingsVersion2
    {
        #region Options class
        /// <summary>
        /// Hàm thực thi tùy chọn đọc/ghi file setting.
        /// </summary>
        public class Options
        {
            #region Contructor
            /// <summary>
            /// Contructs a new LoadSaveSettingsVersion2.Options instance.
            /// </summary>
            public Options()
            {
                this.System = new FtuFieldSettingSystem { CanChangeMultiParameter = true };
                this.IO = new FtuFieldSettingIO { CanChangeMultiParameter = true };
                this.PQM = new FtuFieldSettingPQM { CanChangeMultiParameter = true };
                this.Communication = new FtuFieldSettingCommunication { CanChangeMultiParameter = true };
                this.AnalogOutputG1 = new FtuFieldSettingAnalogOutput(Groups.Group1) { CanChangeMultiParameter = true };
                this.AnalogOutputG2 = new FtuFieldSettingAnalogOutput(Groups.Group2) { CanChangeMultiParameter = true };
                this.AnalogOutputG3 = new FtuFieldSettingAnalogOutput(Groups.Group3) { CanChangeMultiParameter = true };
                this.AnalogOutputG4 = new FtuFieldSettingAnalogOutput(Groups.Group4) { CanChangeMultiParameter = true };
            }
            #endregion

            #region Property
            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingSystem.
            /// </summary>
            public FtuFieldSettingSystem System { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingIO.
            /// </summary>
            public FtuFieldSettingIO IO { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingPQM.
            /// </summary>
            public FtuFieldSettingPQM PQM { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingCommunication.
            /// </summary>
            public FtuFieldSettingCommunication Communication { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingAnalogOutput (Group 1).
            /// </summary>
            public FtuFieldSettingAnalogOutput AnalogOutputG1 { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingAnalogOutput (Group 2).
            /// </summary>
            public FtuFieldSettingAnalogOutput AnalogOutputG2 { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingAnalogOutput (Group 3).
            /// </summary>
            public FtuFieldSettingAnalogOutput AnalogOutputG3 { get; set; }

            /// <summary>
            /// Lấy, thiết lập FtuFieldSettingAnalogOutput (Group 4).
            /// </summary>
            public FtuFieldSettingAnalogOutput AnalogOutputG4 { get; set; }
            #endregion

            #region function public

            /// <summary>
            /// Hàm kiểm tra hợp lệ của đối tượng.
            /// </summary>
            /// <returns>True if OK, else return false.</returns>
            public bool Validate()
            {
                return this.System != null
                    & this.IO != null
                    & this.PQM != null
                    & this.Communication != null
                    & this.AnalogOutputG1 != null
                    & this.AnalogOutputG2 != null
                    & this.AnalogOutputG3 != null
                    & this.AnalogOutputG4 != null;
            }
            #endregion
        }
        #endregion

        #region String
        /// <summary>
        /// Signature.
        /// </summary>
        private static string Signature = "NORRENO-Settings";

        /// <summary>
        /// Version.
        /// </summary>
        private static string Version = "V2";
        #endregion

        #region Load/Save function
        /// <summary>
        /// Load option from file name.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>Options if success, else null.</returns>
        public static Options Load(string filename)
        {
            Options data = new Options();

            try
            {
                if (!File.Exists(filename))
                {
                    return null;
                }

                FileInfo fi = new FileInfo(filename);

                // Size file (header + 8xword).
                if (fi.Length < 16 + Signature.Length + Version.Length)
                {
                    return null;
                }

                byte[] filedata = File.ReadAllBytes(filename);

                byte[] sig = Encoding.ASCII.GetBytes(Signature);
                byte[] ver = Encoding.ASCII.GetBytes(Version);
                List<ushort> lstLength = new List<ushort>();
                // This order must match Save: Communication comes last, after the four analog
                // output groups.
                FtuFieldBase[] lstFunction = new FtuFieldBase[]{
                    data.System,
                    data.IO,
                    data.PQM,
                    data.AnalogOutputG1,
                    data.AnalogOutputG2,
                    data.AnalogOutputG3,
                    data.AnalogOutputG4,
                    data.Communication,
                };

                int indexStart = 0;
                ushort totalLength = 0;

                // Check signature
                for (int i = 0; i < sig.Length; i++)
                {
                    if (sig[i] != filedata[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                // Check version
                for (int i = 0; i < ver.Length; i++)
                {
                    if (ver[i] != filedata[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                for (int i = 0; i < 8; i++)
                {
                    lstLength.Add(WorkFunctions.ToIntLE(filedata, indexStart));

                    // totalLength is ushort, so a sum over 65535 wraps and the size check
                    // below can pass; the final length check still rejects such a file.
                    totalLength += lstLength[lstLength.Count - 1];

                    indexStart += 2;
                }

                // Check number parameter to break more parameter.
                if (fi.Length < 16 + Signature.Length + Version.Length + totalLength)
                {
                    return null;
                }

                for (int i = 0; i < 8; i++)
                {
                    // Each section starts at the offset given by the stored lengths, not by how
                    // many bytes Load consumes.
                    lstFunction[i].Load(filedata, indexStart);

                    indexStart += lstLength[i];
                }

                // If the size of data load less than file.
                if (indexStart != fi.Length)
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Save option to file name.
        /// </summary>
        /// <param name="filename">File name.</param>
        /// <returns>True if success, else false.</returns>
        public static bool Save(string filename, Options options)
        {
            // Thrown outside the try, so a null field reaches the caller as an exception, not as
            // false.
            if (!options.Validate())
            {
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
                int sectionStart;
                int lengthSlot;

                byte[] tmp = new byte[2];

                WorkFunctions.ToArrayLE((ushort)0, tmp, 0);

                FtuFieldBase[] lstFunction = new FtuFieldBase[]{
                    options.System,
                    options.IO,
                    options.PQM,
                    options.AnalogOutputG1,
                    options.AnalogOutputG2,
                    options.AnalogOutputG3,
                    options.AnalogOutputG4,
                    options.Communication,
                };

                data.AddRange(sig);
                data.AddRange(ver);

                lengthSlot = data.Count;

                // Eight zero placeholders hold the section lengths until each section has been
                // written.
                foreach (var item in lstFunction)
                {
                    data.AddRange(tmp);
                }

                sectionStart = data.Count;

                foreach (var item in lstFunction)
                {
                    item.Save(data);

                    // Bytes this section added since sectionStart, stored little endian; sizes over
                    // 65535 wrap in the cast.
                    WorkFunctions.ToArrayLE((ushort)(data.Count - sectionStart), tmp, 0);

                    // Index of length field
                    data[lengthSlot] = tmp[0];
                    // Fills the next length slot, so slot order equals section order.
                    data[lengthSlot + 1] = tmp[1];

                    lengthSlot += 2;

                    sectionStart = data.Count;
                }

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
