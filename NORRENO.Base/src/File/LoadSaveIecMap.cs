namespace NORRENO.Base.File
{
    using Fields.IecMap;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Hàm thực thi file load save iec map.
    ///
    /// Signature NORRENO-IEC
    /// Version V1
    /// </summary>
    public class LoadSaveIecMap
    {
        /// <summary>
        /// Signature of file.
        /// </summary>
        private static string Signature = "NORRENO-IEC";

        /// <summary>
        /// Version of file.
        /// </summary>
        private static string Version = "V1";

        #region Properties

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu MSP.
        /// </summary>
        public ReadOnlyCollection<Cell> MSP { get; set; }

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu CSC.
        /// </summary>
        public ReadOnlyCollection<Cell> CSC { get; set; }

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu MME.
        /// </summary>
        public ReadOnlyCollection<Cell> MME { get; set; }

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu MIT.
        /// </summary>
        public ReadOnlyCollection<Cell> MIT { get; set; }

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu MDP.
        /// </summary>
        public ReadOnlyCollection<Cell> MDP { get; set; }

        /// <summary>
        /// Lấy, thiết lập giá trị hiệu chỉnh của các tín hiệu CDC.
        /// </summary>
        public ReadOnlyCollection<Cell> CDC { get; set; }

        /// <summary>
        /// Get set all Cell in by CellType.
        /// </summary>
        /// <param name="type">CellType</param>
        public ReadOnlyCollection<Cell> this[CellType type]
        {
            get
            {
                // The order of cases here matches the order Save writes the six blocks and Load
                // reads them back.
                switch (type)
                {
                    case CellType.MSP:
                        return this.MSP;
                    case CellType.CSC:
                        return this.CSC;
                    case CellType.MME:
                        return this.MME;
                    case CellType.MIT:
                        return this.MIT;
                    case CellType.MDP:
                        return this.MDP;
                    case CellType.CDC:
                        return this.CDC;
                    default:
                        // Any value outside the six known types throws, in both get and set.
                        throw new Exception("Not type detect!");
                }
            }
            set
            {
                switch (type)
                {
                    case CellType.MSP:
                        this.MSP = value;
                        break;
                    case CellType.CSC:
                        this.CSC = value;
                        break;
                    case CellType.MME:
                        this.MME = value;
                        break;
                    case CellType.MIT:
                        this.MIT = value;
                        break;
                    case CellType.MDP:
                        this.MDP = value;
                        break;
                    case CellType.CDC:
                        this.CDC = value;
                        break;
                    default:
                        throw new Exception("Not type detect!");
                }
            }
        }

        #endregion

        /// <summary>
        /// Contructs a new LoadSaveIecMap instance.
        /// </summary>
        public LoadSaveIecMap()
        {
            // All six collections share one empty read-only list, so a fresh instance saves six
            // zero counts and no cells.
            ReadOnlyCollection<Cell> tmp = new List<Cell>().AsReadOnly();
            this.MSP = tmp;
            this.CSC = tmp;
            this.MME = tmp;
            this.MIT = tmp;
            this.MDP = tmp;
            this.CDC = tmp;
        }

        #region Save/load function

        /// <summary>
        /// Save this object to file.
        /// </summary>
        /// <param name="filename">File path to save.</param>
        /// <returns>True if successful, else false.</returns>
        public bool Save(string filename)
        {
            try
            {
                // An existing file is deleted before writing, so a failed save leaves no file at
                // that path rather than the old one.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                List<ushort> lstLength = new List<ushort>();
                List<Cell> lstData = new List<Cell>();

                #region Add header and data
                // Add number cell
                lstLength.Add((ushort)this.MSP.Count);
                lstData.AddRange(this.MSP);

                // Add number cell
                lstLength.Add((ushort)this.CSC.Count);
                lstData.AddRange(this.CSC);

                // Add number cell
                lstLength.Add((ushort)this.MME.Count);
                lstData.AddRange(this.MME);

                // Add number cell
                lstLength.Add((ushort)this.MIT.Count);
                lstData.AddRange(this.MIT);

                // Add number cell
                lstLength.Add((ushort)this.MDP.Count);
                lstData.AddRange(this.MDP);

                // Add number cell
                lstLength.Add((ushort)this.CDC.Count);
                lstData.AddRange(this.CDC);
                #endregion

                byte[] sig = System.Text.Encoding.ASCII.GetBytes(Signature);
                byte[] ver = System.Text.Encoding.ASCII.GetBytes(Version);
                byte[] tmp = new byte[2];

                // Expected size: header, six 2-byte counts, then 12 bytes per cell. For
                // "NORRENO-IEC"+"V1" and 3 cells: 11+2+12+36 = 61 bytes.
                List<byte> dataSave = new List<byte>((lstLength.Count * 2) + (lstData.Count * 12) + sig.Length + ver.Length);

                // Add signature and version
                dataSave.AddRange(sig);
                dataSave.AddRange(ver);

                foreach (ushort count in lstLength)
                {
                    // Each count is stored little endian in two bytes, all six counts before any
                    // cell data.
                    WorkFunctions.ToArrayLE(count, tmp, 0);

                    dataSave.AddRange(tmp);
                }

                foreach (Cell cell in lstData)
                {
                    cell.Save(dataSave);
                }

                // Cell.Save must append exactly 12 bytes per cell; any other size makes the save
                // fail here instead of writing a file Load would reject.
                if (dataSave.Count != (lstLength.Count * 2) + (lstData.Count * 12) + sig.Length + ver.Length)
                {
                    throw new Exception("Something error (in save)!");
                }

                File.WriteAllBytes(filename, dataSave.ToArray());
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load this object from file.
        /// </summary>
        /// <param name="filename">File path to load.</param>
        /// <returns>LoadSaveIecMap instance.</returns>
        public static LoadSaveIecMap Load(string filename)
        {
            int indexStart = 0;
            LoadSaveIecMap result = new LoadSaveIecMap();

            try
            {
                if (!File.Exists(filename))
                {
                    return null;
                }

                byte[] fileData = File.ReadAllBytes(filename);

                byte[] sig = System.Text.Encoding.ASCII.GetBytes(Signature);
                byte[] ver = System.Text.Encoding.ASCII.GetBytes(Version);
                List<ushort> lstLength = new List<ushort>();

                // One parameter length	
                int cellCount;

                #region Verity and load header, data start position

                // Check signature
                for (int i = 0; i < sig.Length; i++)
                {
                    // A file shorter than the header throws on indexing and is caught, giving
                    // null.
                    if (sig[i] != fileData[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                // Check version
                for (int i = 0; i < ver.Length; i++)
                {
                    if (ver[i] != fileData[indexStart])
                    {
                        return null;
                    }

                    indexStart++;
                }

                cellCount = 0;
                // Exactly six counts follow the header, in the order MSP, CSC, MME, MIT, MDP, CDC.
                for (int i = 0; i < 6; i++)
                {
                    lstLength.Add(WorkFunctions.ToIntLE(fileData, indexStart));

                    indexStart += 2;

                    cellCount += lstLength[lstLength.Count - 1];
                }
                #endregion

                // Check number parameter to break more parameter.
                if (fileData.Length != (lstLength.Count * 2) + (cellCount * 12) + sig.Length + ver.Length)
                {
                    throw new Exception("Something error (in load)!");
                }

                for (int j = 0; j < 6; j++)
                {
                    List<Cell> lstCells = new List<Cell>();

                    for (int i = 0; i < lstLength[j]; i++)
                    {
                        Cell cell = new Cell();

                        cell.Load(fileData, indexStart);

                        lstCells.Add(cell);

                        // Each cell is taken as a fixed 12-byte record, the same size Save checks.
                        indexStart += 12;
                    }

                    switch (j)
                    {
                        case 0: result.MSP = lstCells.AsReadOnly(); break;
                        case 1: result.CSC = lstCells.AsReadOnly(); break;
                        case 2: result.MME = lstCells.AsReadOnly(); break;
                        case 3: result.MIT = lstCells.AsReadOnly(); break;
                        case 4: result.MDP = lstCells.AsReadOnly(); break;
                        case 5: result.CDC = lstCells.AsReadOnly(); break;
                        default:
                            break;
                    }
                }

            }
            catch
            {
                // Every read or format error yields null, the same result as a missing file.
                return null;
            }

            return result;
        }

        #endregion
    }
}
