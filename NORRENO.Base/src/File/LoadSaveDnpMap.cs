/*
 * Holds a DNP point map as five read-only cell lists and stores it as one binary file. Save joins
 * the lists in a fixed type order behind a signature, a version tag and the count of each list.
 * The static Load checks the signature and accepts either a V1 file with four counts or a V2 file
 * with five. It then checks the exact file length and rebuilds the lists in the same order. Both
 * methods report failure through their return value, false or null, instead of throwing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DnpMap = NORRENO.Base.Fields.DnpMap;
using System.Collections.ObjectModel;
using System.Text;

namespace NORRENO.Base.File
{
    public class LoadSaveDnpMap
    {
        /// <summary>
        /// The signature and version tags are written as ASCII, so each character takes one byte:
        /// 14 bytes for the signature and 2 for a tag.
        /// </summary>
        private static String Signature = "NORRENO-DnpMap";
        private static String Version1 = "V1";
        private static String Version2 = "V2";
        public ReadOnlyCollection<DnpMap.Cell> DigitalInput { get; set; }
        public ReadOnlyCollection<DnpMap.Cell> DigitalOutput { get; set; }
        public ReadOnlyCollection<DnpMap.Cell> AnalogInput { get; set; }
        public ReadOnlyCollection<DnpMap.Cell> CounterInput { get; set; }
        public ReadOnlyCollection<DnpMap.Cell> AnalogOutput { get; set; }
        /// <summary>
        /// All five lists start as one shared empty read-only list. A map built here saves with
        /// five zero counts, and a map loaded from a V1 file keeps AnalogOutput empty.
        /// </summary>
        public LoadSaveDnpMap()
        {
            ReadOnlyCollection<DnpMap.Cell> empty = (new List<DnpMap.Cell>()).AsReadOnly();
            DigitalInput = empty;
            DigitalOutput = empty;
            AnalogInput = empty;
            CounterInput = empty;
            AnalogOutput = empty;
        }
        /// <summary>
        /// Selects one of the five lists by cell type. Any type value outside the five named cases
        /// throws, on both get and set.
        /// </summary>
        public ReadOnlyCollection<DnpMap.Cell> this[DnpMap.CellType type]
        {
            get
            {
                switch (type)
                {
                    case DnpMap.CellType.DigitalInput: return DigitalInput;
                    case DnpMap.CellType.DigitalOutput: return DigitalOutput;
                    case DnpMap.CellType.AnalogInput: return AnalogInput;
                    case DnpMap.CellType.CounterInput: return CounterInput;
                    case DnpMap.CellType.AnalogOutput: return AnalogOutput;
                    default: throw new Exception("Not type detect!");
                }
            }
            set
            {
                switch (type)
                {
                    case DnpMap.CellType.DigitalInput: DigitalInput = value; break;
                    case DnpMap.CellType.DigitalOutput: DigitalOutput = value; break;
                    case DnpMap.CellType.AnalogInput: AnalogInput = value; break;
                    case DnpMap.CellType.CounterInput: CounterInput = value; break;
                    case DnpMap.CellType.AnalogOutput: AnalogOutput = value; break;
                    default: throw new Exception("Not type detect!");
                }
            }
        }
        /// <summary>
        /// Сохраняет карту в файл.
        /// </summary>
        public Boolean Save(String filename)
        {
            try
            {
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
                // Counts and cells are gathered in the same order in which the switch in Load
                // assigns them back, so the two orders must always change together.
                var counts = new List<UInt16>();
                var cells = new List<DnpMap.Cell>();
                counts.Add((UInt16)DigitalInput.Count);
                cells.AddRange(DigitalInput);
                counts.Add((UInt16)DigitalOutput.Count);
                cells.AddRange(DigitalOutput);
                counts.Add((UInt16)AnalogInput.Count);
                cells.AddRange(AnalogInput);
                counts.Add((UInt16)CounterInput.Count);
                cells.AddRange(CounterInput);
                counts.Add((UInt16)AnalogOutput.Count);
                cells.AddRange(AnalogOutput);
                // File layout: the ASCII signature "NORRENO-DnpMap" (14 bytes), the version tag "V2"
                // (2 bytes), five little-endian UInt16 counts in the order DigitalInput,
                // DigitalOutput, AnalogInput, CounterInput, AnalogOutput, then 16 bytes per cell
                // in the same order. For example, 3 digital inputs and nothing else give 14 + 2 +
                // 10 + 48 = 74 bytes.
                var sign = Encoding.ASCII.GetBytes(Signature);
                var v2 = Encoding.ASCII.GetBytes(Version2);
                var countBytes = new Byte[2];
                var data = new List<Byte>(counts.Count * 2 + cells.Count * 16 + sign.Length + v2.Length);
                data.AddRange(sign);
                data.AddRange(v2);
                foreach (var count in counts)
                {
                    WorkFunctions.ToArrayLE(count, countBytes, 0);
                    data.AddRange(countBytes);
                }
                // Each cell appends its own bytes to data. The length check below expects 16 bytes
                // per cell; a mismatch throws, and the catch turns that into a false return.
                foreach (var cell in cells)
                    cell.Save(data);
                if (data.Count != counts.Count * 2 + cells.Count * 16 + sign.Length + v2.Length) throw new Exception("Something error (in save)!");
                System.IO.File.WriteAllBytes(filename, data.ToArray());
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// Загружает карту из файла. В случае ошибки - возвращается null.
        /// </summary>
        public static LoadSaveDnpMap Load(String filename)
        {
            int offset = 0;
            var map = new LoadSaveDnpMap();
            try
            {
                // A missing file or a wrong signature returns null at once. A file too short to
                // index, or one of the wrong length, throws instead, and the catch returns null as
                // well.
                if (!System.IO.File.Exists(filename)) return null;
                var data = System.IO.File.ReadAllBytes(filename);
                var sign = Encoding.ASCII.GetBytes(Signature);
                var v1 = Encoding.ASCII.GetBytes(Version1);
                var v2 = Encoding.ASCII.GetBytes(Version2);
                var counts = new List<UInt16>();
                var cells = new List<DnpMap.Cell>();
                int ii = 0;
                for (ii = 0; ii < sign.Length; ii++)
                {
                    if (sign[ii] != data[offset]) return null;
                    offset++;
                }
                // The tag is compared with V1 first without moving the offset. Any other tag must
                // match V2 byte for byte, or the load fails.
                var isV1 = true;
                for (int i = 0; i < v1.Length; i++)
                    if (v1[i] != data[offset + i])
                        isV1 = false;
                if (isV1)
                {
                    offset += v1.Length;
                }
                else
                {
                    for (ii = 0; ii < v2.Length; ii++)
                    {
                        if (v2[ii] != data[offset]) return null;
                        offset++;
                    }
                }
                int cellCount = 0;
                // A V1 file has four counts and no AnalogOutput count; V2 adds the fifth. For
                // example, V2 counts 2, 0, 1, 0, 0 give a cellCount of 3 and a file of 14 + 2 + 10
                // + 48 = 74 bytes.
                for (int i = 0; i < (isV1 ? 4 : 5); i++) // прочитать кол-во каждой ячейки.
                {
                    counts.Add(WorkFunctions.ToIntLE(data, offset));
                    offset += sizeof(UInt16);
                    cellCount += counts[counts.Count - 1];
                }
                // The exact total length is required, so trailing bytes are rejected as well as
                // missing ones. For example, a V1 file with 2 cells must be 14 + 2 + 8 + 32 = 56
                // bytes.
                if (data.Length != counts.Count * 2 + cellCount * 16 + sign.Length + (isV1 ? v1 : v2).Length) throw new Exception("Something error (in load)!");
                // Cells are read in 16-byte steps straight after the counts, and each section
                // replaces the list that matches its index. In a V1 file, case 4 is never reached.
                for (int i = 0; i < (isV1 ? 4 : 5); i++) // прочитать карту.
                {
                    var sectionCells = new List<DnpMap.Cell>();
                    for (int j = 0; j < counts[i]; j++)
                    {
                        var cell = new DnpMap.Cell();
                        // Each cell decodes itself from data at the current offset; the offset
                        // then moves by the fixed 16 bytes that Save assumes per cell.
                        cell.Load(data, offset);
                        sectionCells.Add(cell);
                        offset += 16;
                    }
                    switch (i)
                    {
                        case 0: map.DigitalInput = sectionCells.AsReadOnly(); break;
                        case 1: map.DigitalOutput = sectionCells.AsReadOnly(); break;
                        case 2: map.AnalogInput = sectionCells.AsReadOnly(); break;
                        case 3: map.CounterInput = sectionCells.AsReadOnly(); break;
                        case 4: map.AnalogOutput = sectionCells.AsReadOnly(); break;
                    }
                }
            }
            catch{ return null; }
            return map;
        }
    }
}
