/*
 * Holds one group's analog protection and alarm settings as an array of unsigned values indexed by
 * the Field enum. Each field's limits are parsed once from the enum's Descriptions attributes into
 * a shared FieldInfo table. A device reply goes through ConvertFromCommandFormat, which fills the
 * array and clamps it, and a write goes through ConvertToCommandFormat, which clamps again and
 * sends every value behind an index, group and count header. Setting a value through the indexer
 * records its field as Index and marks the object as waiting to be written. Unless
 * CanChangeMultiParameter is set, a second change before WriteToDeviceSuccessful clears that mark
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SMAH1.Attributes;

namespace NORRENO.Base
{
    /// <summary>
    /// Thiết lập tham số cho Analog Output
    /// </summary>
    public class FtuFieldSettingAnalogOutput : FtuFieldBase
    {
        #region Members
        /// <summary>
        /// Sentinel for "no single field": Index holds it when nothing has been changed, and
        /// Validation treats it as "check every field". It works because it lies past the ordinal
        /// of the last Field member.
        /// </summary>
        private const ushort INVALID_INDEX = 100;
        /// <summary>
        /// Minimum number of bytes a reply must hold from its start offset before
        /// ConvertFromCommandFormat reads anything. It is also handed to the base constructor.
        /// </summary>
        private const ushort LENGTH = 356;
        /// <summary>
        /// Index value sent instead of a single field's index when CanChangeMultiParameter is on.
        /// </summary>
        private const ushort SET_ALL_INDEX = 255;

        /// <summary>
        /// One raw value per Field member, at the member's ordinal, so data[i] always pairs with
        /// infos[i].
        /// </summary>
        private uint[] data;
        /// <summary>
        /// True from the first indexer write until a successful device write or a successful read
        /// from the device. UpdateIndex uses it to refuse a second change in single-parameter mode.
        /// </summary>
        private bool needWriteToDevice;

        /// <summary>
        /// Shared by all instances, so the attribute parsing happens once per process, not once per
        /// object.
        /// </summary>
        private static object lockObject = new object();
        private static FieldInfo[] infos = null;
        #endregion

        #region Methods
        /// <summary>
        /// Thông tin mô tả của một trường
        /// </summary>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            // Runs on every call and takes the lock each time, but it only builds the table on the
            // first call.
            CreateFieldInfo();
            // The cast to int works because Field has no explicit values, so its ordinals run
            // 0..count-1 and match the table positions.
            return infos[(int)fld];
        }

        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    // The loop below casts each i straight to Field, which depends on the enum
                    // members keeping their default consecutive numbering from zero. Giving a
                    // member an explicit value would misalign the table.
                    int count = SMAH1.EnumInfoBase<Field>.GetFields().Count;
                    FieldInfo[] table = new FieldInfo[count];
                    for (int i = 0; i < count; i++)
                    {
                        // Each FieldInfo parses its member's attribute strings. A malformed number
                        // there throws here, inside the lock, and infos stays null.
                        FieldInfo info = new FieldInfo((Field)i);
                        table[i] = info;
                    }
                    // Set only when filled, since the constructor checks it outside the lock.
                    infos = table;
                }
            }
        }

        /// <summary>
        /// The group passed in is sent as one byte in requests and writes. It is replaced by the
        /// group byte of any reply that is read.
        /// </summary>
        public FtuFieldSettingAnalogOutput(Groups group)
            : base(Commands.GetSettingAnalogOutput,
            Commands.SetSettingAnalogOutput,
            LENGTH)
        {
            // No field has been changed yet, so Index starts at the sentinel rather than at field
            // 0.
            Index = INVALID_INDEX;
            GroupIndex = group;
            CanChangeMultiParameter = false;
            needWriteToDevice = false;
            // This check is done outside the lock. It relies on CreateFieldInfo publishing infos
            // only after the table is full, so a non-null value is always complete.
            if (infos == null)
                CreateFieldInfo();
            // A new object holds every field's Default until it is filled from the device. For
            // example, PhasePickupLevel starts at 400.
            data = new uint[infos.Length];
            for (int i = 0; i < data.Length; i++)
                data[i] = infos[i].Default;
        }

        /// <summary>
        /// Builds the read request's extra bytes: two zero index bytes, the group byte, then the
        /// field count as one byte, the same header layout a write uses.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {
            byte[] index = new byte[2];
            lst.AddRange(index);
            lst.Add((byte)GroupIndex);
            lst.Add((byte)data.Length);
        }

        /// <summary>
        /// The byte-array parameter shadows the data field, so this.data below is the settings
        /// array and data is the received buffer.
        /// </summary>
        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // This rejects a buffer that is too short before parsing. It does not check the count
            // byte against the bytes actually present.
            if (data.Length - start < LENGTH)
                return false;
            try
            {
                // A reply describes the whole group, so any single-field index from an earlier
                // change is dropped.
                Index = INVALID_INDEX;
                // Skips the two-byte index at the front of the reply. Its value is not used.
                start += 2;
                // The group byte in the reply overwrites whatever group the object was built with.
                GroupIndex = (Groups)data[start];
                start++;
                // The number of values the device says follow, read from a single byte.
                int count = data[start];
                start++;
                // Extra values beyond the known fields are ignored. If fewer values arrive, the
                // remaining fields keep their previous contents.
                count = Math.Min(count, this.data.Length);
                for (int i = 0; i < count; i++)
                {
                    // Each value is taken as little-endian and cast to uint, and start moves four
                    // bytes per field.
                    this.data[i] = (uint)WorkFunctions.ToLongLE(data, start);
                    start += 4;
                }
                // Device values are forced onto each field's step and range, so a value such as
                // 905 for PhasePickupLevel (max 900) is stored as 900.
                Validation(INVALID_INDEX);
            }
            catch
            {
                // Any exception during parsing turns into a false result, and the pending-write
                // flag is left untouched.
                return false;
            }
            // Only a fully parsed reply clears the pending mark, since the stored values now match
            // the device.
            needWriteToDevice = false;
            return true;
        }

        /// <summary>
        /// Builds the write payload: a two-byte index, the group byte, a one-byte field count, then
        /// every field's value in four little-endian bytes. All values are sent even when only one
        /// changed.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            byte[] index = new byte[2];
            byte[] value = new byte[4];
            // Every value is clamped again before sending, which also covers values copied in
            // through CopyFrom.
            Validation(INVALID_INDEX);
            // In multi-parameter mode the index is 255. Otherwise it is the field last set through
            // the indexer, or 100 if none was set.
            WorkFunctions.ToArrayLE(CanChangeMultiParameter ? SET_ALL_INDEX : Index, index, 0);
            lst.AddRange(index);
            lst.Add((byte)GroupIndex);
            lst.Add((byte)data.Length);
            for (int i = 0; i < data.Length; i++)
            {
                // The uint is widened to ulong before it fills the four-byte buffer, which is
                // reused for each field.
                WorkFunctions.ToArrayLE((ulong)data[i], value, 0);
                lst.AddRange(value);
            }
        }

        /// <summary>
        /// Clearing the flag here is what lets the next single-parameter change through
        /// UpdateIndex.
        /// </summary>
        protected override void WriteToDeviceSuccessful()
        {
            needWriteToDevice = false;
        }

        /// <summary>
        /// Single-parameter mode allows one pending change at a time. In that mode, setting two
        /// fields in a row without a device write between them throws on the second.
        /// </summary>
        private void UpdateIndex(ushort index)
        {
            if (needWriteToDevice && !CanChangeMultiParameter)
                throw new Exception("Write to device before change parameter (See CanChangeMultiParameter)");
            // Index is updated even in multi-parameter mode, but ConvertToCommandFormat ignores it
            // there and sends 255.
            Index = index;
            needWriteToDevice = true;
        }

        /// <summary>
        /// The inx argument is a field ordinal. The INVALID_INDEX sentinel selects the all-fields
        /// path instead of one entry.
        /// </summary>
        private void Validation(ushort inx)
        {
            if (inx != INVALID_INDEX)
            {
                data[inx] = infos[inx].IsValid(data[inx]);
                return;
            }
            // Iterates the enum members rather than the array. Both give the same positions
            // because the table and the array are built from the same member count.
            foreach (Field fld in SMAH1.EnumInfoBase<Field>.GetFields())
                data[(int)fld] = infos[(int)fld].IsValid(data[(int)fld]);
        }

        /// <summary>
        /// Sao chép dữ liệu từ một đối tượng khác
        /// </summary>
        public void CopyFrom(FtuFieldSettingAnalogOutput src)
        {
            // Copies data.Length entries. Both objects are of this class, so their arrays have the
            // same length.
            Array.Copy(src.data, data, data.Length);
            CanChangeMultiParameter = src.CanChangeMultiParameter;
            // The pending mark is copied too, so the copy inherits the restriction on a further
            // single-parameter change.
            needWriteToDevice = src.needWriteToDevice;
            Index = src.Index;
            GroupIndex = src.GroupIndex;
        }
        #endregion

        #region Properties
        /// <summary>
        /// When true, UpdateIndex never throws and writes send 255 as the index.
        /// </summary>
        public bool CanChangeMultiParameter { get; set; }

        /// <summary>
        /// Ordinal of the field last changed through the indexer, or 100 when none is pending. It
        /// is written as the two-byte index in single-parameter mode.
        /// </summary>
        public ushort Index { get; set; }

        /// <summary>
        /// Sent as one byte, so only its low eight bits reach the device.
        /// </summary>
        public Groups GroupIndex { get; set; }

        /// <summary>
        /// Setting a value marks it pending through UpdateIndex, stores it, then clamps it in
        /// place. Reading it back can therefore give a different number than the one assigned.
        /// </summary>
        public uint this[Field fld]
        {
            // Returns the raw stored integer. Any scaling by DecimalPlace is left to the caller.
            get { return data[(int)fld]; }
            set
            {
                // UpdateIndex runs first, so a refused change throws before the array is touched.
                UpdateIndex((ushort)fld);
                data[(int)fld] = value;
                // Example: setting PhaseDetectionTime (min 4, step 2) to 7 stores 6. Setting it to
                // 3 rounds down to 2, which is then raised to the minimum of 4.
                Validation((ushort)fld);
            }
        }
        #endregion

        #region Field Info
        /// <summary>
        /// Các trường, thiết lập từng trường thì Attribute : 
        /// 1- mã nhóm - tên tham số
        /// 2- min,max,step, giá trị mặc định, số chữ số thập phân
        /// 3- đơn vị  
        /// 4- danh sách các lựa chọn.
        /// </summary>
        public enum Field { 
            /// <summary>
            /// Each attribute supplies four strings that FieldInfo parses: tab-separated group
            /// number, group title and item title; space-separated min, max, step, default and
            /// decimal places; the unit; and comma-separated options. Here that gives Min 10, Max
            /// 900, Step 1, Default 400, no decimals.
            /// </summary>
            [DescriptionsAttribute
                ("0\tPhase\tPickup Level", 
                "10 900 1 400 0", 
                "A", 
                "")]
            PhasePickupLevel ,
            /// <summary>
            /// Step 2 with two decimal places means valid stored values are the even integers from
            /// 4 to 1000.
            /// </summary>
            [DescriptionsAttribute
                ("0\tPhase\tDetection Time", 
                "4 1000 2 4 2", 
                "s", 
                "")]
            PhaseDetectionTime,
            [DescriptionsAttribute
                ("0\tPhase\tCold Load Multiplier", 
                "1 10 1 2 0", 
                "", 
                "")]
            PhaseColdLoadMultiplier,
            [DescriptionsAttribute
                ("0\tPhase\tCold Load Time", 
                "0 180 1 1 0", 
                "minute", 
                "")]
            PhaseColdLoadTime,
            [DescriptionsAttribute
                ("0\tPhase\t2nd Harmonic Block", 
                "0 1 1 1 0", 
                "", 
                "No, Yes")]
            Phase2ndHarmonicBlock,
            [DescriptionsAttribute
                ("0\tPhase\tFault Direction", 
                "0 2 1 0 0", 
                "", 
                "Off, Forward, Reverse")]
            PhaseFaultDirection,
            [DescriptionsAttribute
                ("0\tPhase\tFall Time", 
                "0 300 2 0 2", 
                "s", 
                "")]
            PhaseFallTime,
            [DescriptionsAttribute
                ("0\tPhase\tPermanent Time", 
                "1 180 1 20 0", 
                "s", 
                "")]
            PhasePermanentTime,
            [DescriptionsAttribute
                ("0\tPhase\tTemporary Time", 
                "1 180 1 2 0", 
                "s", 
                "")]
            PhaseTemporaryTime,
            [DescriptionsAttribute
                ("0\tPhase\tFunction In Use", 
                "0 1 1 1 0", 
                "", 
                "Off, On")]
            PhaseFunctionInUse,

            [DescriptionsAttribute
                ("1\tGround\tPickup Level", 
                "2 900 1 60 0", 
                "A", 
                "")]
            GroundPickupLevel,
            [DescriptionsAttribute
                ("1\tGround\tDetection Time", 
                "4 1000 2 4 2", 
                "s", 
                "")]
            GroundDetectionTime,
            [DescriptionsAttribute
                ("1\tGround\tCold Load Multiplier", 
                "1 10 1 2 0", 
                "", 
                "")]
            GroundColdLoadMultiplier,
            [DescriptionsAttribute
                ("1\tGround\tCold Load Time", 
                "0 180 1 1 0", 
                "minute", 
                "")]
            GroundColdLoadTime,
            [DescriptionsAttribute
                ("1\tGround\t2nd Harmonic Block", 
                "0 1 1 1 0", 
                "", 
                "No, Yes")]
            Ground2ndHarmonicBlock,
            [DescriptionsAttribute
                ("1\tGround\tFault Direction", 
                "0 2 1 0 0", 
                "", 
                "Off, Forward, Reverse")]
            GroundFaultDirection,
            [DescriptionsAttribute
                ("1\tGround\tFall Time", 
                "0 300 2 0 2", 
                "s", 
                "")]
            GroundFallTime,
            [DescriptionsAttribute
                ("1\tGround\tPermanent Time", 
                "1 180 1 20 0", 
                "s", 
                "")]
            GroundPermanentTime,
            [DescriptionsAttribute
                ("1\tGround\tTemporary Time", 
                "1 180 1 2 0", 
                "s", 
                "")]
            GroundTemporaryTime,
            [DescriptionsAttribute
                ("1\tGround\tFunction In Use", 
                "0 1 1 1 0", 
                "", 
                "Off, On")]
            GroundFunctionInUse,

            [DescriptionsAttribute
                ("2\tNPS\tI2/I1 Pickup Level", 
                "20 100 1 40 0", 
                "%", 
                "")]
            NPSI2I1PickupLevel,
            [DescriptionsAttribute
                ("2\tNPS\tDetection Time", 
                "10 30000 2 10 2", 
                "s", 
                "")]
            NPSDetectionTime,
            [DescriptionsAttribute
                ("2\tNPS\tI1 Threshold", 
                "5 100 1 50 0", 
                "A", 
                "")]
            NPSI1Threshold,
            [DescriptionsAttribute
                ("2\tNPS\t2nd Harmonic Block", 
                "0 1 1 1 0", 
                "", 
                "No, Yes")]
            NPS2ndHarmonicBlock,
            [DescriptionsAttribute
                ("2\tNPS\tFunction In Use", 
                "0 1 1 0 0",
                "", 
                "Off, On")]
            NPSFunctionInUse,

            [DescriptionsAttribute
                ("3\tSEF\t3I0 Pickup Current", 
                "1 200 1 50 1", 
                "A", 
                "")]
            SEF3I0PickupCurrent,
            [DescriptionsAttribute
                ("3\tSEF\t-3V0 Pickup Voltage", 
                "0 80 1 30 0", 
                "%", 
                "")]
            SEFN3V0PickupVoltage,
            /// <summary>
            /// With step 15, IsValid rounds 100 down to 90 and 350 down to 345.
            /// </summary>
            [DescriptionsAttribute
                ("3\tSEF\tMax. Torque Angle", 
                "0 345 15 90 0", 
                "°", 
                "")]
            SEFMaxTorqueAngle,
            [DescriptionsAttribute
                ("3\tSEF\tDetection Time", 
                "1 300 1 10 1", 
                "s", 
                "")]
            SEFDetectionTime,
            [DescriptionsAttribute
                ("3\tSEF\tIoCos Pickup Mode", 
                "0 1 1 1 0", 
                "", 
                "No, Yes")]
            SEFIoCosPickupMode,
            [DescriptionsAttribute
                ("3\tSEF\tOperating Sector Size", 
                "30 90 1 50 0", 
                "", 
                "")]
            SEFOperatingSectorSize,
            [DescriptionsAttribute
                ("3\tSEF\t2nd Harmonic Block", 
                "0 1 1 1 0", 
                "", 
                "No, Yes")]
            SEF2ndHarmonicBlock,
            [DescriptionsAttribute
                ("3\tSEF\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            SEFFunctionInUse,

            [DescriptionsAttribute
                ("4\tDirection\t3V1 Threshold", 
                "0 100 1 20 0", 
                "%", 
                "")]
            Direction3V1Threshold,
            [DescriptionsAttribute
                ("4\tDirection\t3I1 Threshold", 
                "0 100 1 20 0", 
                "%", 
                "")]
            Direction3I1Threshold,
            [DescriptionsAttribute
                ("4\tDirection\t3I1 Max. Torque Angle", 
                "0 355 5 300 0", 
                "°", 
                "")]
            Direction3I1MaxTorqueAngle,
            [DescriptionsAttribute
                ("4\tDirection\t-3V0 Threshold", 
                "0 100 1 20 0", 
                "%", 
                "")]
            DirectionN3V0Threshold,
            [DescriptionsAttribute
                ("4\tDirection\t3I0 Threshold", 
                "0 100 1 20 0", 
                "%", 
                "")]
            Direction3I0Threshold,
            [DescriptionsAttribute
                ("4\tDirection\t3I0 Max. Torque Angle", 
                "0 355 5 330 0", 
                "°", 
                "")]
            Direction3I0MaxTorqueAngle,

            [DescriptionsAttribute
                ("5\t2nd Harmonic Detection\tHarmonic Level", 
                "5 50 1 20 0", 
                "%", 
                "")]
            SecondHarmonicLevel,
            [DescriptionsAttribute
                ("5\t2nd Harmonic Detection\tDetection Time", 
                "2 100 2 2 2", 
                "s", 
                "")]
            SecondDetectionTime,
            [DescriptionsAttribute
                ("5\t2nd Harmonic Detection\tFunction In Use", 
                "0 1 1 1 0", 
                "", 
                "Off, On")]
            SecondFunctionInUse,

            [DescriptionsAttribute
                ("6\tOpen Line Detection\tVolt ON Level", 
                "50 90 5 80 0", 
                "%", 
                "")]
            OpenlinedetectionVoltONLevel,
            [DescriptionsAttribute
                ("6\tOpen Line Detection\tVolt OFF Level", 
                "30 75 5 50 0", 
                "%", 
                "")]
            OpenlinedetectionVoltOFFLevel,
            [DescriptionsAttribute
                ("6\tOpen Line Detection\tDelay Time", 
                "1 300 1 4 1", 
                "s", 
                "")]
            OpenlinedetectionDelayTime,
            [DescriptionsAttribute
                ("6\tOpen Line Detection\tFunction In Use", 
                "0 1 1 1 0", 
                "", 
                "Off, On")]
            OpenlinedetectionFunctionInUse,

            [DescriptionsAttribute
                ("7\tPhase Synch Check\tPhase Difference", 
                "5 60 1 30 0", 
                "°", 
                "")]
            PhaseSynchcheckPhaseDifference,
            /// <summary>
            /// A lone option of "True" is not a choice list. FieldInfo reads it as HasDisable, so 0
            /// is accepted here even though Min is 5.
            /// </summary>
            [DescriptionsAttribute
                ("7\tPhase Synch check\tFrequency Difference", 
                "5 200 1 50 2", 
                "Hz", 
                "True")]
            PhaseSynchcheckFrequencyDifference,
            [DescriptionsAttribute
                ("7\tPhase Synch check\tVoltage Difference", 
                "0 50 1 20 0", 
                "%", 
                "")]
            PhaseSynchcheckVoltageDifference,
            [DescriptionsAttribute
                ("7\tPhase Synch check\tOn Delay Time", 
                "1 300 1 10 1", 
                "s", 
                "")]
            PhaseSynchcheckOnDelayTime,
            [DescriptionsAttribute
                ("7\tPhase Synch check\tOff Delay Time", 
                "0 1000 2 100 2", 
                "s", 
                "")]
            PhaseSynchcheckOffDelayTime,
            [DescriptionsAttribute
                ("7\tPhase Synch check\tFunction In Use", 
                "0 1 1 1 0", 
                "", 
                "Off, On")]
            PhaseSynchcheckFunctionInUse,

            [DescriptionsAttribute
                ("8\tUnder Voltage Detection\tPickup Level", 
                "30 95 1 80 0", 
                "%", 
                "")]
            UnderVoltageDetectionPickupLevel,
            [DescriptionsAttribute
                ("8\tUnder Voltage Detection\tDelay Time", 
                "1 1800 1 10 1", 
                "s", 
                "")]
            UnderVoltageDetectionDelayTime,
            [DescriptionsAttribute
                ("8\tUnder Voltage Detection\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            UnderVoltageDetectionFunctionInUse,

            [DescriptionsAttribute
                ("9\tOver Voltage Detection\tPickup Level", 
                "105 150 1 120 0", 
                "%", 
                "")]
            OverVoltageDetectionPickupLevel,
            [DescriptionsAttribute
                ("9\tOver Voltage Detection\tDelay Time", 
                "1 1800 1 10 1", 
                "s", 
                "")]
            OverVoltageDetectionDelayTime,
            [DescriptionsAttribute
                ("9\tOver Voltage Detection\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            OverVoltageDetectionFunctionInUse,

            /// <summary>
            /// With DecimalPlace 2, the stored integer 4980 carries two decimal digits, 49.80.
            /// </summary>
            [DescriptionsAttribute
                ("10\tUnder Frequency Detection\tPickup Level", 
                "4700 5998 1 4980 2", 
                "Hz", 
                "")]
            UnderFrequencyDetectionPickupLevel,
            [DescriptionsAttribute
                ("10\tUnder Frequency Detection\tDelay Time", 
                "1 10 1 1 0", 
                "s", 
                "")]
            UnderFrequencyDetectionDelayTime,
            [DescriptionsAttribute
                ("10\tUnder Frequency Detection\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            UnderFrequencyDetectionFunctionInUse,

            [DescriptionsAttribute
                ("11\tOver Frequency Detection\tPickup Level", 
                "5002 6300 1 6020 2", 
                "Hz", 
                "")]
            OverFrequencyDetectionPickupLevel,
            [DescriptionsAttribute
                ("11\tOver Frequency Detection\tDelay Time", 
                "1 10 1 1 0", 
                "s", 
                "")]
            OverFrequencyDetectionDelayTime,
            [DescriptionsAttribute
                ("11\tOver Frequency Detection\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            OverFrequencyDetectionFunctionInUse,

            /// <summary>
            /// Default equals Max, so the high alarms start at their upper limit.
            /// </summary>
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tPhase Current", 
                "1 16000 1 16000 0", 
                "A", 
                "")]
            AnalogHighAlarmPhaseCurrent,
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tGround Current", 
                "1 16000 1 16000 0", 
                "A", 
                "")]
            AnalogHighAlarmGroundCurrent,
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tNPS Current", 
                "1 16000 1 16000 0", 
                "A", 
                "")]
            AnalogHighAlarmNPSCurrent,
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tPhase Voltage", 
                "1 38000 1 16000 0", 
                "V", 
                "")]
            AnalogHighAlarmPhaseVoltage,
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tSystem Power", 
                "1 54000 1 54000 0", 
                "KVA", 
                "")]
            AnalogHighAlarmSystemPower,
            [DescriptionsAttribute
                ("12\tAnalog High Alarm\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            AnalogHighAlarmFunctionInUse,

            /// <summary>
            /// Min is 0 and there is no HasDisable, so 0 is reachable through the normal range
            /// check.
            /// </summary>
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tPhase Current", 
                "0 15999 1 0 0", 
                "A", 
                "")]
            AnalogLowAlarmPhaseCurrent,
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tGround Current", 
                "0 15999 1 0 0", 
                "A", 
                "")]
            AnalogLowAlarmGroundCurrent,
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tNPS Current", 
                "0 15999 1 0 0", 
                "A", 
                "")]
            AnalogLowAlarmNPSCurrent,
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tPhase Voltage", 
                "0 37999 1 0 0", 
                "V", 
                "")]
            AnalogLowAlarmPhaseVoltage,
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tSystem Power", 
                "0 53999 1 0 0", 
                "KVA", 
                "")]
            AnalogLowAlarmSystemPower,
            [DescriptionsAttribute
                ("13\tAnalog Low Alarm\tFunction In Use", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            AnalogLowAlarmFunctionInUse,

            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tFault Count", 
                "1 3 1 2 0", 
                "", 
                "")]
            SectionalizerFaultCount,
            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tReset Time", 
                "1 240 1 30 0", 
                "s", 
                "")]
            SectionalizerResetTime,
            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tOT Closing", 
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            SectionalizerOTClosing,
            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tOT Source Side", 
                "0 2 1 0 0", 
                "", 
                "Both, ABC, RST")]
            SectionalizerOTSourceSide,
            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tOT Closing Time", 
                "30 600 1 180 0", 
                "s", 
                "")]
            SectionalizerOTClosingTime,
            /// <summary>
            /// Three options on the range 0 to 2: value 0 is Off, 1 is Current/Voltage and 2 is
            /// Voltage.
            /// </summary>
            [DescriptionsAttribute
                ("14\tAuto Sectionalizing\tFunction In Use", 
                "0 2 1 0 0", 
                "", 
                "Off, Current/Voltage, Voltage")]
            SectionalizerFunctionInUse,

        }

        /// <summary>
        /// Thông tin mô tả một trường
        /// </summary>
        public class FieldInfo {
            /// <summary>
            /// Tạo một trường
            /// </summary>
            /// <param name="fld">Loại trường</param>
            public FieldInfo(Field fld) {
                // The four attribute strings are read by position 0 to 3 from the member's
                // Descriptions attribute. The order of strings in each attribute must match these
                // indices.
                Field = fld;
                Dim = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 2);
                // Example: "0 300 2 0 2" gives Min 0, Max 300, Step 2, Default 0 and DecimalPlace
                // 2. Fewer than five tokens, or a non-numeric one, throws.
                string[] limits = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split(' ');
                Min = uint.Parse(limits[0]);
                Max = uint.Parse(limits[1]);
                Step = uint.Parse(limits[2]);
                Default = uint.Parse(limits[3]);
                DecimalPlace = byte.Parse(limits[4]);
                // Empty entries are dropped, so an empty option string gives an empty list instead
                // of one blank item.
                string[] items = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 3).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Items = Enumerable.Select(items, s => s.Trim()).ToList().AsReadOnly();

                // The title string needs two tabs. For example, "1\tGround\tPickup Level" gives
                // GroupIndex 1, GroupTitle "Ground" and ItemTitle "Pickup Level".
                string[] titles = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 0).Split('\t');
                GroupIndex = int.Parse(titles[0]);
                GroupTitle = titles[1];
                ItemTitle = titles[2];                
                // A single option is never a real choice list. It must read as a boolean, since
                // bool.Parse throws otherwise, and it is moved into HasDisable with the list
                // emptied.
                if (Items.Count == 1)
                {
                    HasDisable = bool.Parse(Items[0]);
                    Items = new List<string>().AsReadOnly();
                }
                else
                    HasDisable = false;
            }

            /// <summary>
            /// Loại trường
            /// </summary>
            public Field Field { get; protected set; }
            /// <summary>
            /// Tên trường
            /// </summary>
            public string ItemTitle { get; protected set; }
            /// <summary>
            /// Tên nhóm
            /// </summary>
            public string GroupTitle { get; protected set; }
            /// <summary>
            /// Thứ tự của nhóm
            /// </summary>
            public int GroupIndex { get; protected set; }
            /// <summary>
            /// Giá trị nhỏ nhất
            /// </summary>
            public uint Min { get; protected set; }
            /// <summary>
            /// Giá trị lớn nhất
            /// </summary>
            public uint Max { get; protected set; }
            /// <summary>
            /// Giá trị bước nhảy
            /// </summary>
            public uint Step { get; protected set; }
            /// <summary>
            /// Giá trị mặc định
            /// </summary>
            public uint Default { get; protected set; }
            /// <summary>
            /// Số chữ số ở phần thập phân
            /// </summary>
            public byte DecimalPlace { get; protected set; }
            /// <summary>
            /// Danh sách các lựa chọn
            /// </summary>
            public ReadOnlyCollection<string> Items { get; protected set; }
            /// <summary>
            /// Có giá trị lựa chọn Off không
            /// </summary>
            public bool HasDisable { get; protected set; }
            /// <summary>
            /// Đơn vị
            /// </summary>
            public string Dim { get; protected set; }

            /// <summary>
            /// Kiểm tra một giá trị, nếu không hợp lệ sẽ thay đổi thành hợp lệ để trả về.
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public uint IsValid(uint value)
            {
                // Rounds down to a multiple of Step before range checks. For example, 47 with step
                // 5 becomes 45. Step comes from the attribute and is non-zero for every member
                // shown.
                if (value % Step != 0)
                    value -= (value % Step);
                // Zero is checked after rounding, so with HasDisable any value below Step also
                // collapses to 0 and is kept as the disabled value instead of being raised to Min.
                if (HasDisable && value == 0)
                    return value; // Cho phép nhận giá trị dis

                // Clamping runs after rounding, so a value raised to Min or lowered to Max takes
                // that limit exactly.
                if (value < Min) value = Min;
                if (value > Max) value = Max;
                return value;
            }

            /// <summary>
            /// Thông tin mô tả đầy đủ, bao gồm tên group
            /// </summary>
            public string FullTitle{
                get{ 
                    // Every shown member has a group title, so this normally gives "Group: Item",
                    // for example "Phase: Pickup Level".
                    if (!string.IsNullOrEmpty(GroupTitle))
                        return GroupTitle + ": " + ItemTitle;
                    return ItemTitle;
                } 
            }
        }
        #endregion
    }
}
