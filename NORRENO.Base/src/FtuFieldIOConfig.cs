/*
 * Keeps a device's input/output configuration as a grid of on/off flags, one per pair of input
 * field and option, and converts it to and from the byte block that the IO-config get and set
 * commands pass to the base class. Static descriptor tables are built once from the enum
 * attributes. They give each field and option a title and an Enable flag, and tell for each field
 * which options apply to it. Both the flags and the descriptors are indexed by enum values cast to
 * int. The grid holds 8 fields times 6 options, 48 entries, which matches the 0x30 length given to
 * the base, so each flag travels as one byte.
 */
namespace NORRENO.Base
{
    using SMAH1;
    using SMAH1.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    public class FtuFieldIOConfig : FtuFieldBase
    {
        /// <summary>
        /// Byte count of the command payload. 0x30 is 48, equal to the 8 Field members times the 6
        /// Options members, so there is one byte per flag.
        /// </summary>
        private const ushort LENGTH = 0x30;
        private static object lockObject = new object();
        /// <summary>
        /// Descriptor tables shared by all instances. CreateFieldInfo fills them lazily under
        /// lockObject.
        /// </summary>
        private static FieldInfo[] infos = null;
        private static OptionInfo[] options = null;
        /// <summary>
        /// Flags stored option-major: entry option*8+field, as the indexer computes it.
        /// </summary>
        private bool[] data;

        public FtuFieldIOConfig() : base(Commands.GetIOConfig, Commands.SetIOConfig, LENGTH)
        {
            CreateFieldInfo();
            // The size comes from the member counts of both enums, 48 today. CreateFieldInfo must
            // run first because infos.Length is read here.
            this.data = new bool[infos.Length * EnumInfoBase<Options>.GetFields().Count];
            for (int index = 0; index < this.data.Length; index++)
            {
                this.data[index] = false;
            }
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // A buffer with fewer than 48 bytes after start is rejected and the current flags stay
            // unchanged.
            if ((data.Length - start) < LENGTH)
            {
                return false;
            }
            try
            {
                int index = 0;
                while (index < this.data.Length)
                {
                    // Any nonzero byte reads as true. Bytes are taken in indexer order, so byte 9
                    // after start is Options.BlockOpen (1) with Field.Close (1): 1*8+1.
                    this.data[index] = data[start] > 0;
                    index++;
                    start++;
                }
            }
            catch
            {
                // Flags copied before the exception stay changed.
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            for (int i = 0; i < this.data.Length; i++)
            {
                // Writes exactly one byte per flag, 1 or 0, so the output is LENGTH bytes long.
                lst.Add((byte)(this.data[i] ? 1 : 0));
            }
        }

        /// <summary>
        /// Each table is built once under the lock, and later calls find non-null arrays. Entry i
        /// describes the enum member with value i, so both enums must stay numbered 0, 1, 2 and so
        /// on with no gaps.
        /// </summary>
        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    int count = EnumInfoBase<Field>.GetFields().Count;
                    infos = new FieldInfo[count];
                    for (int i = 0; i < count; i++)
                    {
                        FieldInfo info = new FieldInfo((Field) i);
                        infos[i] = info;
                    }
                }
                if (options == null)
                {
                    int optionCount = EnumInfoBase<Options>.GetFields().Count;
                    options = new OptionInfo[optionCount];
                    for (int j = 0; j < optionCount; j++)
                    {
                        OptionInfo optionInfo = new OptionInfo((Options) j);
                        options[j] = optionInfo;
                    }
                }
            }
        }

        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            // The enum value is the array index, so a value outside the enum's range throws
            // IndexOutOfRangeException.
            return infos[(int) fld];
        }

        public static OptionInfo OptionInfoOf(Options fld)
        {
            CreateFieldInfo();
            return options[(int) fld];
        }

        public void CopyFrom(FtuFieldIOConfig src)
        {
            // Copies this.data.Length flags from src. src must not be null.
            Array.Copy(src.data, this.data, this.data.Length);
        }

        public bool this[Field fld, Options option]
        {
            get
            {
                // Option-major layout: Options.BlockOpen (1) with Field.GasPressure (3) is entry
                // 1*8+3 = 11. The multiplier 8 equals the number of Field members.
                return this.data[(int)option * 8 + (int)fld];
            }
            set
            {
                this.data[(int)option * 8 + (int)fld] = value;
            }
        }

        /// <summary>
        /// Describes one Field from its Descriptions attribute. Slot 0 is the title and slot 1 is
        /// Enable, parsed as a bool. Slot 2 is a space-separated row of T/F marks, one per Options
        /// member in enum order.
        /// </summary>
        public class FieldInfo
        {
            private bool[] enable;

            public FieldInfo(Field fld)
            {
                this.Field = fld;
                this.Title = EnumInfoBase<Field>.GetFieldDescription(fld, 0);
                // bool.Parse throws FormatException unless the text is True or False in some
                // letter case.
                this.Enable = bool.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 1));
                string[] flags = EnumInfoBase<Field>.GetFieldDescription(fld, 2).Split(new char[] { ' ' });
                int count = EnumInfoBase<FtuFieldIOConfig.Options>.GetFields().Count;
                this.enable = new bool[count];
                for (int i = 0; i < count; i++)
                {
                    // Only an exact "T" counts. MechanicalLock's "T T T F F F" enables Invers,
                    // BlockOpen and BlockClose. A row shorter than the Options count throws
                    // IndexOutOfRangeException here.
                    this.enable[i] = flags[i] == "T";
                }
            }

            public FtuFieldIOConfig.Field Field { get; protected set; }

            public bool this[FtuFieldIOConfig.Options fld]
            {
                get
                {
                    return this.enable[(int)fld];
                }
            }

            public bool Enable { get; protected set; }

            public string Title { get; protected set; }
        }

        /// <summary>
        /// Member order fixes each field's position within an option's row of 8 flags, and its
        /// entry in the descriptor table.
        /// </summary>
        public enum Field
        {
            [Descriptions("Open", "True", "F F F F F F")]
            Open,
            [Descriptions("Close", "True", "F F F F F F")]
            Close,
            [Descriptions("Mechanical Lock", "True", "T T T F F F")]
            MechanicalLock,
            [Descriptions("Gas Pressure", "True", "T T T F F F")]
            GasPressure,
            [Descriptions("Door", "True", "T F F F F F")]
            Door,
            [Descriptions("CB", "True", "T F F F F F")]
            CB,
            [Descriptions("Reserve 1", "True", "T F F F F F")]
            Reserve1,
            [Descriptions("Reserve 2", "True", "T F F F F F")]
            Reserve2
        }

        /// <summary>
        /// Describes one Options member. Slot 2 is a comma-separated list of choice labels with
        /// spaces trimmed, so "Direct, Invert" gives Direct and Invert.
        /// </summary>
        public class OptionInfo
        {
            public OptionInfo(FtuFieldIOConfig.Options fld)
            {
                this.Field = fld;
                this.Title = EnumInfoBase<FtuFieldIOConfig.Options>.GetFieldDescription(fld, 0);
                this.Enable = bool.Parse(EnumInfoBase<FtuFieldIOConfig.Options>.GetFieldDescription(fld, 1));
                this.Items = EnumInfoBase<FtuFieldIOConfig.Options>.GetFieldDescription(fld, 2).Split(new char[] { ',' }).Select(s => s.Trim()).ToList().AsReadOnly();
            }

            public FtuFieldIOConfig.Options Field { get; protected set; }

            public bool Enable { get; protected set; }

            public ReadOnlyCollection<string> Items { get; protected set; }

            public string Title { get; protected set; }
        }

        /// <summary>
        /// Member order fixes each option's row in the flag grid and its column in every field's
        /// T/F row.
        /// </summary>
        public enum Options
        {
            [Descriptions("Invert", "True", "Direct, Invert")]
            Invers,
            [Descriptions("Block Open", "True", "Block, Not Block")]
            BlockOpen,
            [Descriptions("Block Close", "True", "Block, Not Block")]
            BlockClose,
            [Descriptions("Reserve 1", "False", "Disable, Enable")]
            Reserve1,
            [Descriptions("Reserve 2", "False", "Disable, Enable")]
            Reserve2,
            [Descriptions("Reserve 3", "False", "Disable, Enable")]
            Reserve3
        }
    }
}
