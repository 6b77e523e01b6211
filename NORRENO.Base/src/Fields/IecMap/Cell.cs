using System;
using System.Collections.Generic;

namespace NORRENO.Base.Fields.IecMap
{
    /// <summary>
    /// Represents one cell of 'Setting Mapping' and 'Monitorring Mapping'.
    /// </summary>
    public class Cell : IMSP, ICSC, IMME, IMIT, IMDP, ICDC
    {
        /// <summary>
        /// Length of one cell in bytes.
        /// </summary>
        public const int CELL_LENGTH = 12;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public Cell()
        {
            // Every cell starts from the same defaults as a cleared cell, so a new cell and an
            // erased one serialize identically.
            Erase();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets 'IndexSetting' if this cell is in 'Setting mapping'
        /// because this class represents cell of both mapping, this property is used.
        /// </summary>
        public ushort IndexInput { get; set; }

        /// <summary>
        /// Gets or sets 'IndexMonitoring' if this cell is in 'Monitoring mapping'
        /// because this class represents cell of both mapping, this property is used.
        /// </summary>
        public ushort IndexOutput { get; set; }

        /// <summary>
        /// Gets or sets 'Scale' and used by 'MME' and 'IME' cell types.
        /// </summary>
        public ScaleValues Scale { get; set; }

        /// <summary>
        /// Gets or sets 'Deadband and used by 'MME' and 'IME' cell types.
        /// </summary>
        public ushort Deadband { get; set; }

        /// <summary>
        /// Gets or sets 'MapIndex'. It is the same as 'IndexInput'.
        /// </summary>
        public ushort MapIndex
        {
            get
            {
                return IndexInput;
            }
            set
            {
                IndexInput = value;
            }
        }
        #endregion

        #region Members

        byte[] data;

        #endregion

        #region Methods

        /// <summary>
        /// Erase data and create new default element.
        /// </summary>
        public void Erase()
        {
            IndexOutput = 0;
            IndexInput = 0;
            Scale = ScaleValues._1;
            // 0xFFFF is the default deadband of a new or erased cell.
            Deadband = 0xFFFF;
            // The two flag bytes hold bits 0 to 11. Creating a new array here means nothing shared
            // with another cell is changed later.
            data = new byte[2];
            // With GI at bit 0 and SBO at bit 9, a cleared cell's flag bytes are 0x01 and 0x02.
            GI = true;
            SBO = true;
        }

        private bool GetBit(int index)
        {
            // Bit index n lives in byte n / 8 at bit n % 8; e.g. bit 9 is bit 1 of data[1].
            // Indexes above 15 are outside the two bytes and throw.
            int byteIndex = index / 8;
            int bitIndex = index % 8;
            return (((data[byteIndex] & (1 << bitIndex)) >> bitIndex) == 1);
        }

        private void SetBit(int index, bool value)
        {
            int byteIndex = index / 8;
            int bitIndex = index % 8;
            if (value)
            {
                data[byteIndex] = (byte)(data[byteIndex] | (1 << bitIndex));
            }
            else
            {
                data[byteIndex] = (byte)(data[byteIndex] & ~(1 << bitIndex));
            }
        }
        #endregion

        #region IMSP

        /// <summary>
        /// Gets or sets a valiue indicating whether IN flag is active or inactive
        /// </summary>
        public bool GI
        {
            get
            {
                return GetBit(0);
            }
            set
            {
                SetBit(0, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN1 flag is active or inactive
        /// </summary>
        public bool G1
        {
            get
            {
                return GetBit(1);
            }
            set
            {
                SetBit(1, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN2 flag is active or inactive
        /// </summary>
        public bool G2
        {
            get
            {
                return GetBit(2);
            }
            set
            {
                SetBit(2, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN3 flag is active or inactive
        /// </summary>
        public bool G3
        {
            get
            {
                return GetBit(3);
            }
            set
            {
                SetBit(3, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN4 flag is active or inactive
        /// </summary>
        public bool G4
        {
            get
            {
                return GetBit(4);
            }
            set
            {
                SetBit(4, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN5 flag is active or inactive
        /// </summary>
        public bool G5
        {
            get
            {
                return GetBit(5);
            }
            set
            {
                SetBit(5, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN6 flag is active or inactive
        /// </summary>
        public bool G6
        {
            get
            {
                return GetBit(6);
            }
            set
            {
                SetBit(6, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN7 flag is active or inactive
        /// </summary>
        public bool G7
        {
            get
            {
                return GetBit(7);
            }
            set
            {
                SetBit(7, value);
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether IN8 flag is active or inactive
        /// </summary>
        public bool G8
        {
            get
            {
                // G8 is bit 8, the first bit of the second flag byte.
                return GetBit(8);
            }
            set
            {
                SetBit(8, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether SBO flag is active or inactive
        /// </summary>
        public bool SBO
        {
            get
            {
                return GetBit(9);
            }
            set
            {
                SetBit(9, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Invert flag is active or inactive
        /// </summary>
        public bool Invert
        {
            get
            {
                return GetBit(10);
            }
            set
            {
                SetBit(10, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Cyclic flag is active or inactive
        /// </summary>
        public bool Cyclic
        {
            get
            {
                return GetBit(11);
            }
            set
            {
                SetBit(11, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Appends data to 'lst'.
        /// </summary>
        /// <param name="lst">destination</param>
        public void Save(List<byte> lst)
        {
            // One cell is CELL_LENGTH (12) bytes: four little-endian ushorts, the two flag bytes
            // and two zero bytes.
            byte[] tmp = new byte[2];

            WorkFunctions.ToArrayLE(IndexOutput, tmp, 0);
            lst.AddRange(tmp);

            WorkFunctions.ToArrayLE(IndexInput, tmp, 0);
            lst.AddRange(tmp);

            WorkFunctions.ToArrayLE((ushort)Scale, tmp, 0);
            lst.AddRange(tmp);

            WorkFunctions.ToArrayLE(Deadband, tmp, 0);
            lst.AddRange(tmp);

            // Flag bytes are written in index order, bits 0 to 7 first.
            lst.AddRange(data);

            lst.Add(0);
            lst.Add(0);
        }

        /// <summary>
        /// Loads cell data from a array of byte.
        /// </summary>
        /// <param name="data">source</param>
        /// <param name="start">Index of start 'packet' of one cell in 'data' array</param>
        public void Load(byte[] data, int start)
        {
            // Reads in the same order Save writes. The parameter data shadows the field, so the
            // flag bytes go through this.data.
            IndexOutput = WorkFunctions.ToIntLE(data, start);
            start += 2;

            IndexInput = WorkFunctions.ToIntLE(data, start);
            start += 2;

            Scale = (ScaleValues)WorkFunctions.ToIntLE(data, start);
            start += 2;

            Deadband = WorkFunctions.ToIntLE(data, start);
            start += 2;

            // The bytes are copied into the existing flag array, so it keeps its identity.
            this.data[0] = data[start];
            start++;

            this.data[1] = data[start];
            start++;

            // The two trailing bytes are skipped and never read.
            start += 2;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("Index Input: {0}, Index Output: {1}", IndexInput, IndexOutput);
        }

        /// <summary>
        /// Copy from soruce.
        /// </summary>
        /// <param name="src">source</param>
        public void CopyFrom(Cell src)
        {
            // Flag bytes are copied element by element, so the two cells never share one array.
            IndexOutput = src.IndexOutput;
            IndexInput = src.IndexInput;
            Scale = src.Scale;
            Deadband = src.Deadband;
            data[0] = src.data[0];
            data[1] = src.data[1];
        }

        /// <summary>
        /// Copies properties of 'IMSP' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(IMSP src)
        {
            // Each interface overload casts to Cell, so a source implementing the interface with
            // another class throws InvalidCastException.
            CopyFrom((Cell)src);
        }

        /// <summary>
        /// Copies properties of 'ICSC' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(ICSC src)
        {
            CopyFrom((Cell)src);
        }

        /// <summary>
        /// Copies properties of 'IMME' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(IMME src)
        {
            CopyFrom((Cell)src);
        }

        /// <summary>
        /// Copies properties of 'IMIT' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(IMIT src)
        {
            CopyFrom((Cell)src);
        }

        /// <summary>
        /// Copies properties of 'IMDP' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(IMDP src)
        {
            CopyFrom((Cell)src);
        }

        /// <summary>
        /// Copies properties of 'ICDC' to this instance.
        /// </summary>
        /// <param name="src">source source.</param>
        public void CopyFrom(ICDC src)
        {
            CopyFrom((Cell)src);
        }

        #endregion
    }
}
