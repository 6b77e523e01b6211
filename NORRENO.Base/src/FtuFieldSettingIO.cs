using SMAH1;
using SMAH1.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORRENO.Base {
    /// <summary>
    /// Setting IO
    /// </summary>
    public class FtuFieldSettingIO : FtuFieldBase {

        #region Field

        /// <summary>
        /// Each attribute holds "group index\tgroup title\titem title", then "min max step default
        /// show", then the unit, then comma-separated choices. Enum values must stay consecutive
        /// from 0, because they index the info table and the data array, and that array order is
        /// the wire order.
        /// </summary>
        public enum Field {
			/// <summary>
			/// Switch On Time
			/// </summary>
			[Descriptions("7\t\tSwitch On Time", "100 30000 1 500 True", "ms", "")]
			SwitchOnTime,
			/// <summary>
			/// Feeding Path
			/// </summary>
			[Descriptions("0\tAC Rating\tFeeding", "0 1 1 0 True", "", "Normal, Reverse")]
			ACRatingFeeding,
			/// <summary>
			/// When choices are listed, the stored value is an index into them. Here 0 means
			/// Disable and 1 means Enable.
			/// </summary>
			[Descriptions("0\tAC Rating\tFactory", "0 1 1 0 True", "", "Disable, Enable")]
			ACRatingFactory,
			[Descriptions("0\tAC Rating\tCT Ratio", "100 1000 1 1000 True", "/1 turn", "")]
			ACRatingCTRatio,
			/// <summary>
			/// The fifth number is the Show flag, so this field is hidden from the web interface.
			/// </summary>
			[Descriptions("0\tAC Rating\tPT Ratio", "100 400 1 200 False", "/1 turn", "")]
			ACRatingPTRatio,

			/// <summary>
			/// Debounce Time
			/// </summary>
			[Descriptions("8\tDebounce\tDebounce Time", "2 128 1 50 True", "ms", "")]
			DebounceDebounceTime,

			[Descriptions("5\tFI Reset Method\tFI Reset Select", "0 1 1 0 True", "", "Manual, Auto")]
			FIResetMethodFIResetSelect,
			[Descriptions("5\tFI Reset Method\tFI Time Out", "0 12 1 0 True", "hour", "")]
			FIResetMethodFITimeOut,

			/// <summary>
			/// Min 0 here is an ordinary lower bound. This class has no separate disable handling.
			/// </summary>
			[Descriptions("6\tAutomatic Battery\tChecking Cycle", "0 30 1 0 True", "day", "")]
			AutomaticBatteryCheckingCycle,
			[Descriptions("6\tAutomatic Battery\tChecking Time (Hour)", "0 23 1 0 True", "hour", "")]
			AutomaticBatteryCheckingTimeHour,
			[Descriptions("6\tAutomatic Battery\tChecking Time (Minute)", "0 59 1 0 True", "minute", "")]
			AutomaticBatteryCheckingTimeMin,

			/// <summary>
			/// Live Load
			/// </summary>
			[Descriptions("4\tClose Interlock\tLive Load", "0 1 1 1 True", "", "No, Yes")]
			CloseInterlockLiveLoad,
			/// <summary>
			/// Sync.Fail
			/// </summary>
			[Descriptions("4\tClose Interlock\tSync.Fail", "0 1 1 1 True", "", "No, Yes")]
			CloseInterlockSyncFail,

			/// <summary>
			/// With step 100, a value of 150 is stored as 100. A value of 50 rounds to 0 and is
			/// then lifted to Min, 100.
			/// </summary>
			[Descriptions("0\tAC Rating\tDelay Time AC Supply", "100 60000 100 5000 True", "ms", "")]
			ACRatingDelayTimeACSupply,
			/// <summary>
			/// Values are whole volts in steps of 10. For example, 20005 becomes 20000 and 45000 is
			/// capped to 40000.
			/// </summary>
			[Descriptions("0\tAC Rating\tRated Voltage", "1000 40000 10 20000 True", "V", "")]
			ACRatingRatedVoltage,
			[Descriptions("0\tAC Rating\tRated Current", "100 5000 10 1000 True", "A", "")]
			ACRatingRatedCurrent,

			/// <summary>
			/// Demand Interval
			/// </summary>
			[Descriptions("1\tDemand Setting\tBlock Interval", "0 2 1 0 True", "minute", "15, 30, 60")]
			DemandSettingDemandInterval,
			/// <summary>
			/// Rolling Interval
			/// </summary>
			[Descriptions("1\tDemand Setting\tRolling Interval", "0 4 1 0 True", "minute", "1, 5, 15, 30, 60")]
			DemandSettingRollingInterval,

			[Descriptions("2\tEnergy Profile\tProfile Type", "0 1 1 0 True", "", "Monthly, Weekly")]
			EnergyProfileProfileType,
			[Descriptions("2\tEnergy Profile\tReset Day", "0 6 1 0 True", "", "Monday, Tuesday, Wednesday, Thursday, Friday, Saturday, Sunday")]
			EnergyProfileResetDay,
			/// <summary>
			/// The range stops at 28 so every month has the chosen day.
			/// </summary>
			[Descriptions("2\tEnergy Profile\tReset Date", "1 28 1 1 True", "", "")]
			EnergyProfileResetDate,

			[Descriptions("3\tWaveform Trigger\tPre 1st Cycle", "1 5 1 1 True", "cycle", "")]
			WaveformTriggerPre1stCycle,
			[Descriptions("3\tWaveform Trigger\tPost 2nd Cycle", "1 5 1 1 True", "cycle", "")]
			WaveformTriggerPost2ndCycle,
			[Descriptions("3\tWaveform Trigger\tPre 2nd Cycle", "1 10 1 1 True", "cycle", "")]
			WaveformTriggerPre2ndCycle,

			/// <summary>
			/// Debounce Mode
			/// </summary>
			[Descriptions("8\tDebounce\tDebounce Mode", "0 1 1 1 True", "", "Disable, Enable")]
			DebounceDebounceMode,

			/// <summary>
			/// Chattering Mode
			/// </summary>
			[Descriptions("9\tChattering\tChattering Mode", "0 1 1 0 True", "", "Disable, Enable")]
			ChatteringChatteringMode,
			/// <summary>
			/// Change per Second
			/// </summary>
			[Descriptions("9\tChattering\tChange per Second", "1 20 1 4 True", "", "")]
			ChatteringChangePerSecond,

			/// <summary>
			/// A-B-C or A-C-B
			/// </summary>
			[Descriptions("0\tAC Rating\tPhase Rotation", "0 1 1 0 True", "", "A-B-C, A-C-B")]
			PhaseRotation,
			/// <summary>
			/// 50Hz or 60Hz
			/// </summary>
			[Descriptions("0\tAC Rating\tLine Frequency", "0 1 1 0 True", "", "50 Hz, 60 Hz")]
			LineFrequency,

			/// <summary>
			/// Battery Test Pulse Width
			/// </summary>
			[Descriptions("10\t\tBattery Test Pulse Width", "10 8000 10 2000 True", "ms", "")]
			BatteryTestPulseWidth,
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
            public FieldInfo(FtuFieldSettingIO.Field fld) {
                this.Field = fld;
                this.Dim = EnumInfoBase<Field>.GetFieldDescription(fld, 2);

                string[] strs = EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split(' ');
                this.Min = ushort.Parse(strs[0]);
                this.Max = ushort.Parse(strs[1]);
                this.Step = ushort.Parse(strs[2]);
                this.Default = ushort.Parse(strs[3]);
                // The show flag is parsed from text, so "True" and "False" in any case are
                // accepted. Any other text throws.
                this.Show = bool.Parse(strs[4]);
                // An empty choice list gives an empty Items collection. Spaces around each choice
                // are trimmed.
                var items = EnumInfoBase<Field>.GetFieldDescription(fld, 3).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Items = items.Select(s => s.Trim() ).ToList().AsReadOnly();
				
                // An empty middle part, as in "7\t\tSwitch On Time", gives an empty group title,
                // not an error.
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
            /// Show in Web Interface
            /// </summary>
            public bool Show { get; protected set; }
            /// <summary>
            /// Item list for field
            /// </summary>
            public System.Collections.ObjectModel.ReadOnlyCollection<string> Items { get; protected set; }
            /// <summary>
            /// The return unit for this field
            /// </summary>
            public string Dim { get; protected set; }
            /// <summary>
            /// Full title
            /// </summary>
            public string FullTitle {
                get {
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
                // Rounds down to a multiple of Step. Step must not be zero, or the modulo throws.
                if ( value % Step != 0 ) {
                    value -= (ushort)(value % Step);
                }

                // Unlike the PQM settings, 0 gets no special treatment here, so any value below
                // Min is lifted to Min.
                if (value < Min) {
                    value = Min;
                }

                if (value > Max) {
                    value = Max;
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
        const ushort SET_ALL_INDEX = 255;
        /// <summary>
        /// Minimum number of bytes the device reply must hold from the start offset. It is passed
        /// to the base class as the command length.
        /// </summary>
        const ushort LENGTH = 68;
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
        public static FieldInfo FieldInfoOf(FtuFieldSettingIO.Field fld) {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        private static void CreateFieldInfo() {
            // The lock keeps concurrent first callers from building the table twice or reading a
            // half-filled array.
            lock (lockObject) {
                if (infos == null) {
                    int maxField = SMAH1.EnumInfoBase<FtuFieldSettingIO.Field>.GetFields().Count;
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
        public FtuFieldSettingIO()
            : base(Commands.GetSettingIO, Commands.SetSettingIO, LENGTH) {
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
            lst.AddRange( tempBuffer ); /// Send number 0 for nearest command			
        }
        /// <summary>
        /// Convert from command format
        /// </summary>
        /// <param name="data">The data received from ftu</param>
        /// <returns>True success</returns>
        protected override bool ConvertFromCommandFormat(byte[] data, int start) {
            // Too-short replies are rejected before any field is touched.
            if (data.Length - start < LENGTH) {
                return false;
            }

            try {
                this.Index = INVALID_INDEX;
                start += 2; /// first command

                int count = WorkFunctions.ToIntLE(data, start);
                start += 2;
                // Caps the device count to the known fields. Fields beyond a smaller count keep
                // their previous values.
                count = Math.Min(count, this.data.Length);

                for (int i = 0; i < count; i++) {
                    this.data[i] = WorkFunctions.ToIntLE(data, start);
                    start += 2;
                }

                // Device values are clamped like user input.
                Validation(INVALID_INDEX);
            } catch {
                // A parse failure returns false, but fields already read in this loop stay
                // overwritten.
                return false;
            }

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

            // Layout is index word, count word, then each value, all little-endian. With 30 fields
            // that is 2 + 2 + 60 = 64 bytes.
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
            // In single-change mode a second change is refused until the first has been written to
            // the device.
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
                foreach(Field f in SMAH1.EnumInfoBase<FtuFieldSettingIO.Field>.GetFields()) {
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
                // is stored and clamped.
                UpdateIndex((ushort)fld);
                this.data[(int)fld] = value;
                Validation((ushort)fld);
            }
        }

        /// <summary>
        /// Copies values, mode, pending flag and index, so the copy sends the same change the
        /// source would. The source must have at least as many values as this instance.
        /// </summary>
        public void CopyFrom(FtuFieldSettingIO src) {
            Array.Copy(src.data, this.data, this.data.Length);
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            this.needWriteToDevice = src.needWriteToDevice;
            this.Index = src.Index;
        }
    }
}
