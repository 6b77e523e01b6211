/*
 * Lazily builds one shared table of event-row metadata: the column headers of a converted event
 * row, per-category lists of ItemEvent descriptors, and the index bounds Converter uses to sort
 * events into display categories. The constructor fills each list from the FtuFieldReadOnly or
 * FtuFieldEventCounterInputExtend field enumerations. An event's Index is later used as a position
 * into the list for its category. All static accessors go through Instance, so the first read of
 * any of them creates the table.
 */
namespace NORRENO.Base.Fields.DownloadEvents
{
    using SMAH1;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    internal class Const
    {
        private Const() 
        {
            InitHeader();
            // member
            _AI_Ia_RMS = 0;
            // These assignments repeat the field initializers with the same values.
            _AI_Last_Fault_Ia = 31;
            _AI_Last_Fault_In = 34;

            _BI_IoCos_Status = 20;
            _BI_Hi_Temperature = 83;
            _BI_Source_Voltage_Unbalance = 57;
            _BI_Current_Unbalance = 58;
            _BI_Sag_Detection_A = 64;
            _BI_Current_THD_C = 78;
            _BI_Fault_Indicator_A = 21;
            _BI_System_Power_Low_Alarm = 56;
            _BI_Inrush_Detected = 59;
            _BI_Frequency_Diff = 63;
            _BI_Pickup_A = 79;
            _BI_Pickup_N = 82;
            _BI_Sectionalizer_Trip = 84;

            // Digital Input
            Fields = new Dictionary<InternalEventType, ReadOnlyCollection<ItemEvent>>();
            // One descriptor per digital input field, in enumeration order, with phase index 0 and
            // point types 193-195 mapped to classes 1-3 by ConvertMap.
            Fields.Add(InternalEventType.DigitalInput, EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields().Select((fld, i) =>
            {
                return new ItemEvent(FtuFieldReadOnly.FieldInfoOf(fld).ItemTitle,
                    0, RTU_EBI1, RTU_EBI2, RTU_EBI3);
            }).ToList().AsReadOnly());

            // Analog Input
            Fields.Add(InternalEventType.AnalogInput, EnumInfoBase<FtuFieldReadOnly.AnalogInputField>.GetFields().Select((fld, i) =>
            {
                // Analog items keep the field's own VIndex so Converter can place a non-fault
                // value in the matching phase column.
                return new ItemEvent(FtuFieldReadOnly.FieldInfoOf(fld).Title, 
                    FtuFieldReadOnly.FieldInfoOf(fld).VIndex, RTU_EAI1, RTU_EAI2, RTU_EAI3);
            }).ToList().AsReadOnly());

            // Counter Input
            Fields.Add(InternalEventType.CounterInput, EnumInfoBase<FtuFieldEventCounterInputExtend.Field>.GetFields().Select((fld, i) =>
            {
                // Counter items list only 196-198. An event with point type 202, which Converter
                // also routes to the counter branch, gets class 1 from ConvertMap's fallback.
                return new ItemEvent(FtuFieldEventCounterInputExtend.FieldInfoOf(fld).Title, 
                    0, RTU_ECI1, RTU_ECI2, RTU_ECI3);
            }).ToList().AsReadOnly());

            // Binary int put 2bit
            Fields.Add(InternalEventType.DigitalInput2Bit, EnumInfoBase<FtuFieldReadOnly.DigitalInputField>.GetFields().Select((fld, i) =>
            {
                // Reuses the digital input fields but lists only point type 204, so every 2-bit
                // event shows class 1.
                return new ItemEvent(FtuFieldReadOnly.FieldInfoOf(fld).ItemTitle, 
                    0, RTU_EDP1);
            }).ToList().AsReadOnly());
        }

        /// <summary>
        /// Sixteen columns. Each converter branch fills a row to exactly this count, and the seven
        /// slots after Status are Phase A to N, Seq. No., F.I. and F.D.
        /// </summary>
        private void InitHeader()
        {
            var lst = new List<string>();
            lst.AddRange(new string[] { "No", "Date", "Time", "Point Type", "Name", "Status",
                "Phase A", "Phase B", "Phase C", "Phase N", "Seq. No.", "F.I.", "F.D.",
                "CTRL_SRC", "Class", "Waveform Type" });

            Header = lst.AsReadOnly();
        }

        internal static Const Instance
        {
            get
            {
                // Creates the table on first use and returns the same object afterwards.
                if (instance == null)
                {
                    instance = new Const();
                }

                return instance;
            }
        }

        private static Const instance = null;

        /// <summary>
        /// PointType
        /// </summary>
        internal const int RTU_EBI1 = 193;
        internal const int RTU_EBI2 = 194;
        internal const int RTU_EBI3 = 195;

        internal const int RTU_ECI1 = 196;
        internal const int RTU_ECI2 = 197;
        internal const int RTU_ECI3 = 198;

        internal const int RTU_EAI1 = 199;
        internal const int RTU_EAI2 = 200;
        internal const int RTU_EAI3 = 201;

        internal const int RTU_ECI5 = 202;
        internal const int RTU_EDP1 = 204;
        internal const int RTU_ESTA = 206;

        /// <summary>
        /// Log point types follow the status type: RTU_L0 is 208 and RTU_L7 is 215.
        /// </summary>
        internal const int RTU_L0 = RTU_ESTA + 2;
        internal const int RTU_L1 = RTU_ESTA + 3;
        internal const int RTU_L2 = RTU_ESTA + 4;
        internal const int RTU_L3 = RTU_ESTA + 5;
        internal const int RTU_L4 = RTU_ESTA + 6;
        internal const int RTU_L5 = RTU_ESTA + 7;
        internal const int RTU_L6 = RTU_ESTA + 8;
        internal const int RTU_L7 = RTU_ESTA + 9;

        #region member
        /// <summary>
        /// Analog Input
        /// </summary>
        private readonly int _AI_Ia_RMS;
        /// <summary>
        /// Converter treats indexes 31 through 34 (Last_Fault_Ia to Last_Fault_In) as fault records
        /// that carry four phase values.
        /// </summary>
        private readonly int _AI_Last_Fault_Ia = 31;
        private readonly int _AI_Last_Fault_In = 34;

        /// <summary>
        /// Digital Input
        /// </summary>
        private readonly int _BI_IoCos_Status = 20;
        private readonly int _BI_Hi_Temperature = 83;
        private readonly int _BI_Source_Voltage_Unbalance = 57;
        private readonly int _BI_Current_Unbalance = 58;
        private readonly int _BI_Sag_Detection_A = 64;
        private readonly int _BI_Current_THD_C = 78;
        private readonly int _BI_Fault_Indicator_A = 21;
        private readonly int _BI_System_Power_Low_Alarm = 56;
        private readonly int _BI_Inrush_Detected = 59;
        private readonly int _BI_Frequency_Diff = 63;
        private readonly int _BI_Pickup_A = 79;
        private readonly int _BI_Pickup_N = 82;
        private readonly int _BI_Sectionalizer_Trip = 84;

        #region static member
        /// <summary>
        /// Each accessor reads through Instance, so touching any of them triggers construction.
        /// </summary>
        internal static int AI_Ia_RMS { get { return Instance._AI_Ia_RMS; } }

        internal static int AI_Last_Fault_Ia { get { return Instance._AI_Last_Fault_Ia; } }
        internal static int AI_Last_Fault_In { get { return Instance._AI_Last_Fault_In; } }

        /// <summary>
        /// Converter compares event indexes against these values as inclusive range bounds or as
        /// single points.
        /// </summary>
        internal static int BI_IoCos_Status { get { return Instance._BI_IoCos_Status; } }
        internal static int BI_Hi_Temperature { get { return Instance._BI_Hi_Temperature; } }
        internal static int BI_Source_Voltage_Unbalance { get { return Instance._BI_Source_Voltage_Unbalance; } }
        internal static int BI_Current_Unbalance { get { return Instance._BI_Current_Unbalance; } }
        internal static int BI_Sag_Detection_A { get { return Instance._BI_Sag_Detection_A; } }
        internal static int BI_Current_THD_C { get { return Instance._BI_Current_THD_C; } }
        internal static int BI_Fault_Indicator_A { get { return Instance._BI_Fault_Indicator_A; } }
        internal static int BI_System_Power_Low_Alarm { get { return Instance._BI_System_Power_Low_Alarm; } }
        internal static int BI_Inrush_Detected { get { return Instance._BI_Inrush_Detected; } }
        internal static int BI_Frequency_Diff { get { return Instance._BI_Frequency_Diff; } }
        internal static int BI_Pickup_A { get { return Instance._BI_Pickup_A; } }
        internal static int BI_Pickup_N { get { return Instance._BI_Pickup_N; } }
        internal static int BI_Sectionalizer_Trip { get { return Instance._BI_Sectionalizer_Trip; } }
        #endregion
        #endregion

        internal ReadOnlyCollection<string> Header { get; private set; }

        /// <summary>
        /// Keyed by event category; each list position matches an event's Index for that category.
        /// </summary>
        internal Dictionary<InternalEventType, ReadOnlyCollection<ItemEvent>> Fields { get; private set; }
    }
}
