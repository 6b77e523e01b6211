/*
 * Holds one DNP map entry as a fixed 16-byte record: two point indexes, a scale, a deadband, two
 * bytes of packed flags and three reserved words. Save and Load write and read the fields in the
 * same order, so a saved cell reloads unchanged. The flag properties read and write bits of the
 * private two-byte array, either through fixed masks or through GetBit and SetBit. The constructor
 * runs Erase, which allocates that array, so every flag accessor finds it present. One class
 * serves all five point-state interfaces, and their CopyFrom overloads all funnel into the
 * Cell-to-Cell copy.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    using System.Collections.Generic;

    public class Cell : IAnalogInputState, ICounterInputState, IDigitalInputState, IDigitalOutputState, IAnalogOutputState
    {
        /// <summary>
        /// Byte size of the record that Save appends and Load consumes: four ushort fields (8
        /// bytes), the flag bytes (2) and three reserved words (6).
        /// </summary>
        public const int CELL_LENGTH = 16;

        /// <summary>
        /// both Digital Input and Analog Output.
        /// </summary>
        public ushort IndexInput { get; set; }

        /// <summary>
        /// Digital Output
        /// </summary>
        public ushort IndexOutput { get; set; }

        public ScaleValues Scale { get; set; }

        public ushort Deadband { get; set; }

        /// <summary>
        /// Alias for IndexInput; both names read and write the same stored value.
        /// </summary>
        public ushort MapIndex
        {
            get { return IndexInput; }
            set { IndexInput = value; }
        }

        public Cell()
        {
            Erase();
        }

        /// <summary>
        /// Restores defaults. The flag array is replaced before the CT, PulseOn, Class0 and SBO
        /// setters run because they write into it, and Class, COS, Invert and DOP stay 0 from the
        /// fresh array.
        /// </summary>
        public void Erase()
        {
            IndexOutput = 0;
            IndexInput = 0;
            Scale = ScaleValues._1;
            Deadband = 65535;
            data = new byte[2];
            this.res4 = this.res3 = this.res2 = 0;
            CT = CloseTrip.Close;
            PulseOn = false;
            Class0 = true;
            SBO = true;
        }

        /// <summary>
        /// Packed flags: byte 0 holds Class in bits 0-1, Class0 in bit 2 and CT in bits 3-5; byte 1
        /// holds the PulseOn field in bits 0-2 and COS, Invert, DOP and SBO in bits 3-6.
        /// </summary>
        private byte[] data;

        /// <summary>
        /// Treats the two bytes as one 16-bit field: index / 8 picks the byte and index % 8 the
        /// bit, so index 11 reads bit 3 of byte 1.
        /// </summary>
        private bool GetBit(int index)
        {
            int group = (index / 8);
            short bitIndex = (short)(index % 8);
            return ((data[group] & (1 << bitIndex)) >> bitIndex) == 1;
        }

        private void SetBit(int index, bool value)
        {
            int group = (index / 8);
            short bitIndex;
            bitIndex = (short)(index % 8);
            if (value)
            {
                data[group] |= (byte)(1 << bitIndex);
            }
            else
            {
                data[group] &= (byte)~(1 << bitIndex);
            }
        }

        public bool Class0
        {
            get
            {
                return ((data[0] & 0b_0000_0100) >> 2) == 1;
            }
            set
            {
                if (value)
                {
                    data[0] |= 0b_0000_0100;
                }
                else
                {
                    data[0] &= unchecked((byte)~0b_0000_0100);
                }
            }
        }

        public ClassType Class
        {
            get
            {
                return (ClassType)(data[0] & 0b_0000_0011);
            }
            set
            {
                // Clears both class bits first so the new value replaces the old one rather than
                // being OR-ed into it.
                data[0] &= unchecked((byte)~0b_0000_0011);
                data[0] |= (byte)((byte)value & 0b_0000_0011);
            }
        }

        public CloseTrip CT
        {
            get
            {
                return (CloseTrip)((data[0] & 0b_0011_1000) >> 3);
            }
            set
            {
                data[0] &= unchecked((byte)~0b_0011_1000);
                data[0] |= (byte)((byte)value << 3);
            }
        }

        /// <summary>
        /// Stored in three bits, but only the exact value 1 reads as true. The setter clears all
        /// three bits before setting bit 0, so any other pattern that came in through Load reads
        /// false until it is rewritten.
        /// </summary>
        public bool PulseOn
        {
            get
            {
                return (data[1] & 0b_0000_0111) == 1;
            }
            set
            {
                data[1] &= unchecked((byte)~0b_0000_0111);
                if (value)
                {
                    data[1] |= 0b_0000_0001;
                }
                else
                {
                    data[1] &= unchecked((byte)~0b_0000_0001);
                }
            }
        }

        public bool COS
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

        public bool Invert
        {
            get
            {
                return GetBit(12);
            }
            set
            {
                SetBit(12, value);
            }
        }

        public bool DOP
        {
            get
            {
                return GetBit(13);
            }
            set
            {
                SetBit(13, value);
            }
        }

        public bool SBO
        {
            get
            {
                return GetBit(14);
            }
            set
            {
                SetBit(14, value);
            }
        }


        /// <summary>
        /// Appends 16 bytes without clearing lst, so repeated calls build a consecutive block of
        /// cells. One two-byte buffer is reused because AddRange copies its contents on each call.
        /// </summary>
        public void Save(List<byte> lst)
        {
            byte[] word = new byte[2];
            NORRENO.Base.WorkFunctions.ToArrayLE(IndexOutput, word, 0);
            lst.AddRange(word);
            NORRENO.Base.WorkFunctions.ToArrayLE(IndexInput, word, 0);
            lst.AddRange(word);
            NORRENO.Base.WorkFunctions.ToArrayLE((ushort)Scale, word, 0);
            lst.AddRange(word);
            NORRENO.Base.WorkFunctions.ToArrayLE(Deadband, word, 0);
            lst.AddRange(word);
            lst.AddRange(data);
            NORRENO.Base.WorkFunctions.ToArrayLE(res2, word, 0);
            lst.AddRange(word);
            NORRENO.Base.WorkFunctions.ToArrayLE(res3, word, 0);
            lst.AddRange(word);
            NORRENO.Base.WorkFunctions.ToArrayLE(res4, word, 0);
            lst.AddRange(word);
        }

        private ushort res2;
        private ushort res3;
        private ushort res4;

        /// <summary>
        /// Reads the record in the order Save writes it, so the caller must supply at least 16
        /// bytes from start. The parameter shadows the field, hence this.data for the flag bytes.
        /// </summary>
        public void Load(byte[] data, int start)
        {
            IndexOutput = WorkFunctions.ToIntLE(data, start);
            start += 2;
            IndexInput = WorkFunctions.ToIntLE(data, start);
            start += 2;
            Scale = (ScaleValues)WorkFunctions.ToIntLE(data, start);
            start += 2;
            Deadband = WorkFunctions.ToIntLE(data, start);
            start += 2;
            this.data[0] = data[start];
            start++;
            this.data[1] = data[start];
            start++;

            this.res2 = NORRENO.Base.WorkFunctions.ToIntLE(data, start);
            start += 2;
            this.res3 = NORRENO.Base.WorkFunctions.ToIntLE(data, start);
            start += 2;
            this.res4 = NORRENO.Base.WorkFunctions.ToIntLE(data, start);
        }

        public override string ToString()
        {
            return string.Format("Index Input: {0}, Index Output: {1}", IndexInput, IndexOutput);
        }

        /// <summary>
        /// Copies the flag bytes into this cell's own array rather than sharing src's, so later
        /// edits to either cell stay separate.
        /// </summary>
        public void CopyFrom(Cell src)
        {
            this.IndexOutput = src.IndexOutput;
            this.IndexInput = src.IndexInput;
            this.Scale = src.Scale;
            this.Deadband = src.Deadband;
            this.data[0] = src.data[0];
            this.data[1] = src.data[1];
            this.res2 = src.res2;
            this.res3 = src.res3;
            this.res4 = src.res4;
        }

        /// <summary>
        /// Each interface overload casts to Cell, so a source of any other implementing type throws
        /// InvalidCastException.
        /// </summary>
        public void CopyFrom(IAnalogInputState src)
        {
            CopyFrom((Cell)src);
        }

        public void CopyFrom(ICounterInputState src)
        {
            CopyFrom((Cell)src);
        }

        public void CopyFrom(IDigitalInputState src)
        {
            CopyFrom((Cell)src);
        }

        public void CopyFrom(IDigitalOutputState src)
        {
            CopyFrom((Cell)src);
        }

        public void CopyFrom(IAnalogOutputState src)
        {
            CopyFrom((Cell)src);
        }
    }
}
