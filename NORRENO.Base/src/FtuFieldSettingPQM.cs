using SMAH1;
using SMAH1.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORRENO.Base {
    /// <summary>
    /// Setting PQM
    /// </summary>
    public class FtuFieldSettingPQM : FtuFieldBase {

        #region Field
        /// <summary>
        /// Each attribute holds, in order: "group index\tgroup title\titem title", then "min max
        /// step default decimal places", then the unit, then whether 0 means disabled. FieldInfo
        /// parses this exact layout, so a malformed entry throws on first use. Enum values must
        /// stay consecutive from 0, because they index both the info table and the data array, and
        /// that array order is the wire order.
        /// </summary>
        public enum Field {
            /// <summary>
            /// Detection Level
            /// </summary>
            [Descriptions("0\tVoltage Unbalance\tDetection Level", "1 100 1 30 0", "%", "true")]
            VoltageUnbalanceDetectionLevel,
            /// <summary>
            /// Detection Time
            /// </summary>
            [Descriptions("0\tVoltage Unbalance\tDetection Time", "1 600 1 1 1", "s", "false")]
            VoltageUnbalanceDetectionTime,

            [Descriptions("1\tCurrent Unbalance\tDetection Level", "1 100 1 30 0", "%", "true")]
            CurrentUnbalanceDetectionLevel,
            [Descriptions("1\tCurrent Unbalance\tDetection Time", "1 600 1 1 1", "s", "false")]
            CurrentUnbalanceDetectionTime,

            [Descriptions("2\tSag\tDetection Level", "50 99 1 90 0", "%", "true")]
            SagDetectionLevel,
            [Descriptions("2\tSag\tDetection Cycle", "1 10 1 2 0", "", "false")]
            SagDetectionCycle,

            [Descriptions("3\tSwell\tDetection Level", "101 150 1 120 0", "%", "true")]
            SwellDetectionLevel,
            [Descriptions("3\tSwell\tDetection Cycle", "1 10 1 2 0", "", "false")]
            SwellDetectionCycle,

            [Descriptions("4\tInterruption\tDetection Level", "10 49 1 10 0", "%", "true")]
            InterruptionDetectionLevel,
            [Descriptions("4\tInterruption\tDetection Cycle", "1 10 1 2 0", "", "false")]
            InterruptionDetectionCycle,

            [Descriptions("5\tVoltage THD Alarm\tAlarm Level", "0 100 1 0 0", "%", "false")]
            VoltageTHDAlarmAlarmLevel,
            [Descriptions("5\tVoltage THD Alarm\tDetection Time", "2 600 2 4 1", "s", "false")]
            VoltageTHDAlarmDetectionTime,

            [Descriptions("6\tCurrent THD Alarm\tAlarm Level", "0 100 1 0 0", "%", "false")]
            CurrentTHDAlarmAlarmLevel,
            [Descriptions("6\tCurrent THD Alarm\tDetection Time", "2 600 2 4 1", "s", "false")]
            CurrentTHDAlarmDetectionTime,
        };
        #endregion Field

        #region FieldInfo
        /// <summary>
        /// Create infomation of field
        /// </summary>
        public class FieldInfo {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="fld">field</param>
            public FieldInfo(FtuFieldSettingPQM.Field fld) {
                this.Field = fld;
                // Description slot 2 is the unit and may be empty, as for the cycle fields.
                this.Dim = EnumInfoBase<Field>.GetFieldDescription(fld, 2);

                // The numbers are space separated and must all parse. Min, Max, Step and Default
                // must fit in a ushort, and DecimalPlace must fit in a byte.
                string[] strs = EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split(' ');
                this.Min = ushort.Parse(strs[0]);
                this.Max = ushort.Parse(strs[1]);
                this.Step = ushort.Parse(strs[2]);
                this.Default = ushort.Parse(strs[3]);
                this.DecimalPlace = byte.Parse(strs[4]);
                // Slot 3 must be "true" or "false" (any case), otherwise bool.Parse throws.
                this.HasDisable = bool.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 3));

                // The group index only orders groups on screen. It is independent of the enum
                // order.
                string[] grpstrs = EnumInfoBase<Field>.GetFieldDescription(fld, 0).Split('\t');
                this.GroupIndex = int.Parse(grpstrs[0]);
                this.GroupTitle = grpstrs[1];
                this.ItemTitle = grpstrs[2];
            }

            /// <summary>
            /// Detail field
            /// </summary>
            public Field Field { get; protected set; }
            /// <summary>
            /// The item title
            /// </summary>
            public string ItemTitle { get; protected set; }
            /// <summary>
            /// The goup title
            /// </summary>
            public string GroupTitle { get; protected set; }
            /// <summary>
            /// The goup index
            /// </summary>
            public int GroupIndex { get; protected set; }
            /// <summary>
            /// Minimum value
            /// </summary>
            public ushort Min { get; protected set; }
            /// <summary>
            /// Maximum value
            /// </summary>
            public ushort Max { get; protected set; }
            /// <summary>
            /// Step
            /// </summary>
            public ushort Step { get; protected set; }
            /// <summary>
            /// Defaut
            /// </summary>
            public ushort Default { get; protected set; }
            /// <summary>
            /// Decimal place for this field
            /// </summary>
            public byte DecimalPlace { get; protected set; }
            /// <summary>
            /// Has disable value or not
            /// </summary>
            public bool HasDisable { get; protected set; }
            /// <summary>
            /// The return unit for this field
            /// </summary>
            public string Dim { get; protected set; }
            /// <summary>
            /// Full title
            /// </summary>
            public string FullTitle {
                get {
                    // With an empty group title only the item title is shown, with no leading ":
                    // ".
                    if (!string.IsNullOrEmpty(GroupTitle)) {
                        return GroupTitle + ": " + ItemTitle;
                    } else {
                        return ItemTitle;
                    }
                }
            }

            /// <summary>
            /// Check value is valid or replace by accepted value
            /// </summary>
            /// <param name="value">Value to check</param>
            /// <returns>Accepted value</returns>
            public ushort IsValid(ushort value) {
                // Rounds down to a multiple of Step. For example, VoltageTHDAlarmDetectionTime
                // (step 2) turns 7 into 6. Step must not be zero, or the modulo throws.
                if (value % this.Step != 0) {
                    value -= (ushort)(value % this.Step);
                }

                // Zero is checked after rounding and before the Min clamp, so fields marked as
                // having a disable value keep 0 even when Min is above 0. For example,
                // VoltageUnbalanceDetectionLevel (1..100) accepts 0.
                if (HasDisable && value == 0) {
                    return value;
                }

                // Without a disable value, rounding can land below Min and is lifted again. For
                // example, a step-2 time of 1 rounds to 0, then becomes 2.
                if (value < this.Min) {
                    value = this.Min;
                }

                if (value > this.Max) {
                    value = this.Max;
                }

                return value;
            }
        }
        #endregion FieldInfo

        #region define
        /// <summary>
        /// 100 doubles as "no single field changed" on the wire and as "validate every field" in
        /// Validation. It must stay above the highest field index.
        /// </summary>
        const ushort INVALID_INDEX = 100;
        /// <summary>
        /// Sent as the index word when several parameters are written at once.
        /// </summary>
        const ushort SET_ALL_INDEX = 255;
        /// <summary>
        /// Minimum number of bytes the device reply must hold from the start offset. It is passed
        /// to the base class as the command length.
        /// </summary>
        const ushort LENGTH = 52;
        #endregion

        #region static
        /// <summary>
        /// The infomation fields
        /// </summary>
        static object lockObject = new object();
        /// <summary>
        /// Built once on first use and shared by all instances. Entry i describes enum value i.
        /// </summary>
        static FieldInfo[] infos = null;

        /// <summary>
        /// Get Field Information by field
        /// </summary>
        /// <param name="fld">A Field</param>
        /// <returns>Information of field</returns>
        public static FieldInfo FieldInfoOf(FtuFieldSettingPQM.Field fld) {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        private static void CreateFieldInfo() {
            // The lock keeps concurrent first callers from building the table twice or reading a
            // half-filled array.
            lock (lockObject) {
                if (infos == null) {
                    int maxField = SMAH1.EnumInfoBase<FtuFieldSettingPQM.Field>.GetFields().Count;
                    infos = new FieldInfo[maxField];
                    for (int i = 0; i < maxField; i++) {
                        FieldInfo info = new FieldInfo((Field)i);
                        infos[i] = info;
                    }
                }
            }
        }
        #endregion static

        #region Params
        private ushort[] data;
        private bool needWriteToDevice;

        /// <summary>
        /// Can Change this or not. When can't, object will write to device when change value
        /// [Defaut = false]
        /// </summary>
        public bool CanChangeMultiParameter { get; set; }

        /// <summary>
        /// Detail parameter in array which changed. [Value 255 : all parameter]
        /// </summary>
        public ushort Index { get; set; }
        #endregion Params

        /// <summary>
        /// Constructor
        /// </summary>
        public FtuFieldSettingPQM()
            : base( Commands.GetSettingPQM, Commands.SetSettingPQM, LENGTH) {
            Index = INVALID_INDEX;
            CanChangeMultiParameter = false;
            needWriteToDevice = false;
            CreateFieldInfo();

            // New instances start at each field's default, so fields the device does not report
            // keep a sensible value.
            this.data = new ushort[infos.Length];
            for (int i = 0; i < this.data.Length; i++) {
                this.data[i] = infos[i].Default;
            }
        }
        /// <summary>
        /// Get command additional
        /// </summary>
        /// <param name="lst">input</param>
        protected override void GetCommandAdditional(List<byte> lst) {
            byte[] tempBuffer = new byte[2];
            // Two zero bytes follow the read command as its argument.
            lst.AddRange( tempBuffer ); /// Send number 0 for nearest command			
        }
        /// <summary>
        /// Convert from command format
        /// </summary>
        /// <param name="data">The data received from ftu</param>
        /// <returns>True success</returns>
        protected override bool ConvertFromCommandFormat(byte[] data, int start) {
            // Too-short replies are rejected before any field is touched, so current values
            // survive.
            if (data.Length - start < LENGTH) {
                return false;
            }

            try {
                this.Index = INVALID_INDEX;
                // Skips the leading index word of the reply.
                start += 2; /// first command

                int count = WorkFunctions.ToIntLE(data, start);
                start += 2;
                // Caps the device count to the known fields. Extra values are ignored, and fields
                // beyond a smaller count keep their previous values.
                count = Math.Min(count, this.data.Length);

                for (int i = 0; i < count; i++) {
                    this.data[i] = WorkFunctions.ToIntLE(data, start);
                    start += 2;
                }

                // Device values are clamped like user input, so out-of-range or off-step values
                // never stay in data.
                Validation(INVALID_INDEX);
            } catch {
                // A parse failure returns false, but fields already read in this loop stay
                // overwritten.
                return false;
            }

            // Only a successful read clears the pending-write flag.
            needWriteToDevice = false;
            return true;
        }
        /// <summary>
        /// Convert to command format
        /// </summary>
        /// <param name="lst">Buffer will be send</param>
        protected override void ConvertToCommandFormat(List<byte> lst) {
            byte[] tempBuffer = new byte[2];

            // Everything is clamped again before sending, since data may have come from CopyFrom.
            Validation(INVALID_INDEX);

            // Layout is index word, count word, then each value, all little-endian. With 16 fields
            // that is 2 + 2 + 32 = 36 bytes. The index is 255 in multi-change mode, otherwise the
            // last changed field, or 100 if none changed.
            WorkFunctions.ToArrayLE(CanChangeMultiParameter ? SET_ALL_INDEX : this.Index, tempBuffer, 0);
            lst.AddRange( tempBuffer );

            WorkFunctions.ToArrayLE((ushort)this.data.Length, tempBuffer, 0);
            lst.AddRange( tempBuffer );

            for (int i = 0; i < this.data.Length; i++) {
                WorkFunctions.ToArrayLE(this.data[i], tempBuffer, 0);
                lst.AddRange( tempBuffer );
            }
        }
        /// <summary>
        /// Mark previous device is write successful
        /// </summary>
        protected override void WriteToDeviceSuccessful() {
            needWriteToDevice = false;
        }

        private void UpdateIndex(ushort index) {
            // In single-change mode a second change is refused until WriteToDeviceSuccessful or a
            // successful read clears the pending flag. The caller must write the first change to
            // the device first.
            if( needWriteToDevice && !CanChangeMultiParameter ) {
                throw new Exception("Write to device before change parameter (See CanChangeMultiParameter)");
            }

            Index = index;
            needWriteToDevice = true;
        }

        private void Validation(ushort inx) {
            if(inx != INVALID_INDEX) {
                this.data[inx] = infos[inx].IsValid(this.data[inx]);
            } else {
                foreach(Field f in SMAH1.EnumInfoBase<FtuFieldSettingPQM.Field>.GetFields()) {
                    this.data[(int)f] = infos[(int)f].IsValid(this.data[(int)f]);
                }
            }
        }

        /// <summary>
        /// The field parameter
        /// </summary>
        /// <param name="fld">Field should get or set</param>
        /// <returns>The parameter</returns>
        public ushort this[Field fld] {
            get {
                return this.data[(int)fld];
            }
            set {
                // The index is recorded first, so a refused change stores nothing; then the value
                // is stored and clamped by Validation.
                UpdateIndex((ushort)fld);
                this.data[(int)fld] = value;
                Validation((ushort)fld);
            }
        }

        /// <summary>
        /// Copies values, mode, pending flag and index, so the copy sends the same change the
        /// source would. The source must have at least as many values as this instance.
        /// </summary>
        public void CopyFrom(FtuFieldSettingPQM src) {
            Array.Copy(src.data, this.data, this.data.Length);
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            this.needWriteToDevice = src.needWriteToDevice;
            this.Index = src.Index;
        }
    }
}
