/*
 * Turns each decoded DnpEvent into one text row laid out under the shared header and reports the
 * display category the event belongs to. Convert writes the row number, date and time, then picks
 * a branch by point type. Each branch appends the remaining columns and returns the category.
 * Names, class numbers and phase positions come from Const, indexed by the event's Index. A single
 * list is reused across calls and copied out at the end, so later conversions do not touch a
 * returned array.
 */
namespace NORRENO.Base.Fields.DownloadEvents
{
    using NORRENO.Base.Fields.DownloadWaveforms;
    using SMAH1;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Converter
    {
        #region static 

        /// <summary>
        /// Returns a new array on each call, so callers may modify it.
        /// </summary>
        public static string[] GetHeaders()
        {
            return Const.Instance.Header.ToArray();
        }

        #endregion

        public Converter()
        {
            this.lst = new List<string>();
        }

        private List<string> lst;

        /// <summary>
        /// rowIndex is 0-based and shown as rowIndex + 1. Every branch, including the one for an
        /// unknown point type, brings the row to the 16 header columns. Because the list is shared,
        /// one instance should not convert two events at once.
        /// </summary>
        public (EventType type, string[] Values) Convert(int rowIndex, DnpEvent dnpEvent)
        {
            var typ = EventType.Unknown;
            this.lst.Clear();
            this.lst.Add((rowIndex + 1).ToString());
            this.lst.Add(dnpEvent.DateTime.ToString("yyyy MMM dd"));
            this.lst.Add(dnpEvent.DateTime.ToString("HH:mm:ss.fff"));
            switch (dnpEvent.PointType)
            {
                // Point types 193-195 all use the digital input list; which of them arrived only
                // changes the Class column.
                case Const.RTU_EBI1:
                case Const.RTU_EBI2:
                case Const.RTU_EBI3:
                    // Digital Input
                    typ = BinaryInput(dnpEvent, this.lst);
                    break;

                case Const.RTU_ECI1:
                case Const.RTU_ECI2:
                case Const.RTU_ECI3:
                case Const.RTU_ECI5:
                    // Counter Input
                    typ = CounterInput(dnpEvent, this.lst);
                    break;

                case Const.RTU_EAI1:
                case Const.RTU_EAI2:
                case Const.RTU_EAI3:
                    // Analog Input
                    typ = AnalogInput(dnpEvent, this.lst);
                    break;

                case Const.RTU_EDP1:
                    // Binary int put 2bit
                    typ = BinaryInput2Bit(dnpEvent, this.lst);
                    break;

                case Const.RTU_ESTA:
                case Const.RTU_L0:
                case Const.RTU_L1:
                case Const.RTU_L2:
                case Const.RTU_L3:
                case Const.RTU_L4:
                case Const.RTU_L5:
                case Const.RTU_L6:
                case Const.RTU_L7:
                    // System
                    typ = SystemLog(dnpEvent, this.lst);
                    break;

                // Unknown point types give EventType.Unknown and a dash in every column after
                // Time.
                default:
                    // It's error. No event data
                    EmptyList(this.lst);
                    break;
            }

            return (typ, this.lst.ToArray());
        }

        /// <summary>
        /// Adds '-' until the row reaches the header count; with the three leading columns already
        /// present, that is 13 dashes.
        /// </summary>
        private void EmptyList(List<string> lst)
        {
            // remain
            int max = Const.Instance.Header.Count - lst.Count;
            for (int i = 0; i < max; i++)
            {
                lst.Add("-");
            }
        }

        private EventType BinaryInput(DnpEvent dnpEvent, List<string> lst)
        {
            var typ = InternalEventType.DigitalInput;

            // Index 0xFFFF marks an event with no point: the row is dashed and the category
            // defaults to BinaryIO.
            if (dnpEvent.Index == ushort.MaxValue)
            {
                EmptyList(lst);
                return EventType.BinaryIO;
            }

            // Point Type
            lst.Add("Binary Input");

            // Name
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].Name);

            // Status
            var val = dnpEvent.Va & 0b_0000_0001; // 0:Open, 1:Close
            // Only the lowest bit of Va counts: 1 selects Items[1] and 0 selects Items[0]. Any
            // exception from the cast or lookup leaves '-ERROR-' in Status instead of aborting the
            // row. The Name lookup above runs outside this guard and needs Index inside the
            // digital input list.
            try
            {
                var fld = (FtuFieldReadOnly.DigitalInputField)dnpEvent.Index;
                FtuFieldReadOnly.DigitalInputFieldInfo fldInfo = FtuFieldReadOnly.FieldInfoOf(fld);
                lst.Add((val == 1) ? fldInfo.Items[1] : fldInfo.Items[0]);
            }
            catch
            {
                lst.Add("-ERROR-");
            }

            // Phase
            for (int i = 0; i < 7; i++)
            {
                // Seven empty cells cover Phase A to N, Seq. No., F.I. and F.D., which binary
                // events leave blank.
                lst.Add(null);
            }

            // CTRL_SRC
            lst.Add((dnpEvent.LocalRemote == 0b_11) ? "Local" : "Remote");

            // Class
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].ConvertMap(dnpEvent.PointType).ToString());

            // Waveform type
            WaveformType waveformType = WaveformTypeDetector.Detect(dnpEvent.Sign);
            // Only the Fault and PQM signatures get text; any other detector result leaves the
            // column empty. The CTRL_SRC column above shows Local only for 0b11 and Remote for
            // every other value.
            if (waveformType == WaveformType.Fault)
            {
                lst.Add("Fault");
            }
            else if (waveformType == WaveformType.PQM)
            {
                lst.Add("PQM");
            }
            else
            {
                lst.Add(null);
            }

            // The category follows the Const bounds: 0-20 and 83 are BinaryIO, 57-58 and 64-78
            // PQM, and 21-56, 59-63, 79-82 and 84 Function. Anything above 84 falls to BinaryIO.
            // For example, index 70 returns PQM and index 30 returns Function.
            var index = dnpEvent.Index;

            if ((index <= Const.BI_IoCos_Status) || (index == Const.BI_Hi_Temperature))
            {
                return EventType.BinaryIO;
            }
            else if (((index >= Const.BI_Source_Voltage_Unbalance) && (index <= Const.BI_Current_Unbalance)) || ((index >= Const.BI_Sag_Detection_A) && (index <= Const.BI_Current_THD_C)))
            {
                return EventType.PQM;
            }
            else if (((index >= Const.BI_Fault_Indicator_A) && (index <= Const.BI_System_Power_Low_Alarm)) || (((index >= Const.BI_Inrush_Detected) && (index <= Const.BI_Frequency_Diff)) || (((index >= Const.BI_Pickup_A) && (index <= Const.BI_Pickup_N)) || (index == Const.BI_Sectionalizer_Trip))))
            {
                return EventType.Function;
            }
            else
            {
                return EventType.BinaryIO;
            }
        }

        /// <summary>
        /// Same row layout as BinaryInput, but Status uses the lowest two bits of Va as a direct
        /// index into Items. A value past the end of Items lands in the catch as '-ERROR-'. The
        /// category is always BinaryIO.
        /// </summary>
        private EventType BinaryInput2Bit(DnpEvent dnpEvent, List<string> lst)
        {
            var typ = InternalEventType.DigitalInput2Bit;

            if (dnpEvent.Index == ushort.MaxValue)
            {
                EmptyList(lst);
                return EventType.BinaryIO;
            }

            // Point Type
            lst.Add("Binary Input");

            // Name
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].Name);

            // Status
            var val = dnpEvent.Va & 0b_0000_0011; // 0:Open, 1:Close, 2:Not defined, as Items
            try
            {
                var fld = (FtuFieldReadOnly.DigitalInputField)dnpEvent.Index;
                FtuFieldReadOnly.DigitalInputFieldInfo fldInfo = FtuFieldReadOnly.FieldInfoOf(fld);
                lst.Add(fldInfo.Items[(int)val]);
            }
            catch
            {
                lst.Add("-ERROR-");
            }

            // Phase
            for (int i = 0; i < 7; i++)
            {
                lst.Add(null);
            }

            // CTRL_SRC
            lst.Add((dnpEvent.LocalRemote == 0b_11) ? "Local" : "Remote");

            // Class
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].ConvertMap(dnpEvent.PointType).ToString());

            // Waveform type
            WaveformType waveformType = WaveformTypeDetector.Detect(dnpEvent.Sign);
            if(waveformType == WaveformType.Fault)
            {
                lst.Add("Fault");
            }
            else if (waveformType == WaveformType.PQM)
            {
                lst.Add("PQM");
            }
            else
            {
                lst.Add(null);
            }

            return EventType.BinaryIO;
        }

        /// <summary>
        /// Status shows only the low 16 bits of Va: 0x12345 becomes 0x2345, printed as 9029. The
        /// phase and fault columns stay empty.
        /// </summary>
        private EventType CounterInput(DnpEvent dnpEvent, List<string> lst)
        {
            var typ = InternalEventType.CounterInput;

            if (dnpEvent.Index == ushort.MaxValue)
            {
                EmptyList(lst);
                return EventType.CounterInput;
            }

            // Point Type
            lst.Add("Counter Input");

            // Name
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].Name);

            // Status
            var val = dnpEvent.Va & 0b_0000_0000_0000_0000_1111_1111_1111_1111;
            lst.Add(val.ToString());

            // Phase
            for (int i = 0; i < 7; i++)
            {
                lst.Add(null);
            }

            // CTRL_SRC
            lst.Add((dnpEvent.LocalRemote == 0b_11) ? "Local" : "Remote");

            // Class
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].ConvertMap(dnpEvent.PointType).ToString());

            // Waveform Type
            lst.Add(null);

            return EventType.CounterInput;
        }

        /// <summary>
        /// Fault records (Index 31-34) show all four phase values plus sequence, permanence and
        /// direction. Other analog points show only Va, in the column given by their VIndex.
        /// </summary>
        private EventType AnalogInput(DnpEvent dnpEvent, List<string> lst)
        {
            int phaseIndex = 0;
            int[] phaseDecode = new int[4];
            long[] phaseValues = new long[4];

            var typ = InternalEventType.AnalogInput;

            if (dnpEvent.Index == ushort.MaxValue)
            {
                EmptyList(lst);
                return EventType.AnalogInput;
            }

            // Analog input fault

            bool isFaultValue = ((dnpEvent.Index >= Const.AI_Last_Fault_Ia) && (dnpEvent.Index <= Const.AI_Last_Fault_Ia + 3));
            // phaseDecode rotates the four values so Va lands in the column of the event's own
            // phase. Index 32 gives phaseIndex 1, so phaseDecode is {3,0,1,2} and columns A to N
            // show Vn, Va, Vb, Vc. Index 31 keeps the order unchanged.
            if (isFaultValue)
            {
                phaseIndex = Const.AI_Last_Fault_Ia;
                phaseIndex = dnpEvent.Index - phaseIndex;
                if (phaseIndex > 4)
                {
                    phaseIndex = 0;
                }
                phaseDecode[((phaseIndex) % 4)] = 0; //A
                phaseDecode[((phaseIndex + 1) % 4)] = 1; //B
                phaseDecode[((phaseIndex + 2) % 4)] = 2; //C
                phaseDecode[((phaseIndex + 3) % 4)] = 3; //N
            }
            phaseValues[0] = dnpEvent.Va;
            phaseValues[1] = dnpEvent.Vb;
            phaseValues[2] = dnpEvent.Vc;
            phaseValues[3] = dnpEvent.Vn;

            // Point Type
            lst.Add("Analog Input");

            // Name
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].Name);


            // Status
            lst.Add(null);

            // Phase
            if (isFaultValue)
            {
                for (int i = 0; i < 4; i++)
                {
                    lst.Add(phaseValues[phaseDecode[i]].ToString());
                }
            }
            else
            {
                // A VIndex of 4 or more matches no column, so all four phase cells stay empty.
                phaseIndex = Const.Instance.Fields[typ][dnpEvent.Index].VIndex;

                for (int i = 0; i < 4; i++)
                {
                    if (i == phaseIndex)
                    {
                        lst.Add(phaseValues[0].ToString());
                    }
                    else
                    {
                        lst.Add(null);
                    }
                }
            }

            if (isFaultValue)
            {
                // Fault rows add the sequence number, 'Permanent' only when the flag is 0 and
                // 'Temporary' otherwise, and direction text only for 0b01 or 0b10.
                lst.Add(dnpEvent.Sequence.ToString());

                if (dnpEvent.FaultPermanentOrTemporary == 0b_0)
                {
                    lst.Add("Permanent");
                }
                else
                {
                    lst.Add("Temporary");
                }
                if (dnpEvent.FaultDirection == 0b_01)
                {
                    lst.Add("Forward");
                }
                else if (dnpEvent.FaultDirection == 0b_10)
                {
                    lst.Add("Reverse");
                }
                else
                {
                    lst.Add(null);
                }
            }
            else
            {
                lst.Add(null);
                lst.Add(null);
                lst.Add(null);
            }


            // CTRL_SRC
            lst.Add((dnpEvent.LocalRemote == 0b_11) ? "Local" : "Remote");

            // Class
            lst.Add(Const.Instance.Fields[typ][dnpEvent.Index].ConvertMap(dnpEvent.PointType).ToString());

            // Waveform Type
            lst.Add(null);



            // Fault records 31-34 count as Function; every other analog index counts as
            // AnalogInput.
            var index = dnpEvent.Index;

            if (((index >= Const.AI_Last_Fault_Ia) && (index <= Const.AI_Last_Fault_In)))
            {
                return EventType.Function;
            }
            else
            {
                return EventType.AnalogInput;
            }
        }

        /// <summary>
        /// Only ESTA and L0-L5 have names; L6 and L7 reach the default, which shows the event Index
        /// in hex. The row is then padded with nulls, not the dashes EmptyList uses.
        /// </summary>
        private EventType SystemLog(DnpEvent dnpEvent, List<string> lst)
        {

            string variable;
            int headerCount;

            switch (dnpEvent.PointType)
            {
                case Const.RTU_ESTA:
                    variable = "Authentication Status";
                    break;
                case Const.RTU_L0:
                    variable = "Setting Changed";
                    break;
                case Const.RTU_L1:
                    variable = "Time Changed";
                    break;
                case Const.RTU_L2:
                    variable = "Reset Factory";
                    break;
                case Const.RTU_L3:
                    variable = "DNP Config Changed";
                    break;
                case Const.RTU_L4:
                    variable = "IEC Config Changed";
                    break;
                case Const.RTU_L5:
                    variable = "RTU Restart";
                    break;
                default:
                    variable = string.Format("NOT DEFINE YET: 0x{0:X2}", dnpEvent.Index);
                    break;
            }

            // Point Type
            lst.Add("System");

            // Name
            lst.Add(variable);

            // remain
            headerCount = Const.Instance.Header.Count;
            for (int i = lst.Count; i < headerCount; i++)
            {
                lst.Add(null);
            }
            return EventType.System;
        }
    }
}
