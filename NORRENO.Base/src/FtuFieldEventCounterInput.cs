/*
 * Holds one reply to the event-counter request: 33 unsigned 16-bit counters, one for each Field
 * member, read in enum order from a 66-byte answer. Metadata for each field (group number, title,
 * unit) comes from FieldInfo objects built once from the enum's descriptions. Every instance
 * shares these objects through a static table guarded by a lock. The constructor makes sure the
 * table exists and sizes the counter array to match it, so the enum, the table and LENGTH_ANSWER
 * must stay in step (33 fields × 2 bytes = 66). After ConvertFromCommandFormat succeeds, callers
 * read counters through the Field indexer and labels through FieldInfoOf.
 */
using System;
using System.Collections.Generic;

using SMAH1.Attributes;
using SMAH1;


namespace NORRENO.Base
{
public class FtuFieldEventCounterInput : FtuFieldBase
{
    /// <summary>
    /// Builds the table on the first call if needed, then indexes it by the enum's numeric value,
    /// so a Field value outside 0..32 throws IndexOutOfRangeException.
    /// </summary>
    public static FtuFieldEventCounterInput.FieldInfo FieldInfoOf(FtuFieldEventCounterInput.Field fld)
    {
        CreateFieldInfo();

        return infos[(int)fld];
    }

    private static void CreateFieldInfo()
    {
        // The null check sits inside the lock, so concurrent first callers build the table only
        // once.
        lock (lockObject)
        {
            if (infos == null)
            {
                // Creating each entry with (Field)i assumes the enum values run 0, 1, 2, ...
                // without gaps, as the default numbering after RestartCount = 0 gives.
                Int32 count = EnumInfoBase<Field>.GetFields().Count;
                infos = new FieldInfo[count];

                for (int i = 0; i < count; i++)
                {
                    FieldInfo info = new FieldInfo((Field)i);
                    infos[i] = info;
                }
            }
        }
    }

    public class FieldInfo
    {
        public FieldInfo(Field fld)
        {
            Field = fld;
            // Group is parsed from description position 0, and Title and Dim are taken from
            // positions 1 and 2. A non-numeric group string makes int.Parse throw here, during
            // table creation.
            Group = int.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 0));
            Title = EnumInfoBase<Field>.GetFieldDescription(fld, 1);
            Dim = EnumInfoBase<Field>.GetFieldDescription(fld, 2);
        }

        public Field Field { get; protected set; }
        public string Title { get; protected set; }
        public int Group { get; protected set; }
        public string Dim { get; protected set; }
    }
    //-----------------------------------------------------------------------------

    protected const int LENGTH_ANSWER = 66;

    private ushort[] data;

    public enum Field
    {
        [Descriptions("0", "Restart Count", "")] RestartCount = 0,

        [Descriptions("1", "Switch Count Close", "")] SwitchCountClose,
        [Descriptions("1", "Switch Local Close", "")] SwitchLocalClose,
        [Descriptions("1", "Switch Remote Close", "")] SwitchRemoteClose,

        [Descriptions("2", "Switch Count Open", "")] SwitchCountOpen,
        [Descriptions("2", "Switch Local Open", "")] SwitchLocalOpen,
        [Descriptions("2", "Switch Remote Open", "")] SwitchRemoteOpen,

        [Descriptions("3", "Permanent F.I. Count", "")] PermanentFICount,
        [Descriptions("3", "Temporary F.I. Count", "")] TemporaryFICount,

        [Descriptions("4", "Forward Active (P+) Energy A", "kWh")] ForwardActivePPlusEnergyA,
        [Descriptions("4", "Forward Active (P+) Energy B", "kWh")] ForwardActivePPlusEnergyB,
        [Descriptions("4", "Forward Active (P+) Energy C", "kWh")] ForwardActivePPlusEnergyC,
        [Descriptions("4", "Forward Active (P+) Energy 3 Phases", "kWh")] ForwardActivePPlusEnergy3Phases,

        [Descriptions("5", "Forward Active (P-) Energy A", "kWh")] ForwardActivePMinusEnergyA,
        [Descriptions("5", "Forward Active (P-) Energy B", "kWh")] ForwardActivePMinusEnergyB,
        [Descriptions("5", "Forward Active (P-) Energy C", "kWh")] ForwardActivePMinusEnergyC,
        [Descriptions("5", "Forward Active (P-) Energy 3 Phases", "kWh")] ForwardActivePMinusEnergy3Phases,

        [Descriptions("6", "Forward Inductive (Q1) Energy A", "kVARh")] ForwardInductiveQ1EnergyA,
        [Descriptions("6", "Forward Inductive (Q1) Energy B", "kVARh")] ForwardInductiveQ1EnergyB,
        [Descriptions("6", "Forward Inductive (Q1) Energy C", "kVARh")] ForwardInductiveQ1EnergyC,
        [Descriptions("6", "Forward Inductive (Q1) Energy 3 Phases", "kVARh")] ForwardInductiveQ1Energy3Phases,

        [Descriptions("7", "Reverse Inductive (Q3) Energy A", "kVARh")] ReverseInductiveQ3EnergyA,
        [Descriptions("7", "Reverse Inductive (Q3) Energy B", "kVARh")] ReverseInductiveQ3EnergyB,
        [Descriptions("7", "Reverse Inductive (Q3) Energy C", "kVARh")] ReverseInductiveQ3EnergyC,
        [Descriptions("7", "Reverse Inductive (Q3) Energy 3 Phases", "kVARh")] ReverseInductiveQ3Energy3Phases,

        [Descriptions("8", "Forward Capacitive (Q4) Energy A", "kVARh")] ForwardCapacitiveQ4EnergyA,
        [Descriptions("8", "Forward Capacitive (Q4) Energy B", "kVARh")] ForwardCapacitiveQ4EnergyB,
        [Descriptions("8", "Forward Capacitive (Q4) Energy c", "kVARh")] ForwardCapacitiveQ4Energyc,
        [Descriptions("8", "Forward Capacitive (Q4) Energy 3 Phases", "kVARh")] ForwardCapacitiveQ4Energy3Phases,

        [Descriptions("9", "Reverse Capacitive (Q2) Energy A", "kVARh")] ReverseCapacitiveQ2EnergyA,
        [Descriptions("9", "Reverse Capacitive (Q2) Energy B", "kVARh")] ReverseCapacitiveQ2EnergyB,
        [Descriptions("9", "Reverse Capacitive (Q2) Energy C", "kVARh")] ReverseCapacitiveQ2EnergyC,
        [Descriptions("9", "Reverse Capacitive (Q2) Energy 3 Phases", "kVARh")] ReverseCapacitiveQ2Energy3Phases
    }

    public FtuFieldEventCounterInput()
        : base(Commands.GetEventCounter, Commands.Ok, LENGTH_ANSWER)
    {
        // The unlocked pre-check avoids taking the lock once the table exists; CreateFieldInfo
        // checks again under the lock.
        if (infos == null)
        {
            CreateFieldInfo();
        }

        // One counter per table entry, so data.Length is 33, matching the 66-byte answer read
        // below.
        data = new ushort[infos.Length];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = 0;
        }
    }

    protected override void GetCommandAdditional(List<byte> lst)
    {
    }

    protected override bool ConvertFromCommandFormat(byte[] data, int start)
    {
        // Fewer than 66 bytes after start cannot hold every counter, so nothing is parsed.
        if (data.Length - start < LENGTH_ANSWER)
        {
            return false;
        }

        try
        {
            for (int i = 0; i < this.data.Length; i++)
            {
                // Counter i comes from the word at the original start + 2*i. For example,
                // SwitchRemoteClose (value 3) is read from bytes 6 and 7.
                this.data[i] = WorkFunctions.ToIntLE(data, start);
                start += sizeof(UInt16);
            }
        }
        catch
        {
            // Any exception reports failure, but counters already read in this call keep their new
            // values.
            return false;
        }

        return true;
    }

    protected override void ConvertToCommandFormat(List<byte> lst)
    {
    }

    /// <summary>
    /// Returns the last parsed value, or 0 before any successful parse.
    /// </summary>
    public ushort this[FtuFieldEventCounterInput.Field fld] { get { return data[(int)fld]; } }

    private static object lockObject = new object();
    /// <summary>
    /// Null until the first CreateFieldInfo call and never rebuilt after that.
    /// </summary>
    private static FieldInfo[] infos = null;
}
}
