/*
 * Decodes the fixed-size reply to the read-only status request into digital states and analog
 * values, with display metadata for each value taken from attribute strings. Each enum member
 * carries a Descriptions attribute. CreateFieldInfo parses these once, under a lock, into static
 * DigitalInputFieldInfo and AnalogInputFieldInfo tables indexed by member ordinal. The constructor
 * builds those tables if needed, then sizes its buffers from them: one byte per digital member and
 * one double per visible analog member. ConvertFromCommandFormat unpacks 2-bit digital states from
 * the front of the reply, skips to the next 32-bit boundary, and scales each 4-byte analog reading
 * by that field's decimal count. The two indexers read the buffers by enum member; the analog
 * indexer first maps the member's ordinal onto the visible-only slot order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using SMAH1;
using SMAH1.Attributes;

namespace NORRENO.Base
{
    /// <summary>
    /// Holds the values decoded from one read-only reply. All instances share the static info
    /// tables, but each instance owns its two value buffers, which ConvertFromCommandFormat writes
    /// and the indexers read. The base constructor receives the request command, the reply command
    /// and the expected reply length.
    /// </summary>
    public class FtuFieldReadOnly : FtuFieldBase
    {
        /// <summary>
        /// Total reply size. It follows from the enums below: 89 digital fields × 2 bits = 178
        /// bits, padded to whole 32-bit words = 24 bytes, plus 88 visible analog fields × 4 bytes =
        /// 352 bytes, giving 376. Adding, removing or hiding a field changes this sum, so update it
        /// too.
        /// </summary>
        protected const int LENGTH_ANSWER = 376;

        #region class

        #region [enum]
        /// <summary>
        /// Digital fields in reply order. A member's ordinal is its 2-bit slot in the reply and
        /// also its index into infosDI and dataDigitalInput, so members must stay numbered from 0
        /// without gaps. The six 32-bit words of the digital block hold up to 96 two-bit fields,
        /// and the current 89 fit inside them. The attribute strings are, in order: tab-separated
        /// group index, group title and item title; comma-separated state labels; the first-green
        /// flag (empty for none); and visibility.
        /// </summary>
        public enum DigitalInputField
        {
            /// <summary>
            /// Ordinal 0, packed in bits 0-1 of the first reply byte. Its attribute parses to
            /// GroupIndex 0, GroupTitle "Status", ItemTitle "Switch Status", Items [Open, Close,
            /// Not defined], IsFirstGreen true and IsVisible true.
            /// </summary>
            [Descriptions("0\tStatus\tSwitch Status"
                , "Open, Close, Not defined"
                , "True"
                , "True")]
            SwitchClosedStatus = 0,

            /// <summary>
            /// The empty third string makes IsFirstGreen null rather than false, because the info
            /// constructor maps empty text to null and parses only non-empty text.
            /// </summary>
            [Descriptions("0\tStatus\tOperator Place"
                , "Remote, Local, Not defined"
                , ""
                , "True")]
            OperatorPlaceLocal,

            /// <summary>
            /// Ordinal 2, in bits 4-5 of reply byte 0 (2 / 4 = 0, 2 % 4 = 2).
            /// </summary>
            [Descriptions("0\tStatus\tLock/Unlock"
                , "Unlock, Lock, Not defined"
                , "True"
                , "True")]
            LockUnlock,

            /// <summary>
            /// Ordinal 3 takes the last pair in byte 0, bits 6-7, and fills that byte. The next
            /// member starts byte 1.
            /// </summary>
            [Descriptions("0\tStatus\tGas Pressure Low"
                , "Normal, Low, Not defined"
                , "True"
                , "True")]
            GasPressureLow,

            [Descriptions("0\tStatus\tMechanism Failure Alarm"
                , "Unlock, Lock, Not defined"
                , "True"
                , "True")]
            MechanismFailureAlarm,

            /// <summary>
            /// Ordinal 5, in bits 2-3 of reply byte 1 (5 / 4 = 1, 5 % 4 = 1).
            /// </summary>
            [Descriptions("0\tStatus\tBattery Fail"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            BatteryFail,

            /// <summary>
            /// Ordinal 6, in bits 4-5 of reply byte 1.
            /// </summary>
            [Descriptions("0\tStatus\tBattery Low"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            BatteryLow,

            /// <summary>
            /// Ordinal 7, in bits 6-7 of reply byte 1, the last pair of that byte.
            /// </summary>
            [Descriptions("0\tStatus\tCharger Status"
                , "Normal, Fail, Not defined"
                , "True"
                , "True")]
            ChargerStatus,

            /// <summary>
            /// Ordinal 8 opens reply byte 2 and sits in its bits 0-1.
            /// </summary>
            [Descriptions("0\tStatus\tCharged/Discharged"
                , "Charged, Discharged, Not defined"
                , "True"
                , "True")]
            ChargedDischarged,

            /// <summary>
            /// Ordinal 9, the first member marked not visible. It still gets an info entry and a
            /// slot in dataDigitalInput, because both digital tables are sized by member count and
            /// not by visibility, unlike the analog buffer.
            /// </summary>
            [Descriptions("0\tStatus\tSwitch Closed"
                , "No, Yes, Not defined"
                , ""
                , "False")]
            SwitchClosed,

            /// <summary>
            /// Ordinal 10, packed in bits 4-5 of reply byte 2 (10 / 4 = 2, 10 % 4 = 2). Its empty
            /// first-green text also gives IsFirstGreen null.
            /// </summary>
            [Descriptions("0\tStatus\tSwitch Open"
                , "No, Yes, Not defined"
                , ""
                , "False")]
            SwitchOpen,

            /// <summary>
            /// Its labels start with "Yes", so Items[0] is Yes here, while neighbouring members
            /// start with No or Normal. Any code that reads Items by position sees them in the
            /// order written.
            /// </summary>
            [Descriptions("0\tStatus\tDoor Open"
                , "Yes, No, Not defined"
                , "False"
                , "True")]
            DoorOpen,

            [Descriptions("0\tStatus\tExternal Power"
                , "Off, On, Not defined"
                , "False"
                , "True")]
            ExtACPowerLoss,

            /// <summary>
            /// Ordinal 13, in bits 2-3 of reply byte 3. IsFirstGreen parses to false from the text
            /// "False".
            /// </summary>
            [Descriptions("0\tStatus\tUnsolicited Class 1"
                , "Disable, Enable, Not defined"
                , "False"
                , "True")]
            UnsolicitedClass1,

            [Descriptions("0\tStatus\tUnsolicited Class 2"
                , "Disable, Enable, Not defined"
                , "False"
                , "True")]
            UnsolicitedClass2,

            /// <summary>
            /// Ordinal 15, in bits 6-7 of reply byte 3.
            /// </summary>
            [Descriptions("0\tStatus\tUnsolicited Class 3"
                , "Disable, Enable, Not defined"
                , "False"
                , "True")]
            UnsolicitedClass3,

            /// <summary>
            /// ItemTitle becomes "DI Trouble", taken from the attribute. Member names never feed
            /// into the info objects. Ordinal 16 opens reply byte 4.
            /// </summary>
            [Descriptions("0\tStatus\tDI Trouble"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            DiagnosticFail,

            /// <summary>
            /// "Not defined" appears twice in the labels. The comma split with RemoveEmptyEntries
            /// keeps both, so Items still has three entries.
            /// </summary>
            [Descriptions("0\tStatus\tCB"
                , "Not defined, Defined, Not defined"
                , "False"
                , "True")]
            CB,

            /// <summary>
            /// Group 3, titled Reserve, is used only by Reserver1 and Reserver2. GroupIndex comes
            /// from int.Parse of the leading digit, so non-numeric group text would throw while the
            /// info table is built.
            /// </summary>
            [Descriptions("3\tReserve\tReserver 1"
                , "Disable, Enable, Not defined"
                , "False"
                , "True")]
            Reserver1,

            /// <summary>
            /// Ordinal 19, in bits 6-7 of reply byte 4.
            /// </summary>
            [Descriptions("3\tReserve\tReserver 2"
                , "Disable, Enable, Not defined"
                , "False"
                , "True")]
            Reserver2,

            /// <summary>
            /// Ordinal 20 starts a new reply byte: 20 / 4 = 5 and 20 % 4 = 0, so it sits in bits
            /// 0-1 of byte 5. Its empty first-green text gives IsFirstGreen null.
            /// </summary>
            [Descriptions("0\tStatus\tIoCos Status"
                , "No, Yes, Not defined"
                , ""
                , "True")]
            IoCosStatus,

            /// <summary>
            /// Group 1, Function, begins here. Further on it is interleaved with group 2 (PQM) and
            /// group 0 members. GroupIndex is read per member, so a group's members need not be
            /// contiguous in the enum.
            /// </summary>
            [Descriptions("1\tFunction\tFault Indicator(A)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorA,

            /// <summary>
            /// Ordinal 22, in bits 4-5 of reply byte 5.
            /// </summary>
            [Descriptions("1\tFunction\tFault Indicator(B)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorB,

            [Descriptions("1\tFunction\tFault Indicator(C)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorC,

            [Descriptions("1\tFunction\tFault Indicator(N)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorN,

            [Descriptions("1\tFunction\tFault Indicator(SEF)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorSEF,

            [Descriptions("1\tFunction\tFault Indicator(NOC)"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultIndicatorNOC,

            /// <summary>
            /// Ordinal 27, in bits 6-7 of reply byte 6.
            /// </summary>
            [Descriptions("1\tFunction\tFault Direction"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            FaultDirection,

            /// <summary>
            /// Ordinal 28, in bits 0-1 of reply byte 7.
            /// </summary>
            [Descriptions("1\tFunction\tLive Line Source"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            LiveLineSource,

            [Descriptions("1\tFunction\tLive Line Load"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            LiveLineLoad,

            /// <summary>
            /// Ordinal 30, in bits 4-5 of reply byte 7. The six Open Line Detection members that
            /// follow run through ordinal 35.
            /// </summary>
            [Descriptions("1\tFunction\tOpen Line Detection A"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionA,

            [Descriptions("1\tFunction\tOpen Line Detection B"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionB,

            [Descriptions("1\tFunction\tOpen Line Detection C"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionC,

            [Descriptions("1\tFunction\tOpen Line Detection R"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionR,

            [Descriptions("1\tFunction\tOpen Line Detection S"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionS,

            [Descriptions("1\tFunction\tOpen Line Detection T"
                , "Normal, Abnormal, Not defined"
                , "True"
                , "True")]
            OpenLineDetectionT,

            /// <summary>
            /// Labels keep their trailing periods. "Sync., Not Sync., Not defined" becomes Sync.,
            /// Not Sync. and Not defined after trimming, since only commas separate labels.
            /// </summary>
            [Descriptions("1\tFunction\tPhase Sync.Fail A"
                , "Sync., Not Sync., Not defined"
                , "True"
                , "True")]
            PhaseSyncFailA,

            [Descriptions("1\tFunction\tPhase Sync.Fail B"
                , "Sync., Not Sync., Not defined"
                , "True"
                , "True")]
            PhaseSyncFailB,

            [Descriptions("1\tFunction\tPhase Sync.Fail C"
                , "Sync., Not Sync., Not defined"
                , "True"
                , "True")]
            PhaseSyncFailC,

            /// <summary>
            /// Ordinal 39, in bits 6-7 of reply byte 9.
            /// </summary>
            [Descriptions("1\tFunction\tUnder Frequency Op"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            UnderFrequencyOp,

            [Descriptions("1\tFunction\tOver Frequency Op"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            OverFrequencyOp,

            /// <summary>
            /// Ordinal 41, in bits 2-3 of reply byte 10.
            /// </summary>
            [Descriptions("1\tFunction\tUnder Voltage A"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            UnderVoltageA,

            [Descriptions("1\tFunction\tUnder Voltage B"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            UnderVoltageB,

            [Descriptions("1\tFunction\tUnder Voltage C"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            UnderVoltageC,

            [Descriptions("1\tFunction\tOver Voltage A"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            OverVoltageA,

            [Descriptions("1\tFunction\tOver Voltage B"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            OverVoltageB,

            [Descriptions("1\tFunction\tOver Voltage C"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            OverVoltageC,

            /// <summary>
            /// Ordinal 47, in bits 6-7 of reply byte 11.
            /// </summary>
            [Descriptions("1\tFunction\tPhase Current High Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            PhaseCurrentHighAlarm,

            [Descriptions("1\tFunction\tGround Current High Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            GroundCurrentHighAlarm,

            [Descriptions("1\tFunction\tNPS Current High Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            NPSCurrentHighAlarm,

            [Descriptions("1\tFunction\tPhase Voltage High Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            PhaseVoltageHighAlarm,

            [Descriptions("1\tFunction\tSystem Power High Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            SystemPowerHighAlarm,

            [Descriptions("1\tFunction\tPhase Current Low Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            PhaseCurrentLowAlarm,

            [Descriptions("1\tFunction\tGround Current Low Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            GroundCurrentLowAlarm,

            [Descriptions("1\tFunction\tNPS Current Low Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            NPSCurrentLowAlarm,

            [Descriptions("1\tFunction\tPhase Voltage Low Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            PhaseVoltageLowAlarm,

            [Descriptions("1\tFunction\tSystem Power Low Alarm"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            SystemPowerLowAlarm,

            /// <summary>
            /// First member of group 2, titled PQM. Later PQM members come after group 1 members
            /// such as InrushDetected and the Voltage Difference set.
            /// </summary>
            [Descriptions("2\tPQM\tSource Voltage Unbalance"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            SourceVoltageUnbalance,

            [Descriptions("2\tPQM\tCurrent Unbalance"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            CurrentUnbalance,

            /// <summary>
            /// Group 1 again, placed between PQM members. Ordinal 59, in bits 6-7 of reply byte 14.
            /// </summary>
            [Descriptions("1\tFunction\tInrush Detected"
                , "Normal, Fault, Not defined"
                , "True"
                , "True")]
            InrushDetected,

            /// <summary>
            /// Ordinal 60, in bits 0-1 of reply byte 15.
            /// </summary>
            [Descriptions("1\tFunction\tVoltage Difference A"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            VoltageDifferenceA,

            [Descriptions("1\tFunction\tVoltage Difference B"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            VoltageDifferenceB,

            [Descriptions("1\tFunction\tVoltage Difference C"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            VoltageDifferenceC,

            [Descriptions("1\tFunction\tFrequency Difference"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            FrequencyDifference,

            /// <summary>
            /// Ordinal 64, in bits 0-1 of reply byte 16 (64 / 4 = 16, 64 % 4 = 0).
            /// </summary>
            [Descriptions("2\tPQM\tSag Detection A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SagDetectionA,

            [Descriptions("2\tPQM\tSag Detection B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SagDetectionB,

            [Descriptions("2\tPQM\tSag Detection C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SagDetectionC,

            [Descriptions("2\tPQM\tSwell Detection A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SwellDetectionA,

            [Descriptions("2\tPQM\tSwell Detection B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SwellDetectionB,

            [Descriptions("2\tPQM\tSwell Detection C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SwellDetectionC,

            /// <summary>
            /// Ordinal 70, in bits 4-5 of reply byte 17.
            /// </summary>
            [Descriptions("2\tPQM\tInterruption Detection A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            InterruptionDetectionA,

            [Descriptions("2\tPQM\tInterruption Detection B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            InterruptionDetectionB,

            [Descriptions("2\tPQM\tInterruption Detection C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            InterruptionDetectionC,

            /// <summary>
            /// Ordinal 73, in bits 2-3 of reply byte 18.
            /// </summary>
            [Descriptions("2\tPQM\tVoltage THD A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            VoltageThdA,

            [Descriptions("2\tPQM\tVoltage THD B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            VoltageThdB,

            [Descriptions("2\tPQM\tVoltage THD C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            VoltageThdC,

            /// <summary>
            /// Ordinal 76, in bits 0-1 of reply byte 19.
            /// </summary>
            [Descriptions("2\tPQM\tCurrent THD A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            CurrentThdA,

            [Descriptions("2\tPQM\tCurrent THD B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            CurrentThdB,

            [Descriptions("2\tPQM\tCurrent THD C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            CurrentThdC,

            /// <summary>
            /// Ordinal 79, in bits 6-7 of reply byte 19.
            /// </summary>
            [Descriptions("1\tFunction\tPickup A"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            PickupA,

            [Descriptions("1\tFunction\tPickup B"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            PickupB,

            [Descriptions("1\tFunction\tPickup C"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            PickupC,

            /// <summary>
            /// Ordinal 82, in bits 4-5 of reply byte 20.
            /// </summary>
            [Descriptions("1\tFunction\tPickup N"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            PickupN,

            /// <summary>
            /// Ordinal 83 returns to group 0 (Status) after the function members. Its state sits in
            /// bits 6-7 of reply byte 20 (83 / 4 = 20, 83 % 4 = 3).
            /// </summary>
            [Descriptions("0\tStatus\tHigh Temperature"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            HighTemperature,

            /// <summary>
            /// Ordinal 84, in bits 0-1 of reply byte 21.
            /// </summary>
            [Descriptions("1\tFunction\tSectionalizer Trip"
                , "Not occur, Occur, Not defined"
                , "True"
                , "True")]
            SectionalizerTrip,

            /// <summary>
            /// The battery members share group 4. BatteryTest gets no row of its own (its group
            /// places the BatteryStatus row), and BatteryStatus shows Interpret.BatteryStatus.
            /// </summary>
            [Descriptions("4\tBattery\tBattery Test"
                , "No, Yes, Not defined"
                , "True"
                , "True")]
            BatteryTest,

            /// <summary>
            /// The only member with four labels, which matches the full 0 to 3 range a 2-bit slot
            /// can hold. Ordinal 86 sits in bits 4-5 of reply byte 21. Its empty first-green text
            /// yields IsFirstGreen null.
            /// </summary>
            [Descriptions("4\tBattery\tBattery Status"
                , "Fail, Weak, Normal, Not defined"
                , ""
                , "True")]
            BatteryStatus,

            /// <summary>
            /// Ordinal 87, in bits 6-7 of reply byte 21.
            /// </summary>
            [Descriptions("4\tBattery\tBattery Status Item 1"
                , "Normal, Fail, Not defined"
                , "True"
                , "True")]
            BatteryStatusItem1,

            /// <summary>
            /// Last digital member, ordinal 88, in bits 0-1 of reply byte 22. The other six bits of
            /// byte 22 and all of byte 23 pad the digital block to 24 bytes; the decode loop never
            /// reads them.
            /// </summary>
            [Descriptions("4\tBattery\tBattery Status Item 2"
                , "Normal, Fail, Not defined"
                , "True"
                , "True")]
            BatteryStatusItem2
        }

        /// <summary>
        /// Analog fields in full order, hidden ones included. Ordinals 0-81 and 292-297 are visible
        /// and each takes 4 reply bytes. Ordinals 82-291 are hidden and take none: harmonics 2 to
        /// 31 for Va, Vb, Vc, Ia, Ib, Ic and In, 30 × 7 = 210 members. The attribute strings are
        /// the tab-separated VIndex and title, the unit, the decimal count and visibility.
        /// MapForApplyInvisible and MapForIgnoreInvisible hard-code 82 and 292 from this layout.
        /// </summary>
        public enum AnalogInputField
        {
            // A 0
            [Descriptions("0\tIa RMS"
                , "A"
                , "1"
                , "True")]
            IaRMS,

            // A 1
            [Descriptions("1\tIb RMS"
                , "A"
                , "1"
                , "True")]
            IbRMS,

            // A 2
            [Descriptions("2\tIc RMS"
                , "A"
                , "1"
                , "True")]
            IcRMS,

            // A 3
            [Descriptions("3\tIn RMS"
                 , "A"
                 , "1"
                 , "True")]
            InRMS,

            // A 4
            [Descriptions("0\tSource Side Va RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVaRMS,

            // A 5
            [Descriptions("1\tSource Side Vb RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVbRMS,

            // A 6
            [Descriptions("2\tSource Side Vc RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVcRMS,

            // A 7
            [Descriptions("0\tSource Side V0 RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideV0RMS,

            // A 8
            [Descriptions("0\tLoad Side Va RMS"
                , "KV"
                , "1"
                , "True")]
            LoadSideVaRMS,

            // A 9
            [Descriptions("1\tLoad Side Vb RMS"
                , "KV"
                , "1"
                , "True")]
            LoadSideVbRMS,

            // A 10
            [Descriptions("2\tLoad Side Vc RMS"
                 , "KV"
                 , "1"
                 , "True")]
            LoadSideVcRMS,

            // A 11
            [Descriptions("0\tLoad Side V0 RMS"
                , "KV"
                , "1"
                , "True")]
            LoadSideV0RMS,

            // A 12
            [Descriptions("0\tkVAa"
                , "KVA"
                , "1"
                , "True")]
            kVAa,

            // A 13
            [Descriptions("1\tkVAb"
                , "KVA"
                , "1"
                , "True")]
            kVAb,

            // A 14
            [Descriptions("2\tkVAc"
                , "KVA"
                , "1"
                , "True")]
            kVAc,

            // A 15
            [Descriptions("0\tkVA3ph"
                , "KVA"
                , "1"
                , "True")]
            kVA3ph,

            // A 16
            [Descriptions("0\tkWa"
                , "KW"
                , "1"
                , "True")]
            kWa,

            // A 17
            [Descriptions("1\tkWb"
                , "KW"
                , "1"
                , "True")]
            kWb,

            // A 18
            [Descriptions("2\tkWc"
                , "KW"
                , "1"
                , "True")]
            kWc,

            // A 19
            [Descriptions("0\tkW3ph"
                , "KW"
                , "1"
                , "True")]
            kW3ph,

            // A 20
            [Descriptions("0\tkVARa"
                , "KVAR"
                , "1"
                , "True")]
            kVARa,

            // A 21
            [Descriptions("1\tkVARb"
                , "KVAR"
                , "1"
                , "True")]
            kVARb,

            // A 22
            [Descriptions("2\tkVARc"
                , "KVAR"
                , "1"
                , "True")]
            kVARc,

            // A 23
            [Descriptions("0\tkVAR3ph"
                , "KVAR"
                , "1"
                , "True")]
            kVAR3ph,

            // A 24
            [Descriptions("0\tPFa"
                , "%"
                , "1"
                , "True")]
            PFa,

            // A 25
            [Descriptions("1\tPFb"
                , "%"
                , "1"
                , "True")]
            PFb,

            // A 26
            [Descriptions("2\tPFc"
                , "%"
                , "1"
                , "True")]
            PFc,

            // A 27
            [Descriptions("0\tPF3ph"
                , "%"
                , "1"
                , "True")]
            PF3ph,

            // A 28
            [Descriptions("0\tVa-Vr Phase Angle"
                , "°"
                , "1"
                , "True")]
            VaVrPhaseAngle,

            // A 29
            [Descriptions("0\tFrequency"
                , "Hz"
                , "2"
                , "True")]
            Frequency,

            // A 30
            [Descriptions("0\tTemperature"
                    , "°C"
                    , "1"
                    , "True")]
            Temperature,

            // A 31
            [Descriptions("0\tLast Fault Ia"
                , "A"
                , "1"
                , "True")]
            LastFaultIa,

            // A 32
            [Descriptions("1\tLast Fault Ib"
                , "A"
                , "1"
                , "True")]
            LastFaultIb,

            // A 33
            [Descriptions("2\tLast Fault Ic"
                , "A"
                , "1"
                , "True")]
            LastFaultIc,

            // A 34
            [Descriptions("3\tLast Fault In"
                , "A"
                , "1"
                , "True")]
            LastFaultIn,

            // A 35
            [Descriptions("0\tIa Phase Angle"
                , "°"
                , "1"
                , "True")]
            IaPhaseAngle,

            // A 36
            [Descriptions("1\tIb Phase Angle"
                , "°"
                , "1"
                , "True")]
            IbPhaseAngle,

            // A 37
            [Descriptions("2\tIc Phase Angle"
                , "°"
                , "1"
                , "True")]
            IcPhaseAngle,

            // A 38
            [Descriptions("3\tIn Phase Angle"
                , "°"
                , "1"
                , "True")]
            InPhaseAngle,

            // A 39
            [Descriptions("0\tSource Side Va Phase Angle"
                , "°"
                , "1"
                , "True")]
            SourceSideVaPhaseAngle,

            // A 40
            [Descriptions("1\tSource Side Vb Phase Angle"
                , "°"
                , "1"
                , "True")]
            SourceSideVbPhaseAngle,

            // A 41
            [Descriptions("2\tSource Side Vc Phase Angle"
                , "°"
                , "1"
                , "True")]
            SourceSideVcPhaseAngle,

            // A 42
            [Descriptions("0\tSource Side V0 Phase Angle"
                , "°"
                , "1"
                , "True")]
            SourceSideV0PhaseAngle,

            // A 43
            [Descriptions("0\tDemand Ia"
                , "A"
                , "1"
                , "True")]
            DemandIa,

            // A 44
            [Descriptions("1\tDemand Ib"
                , "A"
                , "1"
                , "True")]
            DemandIb,

            // A 45
            [Descriptions("2\tDemand Ic"
                , "A"
                , "1"
                , "True")]
            DemandIc,

            // A 46
            [Descriptions("3\tDemand In"
                , "A"
                , "1"
                , "True")]
            DemandIn,

            // A 47
            [Descriptions("0\tDemand P kWa"
                , "KW"
                , "1"
                , "True")]
            DemandPkWa,

            // A 48
            [Descriptions("1\tDemand P kWb"
                , "KW"
                , "1"
                , "True")]
            DemandPkWb,

            // A 49
            [Descriptions("2\tDemand P kWc"
                , "KW"
                , "1"
                , "True")]
            DemandPkWc,

            // A 50
            [Descriptions("0\tDemand P kW3ph"
                , "KW"
                , "1"
                , "True")]
            DemandPkW3ph,

            // A 51
            [Descriptions("0\tDemand Q kVARa"
                , "KVAR"
                , "1"
                , "True")]
            DemandQkVARa,

            // A 52
            [Descriptions("1\tDemand Q kVARb"
                , "KVAR"
                , "1"
                , "True")]
            DemandQkVARb,

            // A 53
            [Descriptions("2\tDemand Q kVARc"
                , "KVAR"
                , "1"
                , "True")]
            DemandQkVARc,

            // A 54
            [Descriptions("0\tDemand Q kVAR3ph"
                , "KVAR"
                , "1"
                , "True")]
            DemandQkVAR3ph,

            // A 55
            [Descriptions("0\tDaily peak Ia"
                , "A"
                , "1"
                , "True")]
            DailypeakIa,

            // A 56
            [Descriptions("1\tDaily peak Ib"
                , "A"
                , "1"
                , "True")]
            DailypeakIb,

            // A 57
            [Descriptions("2\tDaily peak Ic"
                , "A"
                , "1"
                , "True")]
            DailypeakIc,

            // A 58
            [Descriptions("3\tDaily peak In"
                , "A"
                , "1"
                , "True")]
            DailypeakIn,

            // A 59
            [Descriptions("0\tDaily peak P kWa"
                , "KW"
                , "1"
                , "True")]
            DailypeakPkWa,

            // A 60
            [Descriptions("1\tDaily peak P kWb"
                , "KW"
                , "1"
                , "True")]
            DailypeakPkWb,

            // A 61
            [Descriptions("2\tDaily peak P kWc"
                , "KW"
                , "1"
                , "True")]
            DailypeakPkWc,

            // A 62
            [Descriptions("0\tDaily peak P kW3ph"
                , "KW"
                , "1"
                , "True")]
            DailypeakPkW3ph,

            // A 63
            [Descriptions("0\tDaily peak Q kVARa"
                , "KVAR"
                , "1"
                , "True")]
            DailypeakQkVARa,

            // A 64
            [Descriptions("1\tDaily peak Q kVARb"
                , "KVAR"
                , "1"
                , "True")]
            DailypeakQkVARb,

            // A 65
            [Descriptions("2\tDaily peak Q kVARc"
                , "KVAR"
                , "1"
                , "True")]
            DailypeakQkVARc,

            // A 66
            [Descriptions("0\tDaily peak Q kVAR3ph"
                , "KVAR"
                , "1"
                , "True")]
            DailypeakQkVAR3ph,

            // A 67
            [Descriptions("0\tBattery Voltage"
                , "V"
                , "1"
                , "True")]
            BatteryVoltage,

            // A 68
            [Descriptions("0\tCharge Voltage"
                , "V"
                , "1"
                , "True")]
            ChargeVoltage,

            // A 69
            [Descriptions("0\tDPFa"
                , "%"
                , "1"
                , "True")]
            DPFa,

            // A 70
            [Descriptions("1\tDPFb"
                , "%"
                , "1"
                , "True")]
            DPFb,

            // A 71
            [Descriptions("2\tDPFc"
                , "%"
                , "1"
                , "True")]
            DPFc,

            // A 72
            [Descriptions("0\tDPF3ph"
                , "%"
                , "1"
                , "True")]
            DPF3ph,

            // A 73
            [Descriptions("0\tCurrents THD 3ph"
                , "%"
                , "1"
                , "True")]
            CurrentsTHD3ph,

            // A 74
            [Descriptions("0\tIa THD"
                , "%"
                , "1"
                , "True")]
            IaTHD,

            // A 75
            [Descriptions("1\tIb THD"
                , "%"
                , "1"
                , "True")]
            IbTHD,

            // A 76
            [Descriptions("2\tIc THD"
                , "%"
                , "1"
                , "True")]
            IcTHD,

            // A 77
            [Descriptions("3\tIn THD"
                , "%"
                , "1"
                , "True")]
            InTHD,

            // A 78
            [Descriptions("0\tSource Side Voltages THD 3ph"
                , "%"
                , "1"
                , "True")]
            SourceSideVoltagesTHD3ph,

            // A 79
            [Descriptions("0\tSource Side Va THD"
                , "%"
                , "1"
                , "True")]
            SourceSideVaTHD,

            // A 80
            [Descriptions("1\tSource Side Vb THD"
                , "%"
                , "1"
                , "True")]
            SourceSideVbTHD,

            // A 81
            [Descriptions("2\tSource Side Vc THD"
                 , "%"
                 , "1"
                 , "True")]
            SourceSideVcTHD,

            // A 82
            [Descriptions("0\tVa Harmonic 2"
                , ""
                , ""
                , "False")]
            VaHarmonic02,

            /// <summary>
            /// Ordinal 83. Every harmonic member has empty unit and decimal text, so DecimalNumber
            /// becomes 0, VIndex 0 and IsVisible false. No reply bytes belong to these members, and
            /// dataAnalogInput has no slot for them.
            /// </summary>
            [Descriptions("0\tVb Harmonic 2"
                , ""
                , ""
                , "False")]
            VbHarmonic02,

            [Descriptions("0\tVc Harmonic 2"
                , ""
                , ""
                , "False")]
            VcHarmonic02,

            [Descriptions("0\tIa Harmonic 2"
                , ""
                , ""
                , "False")]
            IaHarmonic02,

            [Descriptions("0\tIb Harmonic 2"
                , ""
                , ""
                , "False")]
            IbHarmonic02,

            [Descriptions("0\tIc Harmonic 2"
                , ""
                , ""
                , "False")]
            IcHarmonic02,

            [Descriptions("0\tIn Harmonic 2"
                , ""
                , ""
                , "False")]
            InHarmonic02,

            /// <summary>
            /// Each harmonic order adds seven members in the order Va, Vb, Vc, Ia, Ib, Ic, In. The
            /// Va member of order n therefore has ordinal 82 + (n - 2) × 7, which is 89 for order
            /// 3.
            /// </summary>
            [Descriptions("0\tVa Harmonic 3"
                , ""
                , ""
                , "False")]
            VaHarmonic03,

            [Descriptions("0\tVb Harmonic 3"
                , ""
                , ""
                , "False")]
            VbHarmonic03,

            [Descriptions("0\tVc Harmonic 3"
                , ""
                , ""
                , "False")]
            VcHarmonic03,

            [Descriptions("0\tIa Harmonic 3"
                , ""
                , ""
                , "False")]
            IaHarmonic03,

            [Descriptions("0\tIb Harmonic 3"
                , ""
                , ""
                , "False")]
            IbHarmonic03,

            [Descriptions("0\tIc Harmonic 3"
                , ""
                , ""
                , "False")]
            IcHarmonic03,

            [Descriptions("0\tIn Harmonic 3"
                , ""
                , ""
                , "False")]
            InHarmonic03,

            [Descriptions("0\tVa Harmonic 4"
                , ""
                , ""
                , "False")]
            VaHarmonic04,

            [Descriptions("0\tVb Harmonic 4"
                , ""
                , ""
                , "False")]
            VbHarmonic04,

            [Descriptions("0\tVc Harmonic 4"
                , ""
                , ""
                , "False")]
            VcHarmonic04,

            [Descriptions("0\tIa Harmonic 4"
                , ""
                , ""
                , "False")]
            IaHarmonic04,

            [Descriptions("0\tIb Harmonic 4"
                , ""
                , ""
                , "False")]
            IbHarmonic04,

            [Descriptions("0\tIc Harmonic 4"
                , ""
                , ""
                , "False")]
            IcHarmonic04,

            [Descriptions("0\tIn Harmonic 4"
                , ""
                , ""
                , "False")]
            InHarmonic04,

            /// <summary>
            /// By the same rule, order 5 starts at ordinal 82 + 3 × 7 = 103.
            /// </summary>
            [Descriptions("0\tVa Harmonic 5"
                , ""
                , ""
                , "False")]
            VaHarmonic05,

            [Descriptions("0\tVb Harmonic 5"
                , ""
                , ""
                , "False")]
            VbHarmonic05,

            [Descriptions("0\tVc Harmonic 5"
                , ""
                , ""
                , "False")]
            VcHarmonic05,

            [Descriptions("0\tIa Harmonic 5"
                , ""
                , ""
                , "False")]
            IaHarmonic05,

            [Descriptions("0\tIb Harmonic 5"
                , ""
                , ""
                , "False")]
            IbHarmonic05,

            [Descriptions("0\tIc Harmonic 5"
                , ""
                , ""
                , "False")]
            IcHarmonic05,

            [Descriptions("0\tIn Harmonic 5"
                , ""
                , ""
                , "False")]
            InHarmonic05,

            [Descriptions("0\tVa Harmonic 6"
                , ""
                , ""
                , "False")]
            VaHarmonic06,

            [Descriptions("0\tVb Harmonic 6"
                , ""
                , ""
                , "False")]
            VbHarmonic06,

            [Descriptions("0\tVc Harmonic 6"
                , ""
                , ""
                , "False")]
            VcHarmonic06,

            [Descriptions("0\tIa Harmonic 6"
                , ""
                , ""
                , "False")]
            IaHarmonic06,

            [Descriptions("0\tIb Harmonic 6"
                , ""
                , ""
                , "False")]
            IbHarmonic06,

            [Descriptions("0\tIc Harmonic 6"
                , ""
                , ""
                , "False")]
            IcHarmonic06,

            [Descriptions("0\tIn Harmonic 6"
                , ""
                , ""
                , "False")]
            InHarmonic06,

            [Descriptions("0\tVa Harmonic 7"
                , ""
                , ""
                , "False")]
            VaHarmonic07,

            [Descriptions("0\tVb Harmonic 7"
                , ""
                , ""
                , "False")]
            VbHarmonic07,

            [Descriptions("0\tVc Harmonic 7"
                , ""
                , ""
                , "False")]
            VcHarmonic07,

            [Descriptions("0\tIa Harmonic 7"
                , ""
                , ""
                , "False")]
            IaHarmonic07,

            [Descriptions("0\tIb Harmonic 7"
                , ""
                , ""
                , "False")]
            IbHarmonic07,

            [Descriptions("0\tIc Harmonic 7"
                , ""
                , ""
                , "False")]
            IcHarmonic07,

            [Descriptions("0\tIn Harmonic 7"
                , ""
                , ""
                , "False")]
            InHarmonic07,

            [Descriptions("0\tVa Harmonic 8"
                , ""
                , ""
                , "False")]
            VaHarmonic08,

            [Descriptions("0\tVb Harmonic 8"
                , ""
                , ""
                , "False")]
            VbHarmonic08,

            [Descriptions("0\tVc Harmonic 8"
                , ""
                , ""
                , "False")]
            VcHarmonic08,

            [Descriptions("0\tIa Harmonic 8"
                , ""
                , ""
                , "False")]
            IaHarmonic08,

            [Descriptions("0\tIb Harmonic 8"
                , ""
                , ""
                , "False")]
            IbHarmonic08,

            [Descriptions("0\tIc Harmonic 8"
                , ""
                , ""
                , "False")]
            IcHarmonic08,

            [Descriptions("0\tIn Harmonic 8"
                , ""
                , ""
                , "False")]
            InHarmonic08,

            [Descriptions("0\tVa Harmonic 9"
                , ""
                , ""
                , "False")]
            VaHarmonic09,

            [Descriptions("0\tVb Harmonic 9"
                , ""
                , ""
                , "False")]
            VbHarmonic09,

            [Descriptions("0\tVc Harmonic 9"
                , ""
                , ""
                , "False")]
            VcHarmonic09,

            [Descriptions("0\tIa Harmonic 9"
                , ""
                , ""
                , "False")]
            IaHarmonic09,

            [Descriptions("0\tIb Harmonic 9"
                , ""
                , ""
                , "False")]
            IbHarmonic09,

            [Descriptions("0\tIc Harmonic 9"
                , ""
                , ""
                , "False")]
            IcHarmonic09,

            [Descriptions("0\tIn Harmonic 9"
                , ""
                , ""
                , "False")]
            InHarmonic09,

            /// <summary>
            /// Order 10 starts at ordinal 82 + 8 × 7 = 138.
            /// </summary>
            [Descriptions("0\tVa Harmonic 10"
                , ""
                , ""
                , "False")]
            VaHarmonic10,

            [Descriptions("0\tVb Harmonic 10"
                , ""
                , ""
                , "False")]
            VbHarmonic10,

            [Descriptions("0\tVc Harmonic 10"
                , ""
                , ""
                , "False")]
            VcHarmonic10,

            [Descriptions("0\tIa Harmonic 10"
                , ""
                , ""
                , "False")]
            IaHarmonic10,

            [Descriptions("0\tIb Harmonic 10"
                , ""
                , ""
                , "False")]
            IbHarmonic10,

            [Descriptions("0\tIc Harmonic 10"
                , ""
                , ""
                , "False")]
            IcHarmonic10,

            [Descriptions("0\tIn Harmonic 10"
                , ""
                , ""
                , "False")]
            InHarmonic10,

            [Descriptions("0\tVa Harmonic 11"
                , ""
                , ""
                , "False")]
            VaHarmonic11,

            [Descriptions("0\tVb Harmonic 11"
                , ""
                , ""
                , "False")]
            VbHarmonic11,

            [Descriptions("0\tVc Harmonic 11"
                , ""
                , ""
                , "False")]
            VcHarmonic11,

            [Descriptions("0\tIa Harmonic 11"
                , ""
                , ""
                , "False")]
            IaHarmonic11,

            [Descriptions("0\tIb Harmonic 11"
                , ""
                , ""
                , "False")]
            IbHarmonic11,

            [Descriptions("0\tIc Harmonic 11"
                , ""
                , ""
                , "False")]
            IcHarmonic11,

            [Descriptions("0\tIn Harmonic 11"
                , ""
                , ""
                , "False")]
            InHarmonic11,

            [Descriptions("0\tVa Harmonic 12"
                , ""
                , ""
                , "False")]
            VaHarmonic12,

            [Descriptions("0\tVb Harmonic 12"
                , ""
                , ""
                , "False")]
            VbHarmonic12,

            [Descriptions("0\tVc Harmonic 12"
                , ""
                , ""
                , "False")]
            VcHarmonic12,

            [Descriptions("0\tIa Harmonic 12"
                , ""
                , ""
                , "False")]
            IaHarmonic12,

            [Descriptions("0\tIb Harmonic 12"
                , ""
                , ""
                , "False")]
            IbHarmonic12,

            [Descriptions("0\tIc Harmonic 12"
                , ""
                , ""
                , "False")]
            IcHarmonic12,

            [Descriptions("0\tIn Harmonic 12"
                , ""
                , ""
                , "False")]
            InHarmonic12,

            [Descriptions("0\tVa Harmonic 13"
                , ""
                , ""
                , "False")]
            VaHarmonic13,

            [Descriptions("0\tVb Harmonic 13"
                , ""
                , ""
                , "False")]
            VbHarmonic13,

            [Descriptions("0\tVc Harmonic 13"
                , ""
                , ""
                , "False")]
            VcHarmonic13,

            [Descriptions("0\tIa Harmonic 13"
                , ""
                , ""
                , "False")]
            IaHarmonic13,

            [Descriptions("0\tIb Harmonic 13"
                , ""
                , ""
                , "False")]
            IbHarmonic13,

            [Descriptions("0\tIc Harmonic 13"
                , ""
                , ""
                , "False")]
            IcHarmonic13,

            [Descriptions("0\tIn Harmonic 13"
                , ""
                , ""
                , "False")]
            InHarmonic13,

            [Descriptions("0\tVa Harmonic 14"
                , ""
                , ""
                , "False")]
            VaHarmonic14,

            [Descriptions("0\tVb Harmonic 14"
                , ""
                , ""
                , "False")]
            VbHarmonic14,

            [Descriptions("0\tVc Harmonic 14"
                , ""
                , ""
                , "False")]
            VcHarmonic14,

            [Descriptions("0\tIa Harmonic 14"
                , ""
                , ""
                , "False")]
            IaHarmonic14,

            [Descriptions("0\tIb Harmonic 14"
                , ""
                , ""
                , "False")]
            IbHarmonic14,

            [Descriptions("0\tIc Harmonic 14"
                , ""
                , ""
                , "False")]
            IcHarmonic14,

            [Descriptions("0\tIn Harmonic 14"
                , ""
                , ""
                , "False")]
            InHarmonic14,

            [Descriptions("0\tVa Harmonic 15"
                , ""
                , ""
                , "False")]
            VaHarmonic15,

            [Descriptions("0\tVb Harmonic 15"
                , ""
                , ""
                , "False")]
            VbHarmonic15,

            [Descriptions("0\tVc Harmonic 15"
                , ""
                , ""
                , "False")]
            VcHarmonic15,

            [Descriptions("0\tIa Harmonic 15"
                , ""
                , ""
                , "False")]
            IaHarmonic15,

            [Descriptions("0\tIb Harmonic 15"
                , ""
                , ""
                , "False")]
            IbHarmonic15,

            [Descriptions("0\tIc Harmonic 15"
                , ""
                , ""
                , "False")]
            IcHarmonic15,

            [Descriptions("0\tIn Harmonic 15"
                , ""
                , ""
                , "False")]
            InHarmonic15,

            /// <summary>
            /// Order 16 starts at ordinal 82 + 14 × 7 = 180.
            /// </summary>
            [Descriptions("0\tVa Harmonic 16"
                , ""
                , ""
                , "False")]
            VaHarmonic16,

            [Descriptions("0\tVb Harmonic 16"
                , ""
                , ""
                , "False")]
            VbHarmonic16,

            [Descriptions("0\tVc Harmonic 16"
                , ""
                , ""
                , "False")]
            VcHarmonic16,

            [Descriptions("0\tIa Harmonic 16"
                , ""
                , ""
                , "False")]
            IaHarmonic16,

            [Descriptions("0\tIb Harmonic 16"
                , ""
                , ""
                , "False")]
            IbHarmonic16,

            [Descriptions("0\tIc Harmonic 16"
                , ""
                , ""
                , "False")]
            IcHarmonic16,

            [Descriptions("0\tIn Harmonic 16"
                , ""
                , ""
                , "False")]
            InHarmonic16,

            [Descriptions("0\tVa Harmonic 17"
                , ""
                , ""
                , "False")]
            VaHarmonic17,

            [Descriptions("0\tVb Harmonic 17"
                , ""
                , ""
                , "False")]
            VbHarmonic17,

            [Descriptions("0\tVc Harmonic 17"
                , ""
                , ""
                , "False")]
            VcHarmonic17,

            [Descriptions("0\tIa Harmonic 17"
                , ""
                , ""
                , "False")]
            IaHarmonic17,

            [Descriptions("0\tIb Harmonic 17"
                , ""
                , ""
                , "False")]
            IbHarmonic17,

            [Descriptions("0\tIc Harmonic 17"
                , ""
                , ""
                , "False")]
            IcHarmonic17,

            [Descriptions("0\tIn Harmonic 17"
                , ""
                , ""
                , "False")]
            InHarmonic17,

            [Descriptions("0\tVa Harmonic 18"
                , ""
                , ""
                , "False")]
            VaHarmonic18,

            [Descriptions("0\tVb Harmonic 18"
                , ""
                , ""
                , "False")]
            VbHarmonic18,

            [Descriptions("0\tVc Harmonic 18"
                , ""
                , ""
                , "False")]
            VcHarmonic18,

            [Descriptions("0\tIa Harmonic 18"
                , ""
                , ""
                , "False")]
            IaHarmonic18,

            [Descriptions("0\tIb Harmonic 18"
                , ""
                , ""
                , "False")]
            IbHarmonic18,

            [Descriptions("0\tIc Harmonic 18"
                , ""
                , ""
                , "False")]
            IcHarmonic18,

            [Descriptions("0\tIn Harmonic 18"
                , ""
                , ""
                , "False")]
            InHarmonic18,

            [Descriptions("0\tVa Harmonic 19"
                , ""
                , ""
                , "False")]
            VaHarmonic19,

            [Descriptions("0\tVb Harmonic 19"
                , ""
                , ""
                , "False")]
            VbHarmonic19,

            [Descriptions("0\tVc Harmonic 19"
                , ""
                , ""
                , "False")]
            VcHarmonic19,

            [Descriptions("0\tIa Harmonic 19"
                , ""
                , ""
                , "False")]
            IaHarmonic19,

            [Descriptions("0\tIb Harmonic 19"
                , ""
                , ""
                , "False")]
            IbHarmonic19,

            [Descriptions("0\tIc Harmonic 19"
                , ""
                , ""
                , "False")]
            IcHarmonic19,

            [Descriptions("0\tIn Harmonic 19"
                , ""
                , ""
                , "False")]
            InHarmonic19,

            [Descriptions("0\tVa Harmonic 20"
                , ""
                , ""
                , "False")]
            VaHarmonic20,

            [Descriptions("0\tVb Harmonic 20"
                , ""
                , ""
                , "False")]
            VbHarmonic20,

            [Descriptions("0\tVc Harmonic 20"
                , ""
                , ""
                , "False")]
            VcHarmonic20,

            [Descriptions("0\tIa Harmonic 20"
                , ""
                , ""
                , "False")]
            IaHarmonic20,

            [Descriptions("0\tIb Harmonic 20"
                , ""
                , ""
                , "False")]
            IbHarmonic20,

            [Descriptions("0\tIc Harmonic 20"
                , ""
                , ""
                , "False")]
            IcHarmonic20,

            [Descriptions("0\tIn Harmonic 20"
                , ""
                , ""
                , "False")]
            InHarmonic20,

            [Descriptions("0\tVa Harmonic 21"
                , ""
                , ""
                , "False")]
            VaHarmonic21,

            [Descriptions("0\tVb Harmonic 21"
                , ""
                , ""
                , "False")]
            VbHarmonic21,

            [Descriptions("0\tVc Harmonic 21"
                , ""
                , ""
                , "False")]
            VcHarmonic21,

            [Descriptions("0\tIa Harmonic 21"
                , ""
                , ""
                , "False")]
            IaHarmonic21,

            [Descriptions("0\tIb Harmonic 21"
                , ""
                , ""
                , "False")]
            IbHarmonic21,

            [Descriptions("0\tIc Harmonic 21"
                , ""
                , ""
                , "False")]
            IcHarmonic21,

            [Descriptions("0\tIn Harmonic 21"
                , ""
                , ""
                , "False")]
            InHarmonic21,

            [Descriptions("0\tVa Harmonic 22"
                , ""
                , ""
                , "False")]
            VaHarmonic22,

            [Descriptions("0\tVb Harmonic 22"
                , ""
                , ""
                , "False")]
            VbHarmonic22,

            [Descriptions("0\tVc Harmonic 22"
                , ""
                , ""
                , "False")]
            VcHarmonic22,

            [Descriptions("0\tIa Harmonic 22"
                , ""
                , ""
                , "False")]
            IaHarmonic22,

            [Descriptions("0\tIb Harmonic 22"
                , ""
                , ""
                , "False")]
            IbHarmonic22,

            [Descriptions("0\tIc Harmonic 22"
                , ""
                , ""
                , "False")]
            IcHarmonic22,

            [Descriptions("0\tIn Harmonic 22"
                , ""
                , ""
                , "False")]
            InHarmonic22,

            /// <summary>
            /// Order 23 starts at ordinal 82 + 21 × 7 = 229.
            /// </summary>
            [Descriptions("0\tVa Harmonic 23"
                , ""
                , ""
                , "False")]
            VaHarmonic23,

            [Descriptions("0\tVb Harmonic 23"
                , ""
                , ""
                , "False")]
            VbHarmonic23,

            [Descriptions("0\tVc Harmonic 23"
                , ""
                , ""
                , "False")]
            VcHarmonic23,

            [Descriptions("0\tIa Harmonic 23"
                , ""
                , ""
                , "False")]
            IaHarmonic23,

            [Descriptions("0\tIb Harmonic 23"
                , ""
                , ""
                , "False")]
            IbHarmonic23,

            [Descriptions("0\tIc Harmonic 23"
                , ""
                , ""
                , "False")]
            IcHarmonic23,

            [Descriptions("0\tIn Harmonic 23"
                , ""
                , ""
                , "False")]
            InHarmonic23,

            [Descriptions("0\tVa Harmonic 24"
                , ""
                , ""
                , "False")]
            VaHarmonic24,

            [Descriptions("0\tVb Harmonic 24"
                , ""
                , ""
                , "False")]
            VbHarmonic24,

            [Descriptions("0\tVc Harmonic 24"
                , ""
                , ""
                , "False")]
            VcHarmonic24,

            [Descriptions("0\tIa Harmonic 24"
                , ""
                , ""
                , "False")]
            IaHarmonic24,

            [Descriptions("0\tIb Harmonic 24"
                , ""
                , ""
                , "False")]
            IbHarmonic24,

            [Descriptions("0\tIc Harmonic 24"
                , ""
                , ""
                , "False")]
            IcHarmonic24,

            [Descriptions("0\tIn Harmonic 24"
                , ""
                , ""
                , "False")]
            InHarmonic24,

            [Descriptions("0\tVa Harmonic 25"
                , ""
                , ""
                , "False")]
            VaHarmonic25,

            [Descriptions("0\tVb Harmonic 25"
                , ""
                , ""
                , "False")]
            VbHarmonic25,

            [Descriptions("0\tVc Harmonic 25"
                , ""
                , ""
                , "False")]
            VcHarmonic25,

            [Descriptions("0\tIa Harmonic 25"
                , ""
                , ""
                , "False")]
            IaHarmonic25,

            [Descriptions("0\tIb Harmonic 25"
                , ""
                , ""
                , "False")]
            IbHarmonic25,

            [Descriptions("0\tIc Harmonic 25"
                , ""
                , ""
                , "False")]
            IcHarmonic25,

            [Descriptions("0\tIn Harmonic 25"
                , ""
                , ""
                , "False")]
            InHarmonic25,

            [Descriptions("0\tVa Harmonic 26"
                , ""
                , ""
                , "False")]
            VaHarmonic26,

            [Descriptions("0\tVb Harmonic 26"
                , ""
                , ""
                , "False")]
            VbHarmonic26,

            [Descriptions("0\tVc Harmonic 26"
                , ""
                , ""
                , "False")]
            VcHarmonic26,

            [Descriptions("0\tIa Harmonic 26"
                , ""
                , ""
                , "False")]
            IaHarmonic26,

            [Descriptions("0\tIb Harmonic 26"
                , ""
                , ""
                , "False")]
            IbHarmonic26,

            [Descriptions("0\tIc Harmonic 26"
                , ""
                , ""
                , "False")]
            IcHarmonic26,

            [Descriptions("0\tIn Harmonic 26"
                , ""
                , ""
                , "False")]
            InHarmonic26,

            [Descriptions("0\tVa Harmonic 27"
                , ""
                , ""
                , "False")]
            VaHarmonic27,

            [Descriptions("0\tVb Harmonic 27"
                , ""
                , ""
                , "False")]
            VbHarmonic27,

            [Descriptions("0\tVc Harmonic 27"
                , ""
                , ""
                , "False")]
            VcHarmonic27,

            [Descriptions("0\tIa Harmonic 27"
                , ""
                , ""
                , "False")]
            IaHarmonic27,

            [Descriptions("0\tIb Harmonic 27"
                , ""
                , ""
                , "False")]
            IbHarmonic27,

            [Descriptions("0\tIc Harmonic 27"
                , ""
                , ""
                , "False")]
            IcHarmonic27,

            [Descriptions("0\tIn Harmonic 27"
                , ""
                , ""
                , "False")]
            InHarmonic27,

            [Descriptions("0\tVa Harmonic 28"
                , ""
                , ""
                , "False")]
            VaHarmonic28,

            [Descriptions("0\tVb Harmonic 28"
                , ""
                , ""
                , "False")]
            VbHarmonic28,

            [Descriptions("0\tVc Harmonic 28"
                , ""
                , ""
                , "False")]
            VcHarmonic28,

            [Descriptions("0\tIa Harmonic 28"
                , ""
                , ""
                , "False")]
            IaHarmonic28,

            [Descriptions("0\tIb Harmonic 28"
                , ""
                , ""
                , "False")]
            IbHarmonic28,

            [Descriptions("0\tIc Harmonic 28"
                , ""
                , ""
                , "False")]
            IcHarmonic28,

            [Descriptions("0\tIn Harmonic 28"
                , ""
                , ""
                , "False")]
            InHarmonic28,

            [Descriptions("0\tVa Harmonic 29"
                , ""
                , ""
                , "False")]
            VaHarmonic29,

            [Descriptions("0\tVb Harmonic 29"
                , ""
                , ""
                , "False")]
            VbHarmonic29,

            [Descriptions("0\tVc Harmonic 29"
                , ""
                , ""
                , "False")]
            VcHarmonic29,

            [Descriptions("0\tIa Harmonic 29"
                , ""
                , ""
                , "False")]
            IaHarmonic29,

            [Descriptions("0\tIb Harmonic 29"
                , ""
                , ""
                , "False")]
            IbHarmonic29,

            [Descriptions("0\tIc Harmonic 29"
                , ""
                , ""
                , "False")]
            IcHarmonic29,

            [Descriptions("0\tIn Harmonic 29"
                , ""
                , ""
                , "False")]
            InHarmonic29,

            [Descriptions("0\tVa Harmonic 30"
                , ""
                , ""
                , "False")]
            VaHarmonic30,

            [Descriptions("0\tVb Harmonic 30"
                , ""
                , ""
                , "False")]
            VbHarmonic30,

            [Descriptions("0\tVc Harmonic 30"
                , ""
                , ""
                , "False")]
            VcHarmonic30,

            [Descriptions("0\tIa Harmonic 30"
                , ""
                , ""
                , "False")]
            IaHarmonic30,

            [Descriptions("0\tIb Harmonic 30"
                , ""
                , ""
                , "False")]
            IbHarmonic30,

            [Descriptions("0\tIc Harmonic 30"
                , ""
                , ""
                , "False")]
            IcHarmonic30,

            [Descriptions("0\tIn Harmonic 30"
                , ""
                , ""
                , "False")]
            InHarmonic30,

            /// <summary>
            /// Order 31, the last harmonic order, starts at ordinal 82 + 29 × 7 = 285.
            /// </summary>
            [Descriptions("0\tVa Harmonic 31"
                , ""
                , ""
                , "False")]
            VaHarmonic31,

            [Descriptions("0\tVb Harmonic 31"
                , ""
                , ""
                , "False")]
            VbHarmonic31,

            [Descriptions("0\tVc Harmonic 31"
                , ""
                , ""
                , "False")]
            VcHarmonic31,

            [Descriptions("0\tIa Harmonic 31"
                , ""
                , ""
                , "False")]
            IaHarmonic31,

            [Descriptions("0\tIb Harmonic 31"
                , ""
                , ""
                , "False")]
            IbHarmonic31,

            [Descriptions("0\tIc Harmonic 31"
                , ""
                , ""
                , "False")]
            IcHarmonic31,

            /// <summary>
            /// Ordinal 291, the last hidden member. The next ordinal, 292, is the constant that
            /// MapForApplyInvisible adds and MapForIgnoreInvisible subtracts.
            /// </summary>
            [Descriptions("0\tIn Harmonic 31"
                , ""
                , ""
                , "False")]
            InHarmonic31,

            /// <summary>
            /// Ordinal 292, visible again. MapForApplyInvisible sends visible slot 82 here (82 +
            /// 292 - 82), and its 4-byte value starts 24 + 82 × 4 = 352 bytes into the reply.
            /// </summary>
            [Descriptions("0\tSource Side Va Phase RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVaPhaseRMS,

            [Descriptions("1\tSource Side Vb Phase RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVbPhaseRMS,

            [Descriptions("2\tSource Side Vc Phase RMS"
                , "KV"
                , "1"
                , "True")]
            SourceSideVcPhaseRMS,

            [Descriptions("0\tLoad Side Va Phase RMS"
                , "KV"
                , "1"
                , "True")]
            LoadSideVaPhaseRMS,

            [Descriptions("1\tLoad Side Vb Phase RMS"
                , "KV"
                , "1"
                , "True")]
            LoadSideVbPhaseRMS,

            /// <summary>
            /// Ordinal 297, the last member and visible slot 87. Its value occupies reply bytes
            /// 372-375, ending exactly at LENGTH_ANSWER.
            /// </summary>
            [Descriptions("2\tLoad Side Vc Phase RMS"
                 , "KV"
                 , "1"
                 , "True")]
            LoadSideVcPhaseRMS
        }
        #endregion

        /// <summary>
        /// Parsed metadata for one digital member. CreateFieldInfo builds one per member, and
        /// FieldInfoOf hands them out shared. The constructor sets every property, and the setters
        /// are only protected.
        /// </summary>
        public class DigitalInputFieldInfo
        {
            /// <summary>
            /// Reads the attribute strings by position and parses them. A missing tab, a
            /// non-numeric group, or visibility text that is not a bool throws here, which aborts
            /// the whole table build in CreateFieldInfo.
            /// </summary>
            public DigitalInputFieldInfo(DigitalInputField fld)
            {
                // The first attribute string, the only one that carries tabs, for example group 1,
                // Function, Fault Indicator(A).
                string desc = EnumInfoBase<DigitalInputField>.GetFieldDescription(fld);
                // Exactly three parts are read below; any further tab-separated part would be
                // ignored.
                string[] texts = desc.Split('\t');
                Field = fld;
                // Splits the labels on commas and drops empty entries, so a trailing comma yields
                // no blank item. Duplicate labels are kept.
                string[] labels = EnumInfoBase<DigitalInputField>.GetFieldDescription(fld, 1).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // Trims the space left after each comma and wraps the list read-only, so code
                // using the shared info cannot change Items.
                Items = labels.Select(s => s.Trim()).ToList().AsReadOnly();

                // An empty string here means the attribute names no first-green state.
                string firstGreen = EnumInfoBase<DigitalInputField>.GetFieldDescription(fld, 2);
                // Null or empty text gives null. Otherwise bool.Parse accepts True or False in any
                // letter case and throws on other text.
                IsFirstGreen = string.IsNullOrEmpty(firstGreen) ? (bool?)null : bool.Parse(firstGreen);

                // Visibility is required: an empty fourth string would make bool.Parse throw.
                IsVisible = bool.Parse(EnumInfoBase<DigitalInputField>.GetFieldDescription(fld, 3));

                // For example, "1" gives GroupIndex 1. int.Parse throws on non-numeric text.
                GroupIndex = int.Parse(texts[0]);
                GroupTitle = texts[1];
                ItemTitle = texts[2];
            }

            /// <summary>
            /// The member this info describes; equal to the index it occupies in infosDI.
            /// </summary>
            public DigitalInputField Field { get; protected set; }

            /// <summary>
            /// Numeric group from the first tab part. Members of one group can be spread across the
            /// enum.
            /// </summary>
            public int GroupIndex { get; protected set; }

            /// <summary>
            /// Group title from the second tab part, such as Status, Function, PQM, Reserve or
            /// Battery.
            /// </summary>
            public string GroupTitle { get; protected set; }

            /// <summary>
            /// Display title from the third tab part, which can differ from the member name, as
            /// with DiagnosticFail.
            /// </summary>
            public string ItemTitle { get; protected set; }

            /// <summary>
            /// Trimmed state labels in attribute order. BatteryStatus has four; every other member
            /// has three.
            /// </summary>
            public ReadOnlyCollection<string> Items { get; protected set; }

            /// <summary>
            /// Null when the attribute gives no first-green text.
            /// </summary>
            public bool? IsFirstGreen { get; protected set; }

            /// <summary>
            /// Read from the fourth string. It does not change digital buffer sizes.
            /// </summary>
            public bool IsVisible { get; protected set; }
        }

        /// <summary>
        /// Parsed metadata for one analog member. ConvertFromCommandFormat also divides raw
        /// readings by 10 to the power DecimalNumber, so changing a decimals string changes decoded
        /// values.
        /// </summary>
        public class AnalogInputFieldInfo
        {
            /// <summary>
            /// Parses the tab-separated VIndex and title, the unit, the decimal count and the
            /// visibility flag.
            /// </summary>
            public AnalogInputFieldInfo(AnalogInputField fld)
            {
                string desc = EnumInfoBase<AnalogInputField>.GetFieldDescription(fld);
                // Analog descriptions have two parts, the VIndex digit and the title.
                string[] texts = desc.Split('\t');
                this.Field = fld;
                // Unit text such as KV or Hz; empty for harmonic members.
                this.Dim = EnumInfoBase<AnalogInputField>.GetFieldDescription(fld, 1);
                // Visibility decides whether the member has a reply slot, because the
                // FtuFieldReadOnly constructor sizes dataAnalogInput by counting IsVisible
                // entries.
                this.IsVisible = bool.Parse(EnumInfoBase<AnalogInputField>.GetFieldDescription(fld, 3));
                String decimals = EnumInfoBase<AnalogInputField>.GetFieldDescription(fld, 2);
                // Empty decimal text, as on every harmonic member, leaves a scale of 10^0 = 1.
                if (string.IsNullOrEmpty(decimals))
                {
                    this.DecimalNumber = 0;
                }
                else
                {
                    // For example, "2" on Frequency gives 2, so a raw reading of 5002 later
                    // decodes to 50.02.
                    this.DecimalNumber = int.Parse(decimals);
                }

                // Second tab part, for example "Ia RMS".
                this.Title = texts[1];
                // byte.Parse of the leading digit, which throws on non-numeric text. The
                // attributes use 0 to 3.
                this.VIndex = byte.Parse(texts[0]);
            }

            /// <summary>
            /// The member this info describes; equal to its index in infosAI.
            /// </summary>
            public AnalogInputField Field { get; protected set; }

            public string Title { get; protected set; }

            /// <summary>
            /// Unit text copied unchanged from the second attribute string.
            /// </summary>
            public string Dim { get; protected set; }

            /// <summary>
            /// The power of ten a raw reading is divided by.
            /// </summary>
            public int DecimalNumber { get; protected set; }

            /// <summary>
            /// True only for the 88 members that occupy reply bytes.
            /// </summary>
            public bool IsVisible { get; protected set; }

            /// <summary>
            /// Position digit from the first tab part: 0 to 2 in the a, b, c sets and 3 on the In
            /// members.
            /// </summary>
            public byte VIndex { get; protected set; }
        }

        /// <summary>
        /// Serializes CreateFieldInfo across threads, so only one thread builds the static tables
        /// and they are assigned once.
        /// </summary>
        private static readonly object lockObject = new object();
        #endregion

        #region variable
        /// <summary>
        /// Shared digital info table indexed by member ordinal. It stays null until a
        /// CreateFieldInfo call completes, and once it is non-null, infosAI is ready too.
        /// </summary>
        private static DigitalInputFieldInfo[] infosDI = null;

        /// <summary>
        /// Shared analog info table over all 298 members, hidden ones included, indexed by member
        /// ordinal.
        /// </summary>
        private static AnalogInputFieldInfo[] infosAI = null;

        /// <summary>
        /// Decoded digital states for this instance, one byte per member holding a value from 0 to
        /// 3, sized to infosDI.Length (89).
        /// </summary>
        private readonly byte[] dataDigitalInput;
        /// <summary>
        /// Scaled analog values for this instance, visible members only (88 slots), in the order
        /// their 4-byte readings appear in the reply.
        /// </summary>
        private readonly double[] dataAnalogInput;
        #endregion

        #region Constructor
        /// <summary>
        /// Makes sure the static tables exist, then allocates this instance's buffers from them.
        /// Values stay 0 until ConvertFromCommandFormat fills them.
        /// </summary>
        public FtuFieldReadOnly()
            : base(Commands.GetReadOnly, Commands.Ok, LENGTH_ANSWER)
        {
            // Unlocked fast path. CreateFieldInfo checks again under the lock, so two threads
            // racing here still build the tables once.
            if (FtuFieldReadOnly.infosDI == null)
            {
                CreateFieldInfo();
            }
            // 88 with the current attributes: 82 leading visible members plus the six phase RMS
            // members.
            var countVisible = FtuFieldReadOnly.infosAI.Where(x => x.IsVisible).Count();
            this.dataDigitalInput = new byte[FtuFieldReadOnly.infosDI.Length];
            this.dataAnalogInput = new double[countVisible];
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Returns the shared info for a digital member, building the tables on first use. Each
        /// call still takes the lock inside CreateFieldInfo after the tables exist. A value cast
        /// from an int outside 0-88 throws IndexOutOfRangeException.
        /// </summary>
        public static DigitalInputFieldInfo FieldInfoOf(DigitalInputField fld)
        {
            CreateFieldInfo();
            // The index equals the ordinal because CreateFieldInfo put the member cast from i into
            // slot i.
            return FtuFieldReadOnly.infosDI[(int)fld];
        }

        /// <summary>
        /// 指定したアナログ入力フィールドの情報を取得する
        /// </summary>
        /// <param name="fld"></param>
        public static AnalogInputFieldInfo FieldInfoOf(AnalogInputField fld)
        {
            // Same lazy build as the digital overload.
            CreateFieldInfo();
            // Indexes by full ordinal, so hidden harmonic members also return their info here,
            // even though they have no value slot.
            return FtuFieldReadOnly.infosAI[(int)fld];
        }

        /// <summary>
        /// Builds both info tables under the lock, at most once. The analog table is filled in the
        /// same locked block, and the null check covers only the digital table, which is set last.
        /// A parse failure in any attribute throws out of here before that, so the next call builds
        /// both again.
        /// </summary>
        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                // Second check, under the lock. A thread that waited while another built the
                // tables finds infosDI set and does nothing.
                if (FtuFieldReadOnly.infosDI == null)
                {
                    // The loops below cover ordinals 0 to count - 1. This matches the members as
                    // long as they stay implicitly numbered from 0.
                    int count = EnumInfoBase<DigitalInputField>.GetFields().Count;

                    // Built in a local so the shared field is never seen half-filled.
                    var tableDI = new DigitalInputFieldInfo[count];

                    for (int i = 0; i < count; i++)
                    {
                        // Casting i back to the enum pairs slot i with the member whose ordinal is
                        // i.
                        var fld = (DigitalInputField)i;
                        tableDI[i] = new DigitalInputFieldInfo(fld);
                    }

                    // 298 for the analog enum as written.
                    count = EnumInfoBase<AnalogInputField>.GetFields().Count;

                    // Assigned directly, unlike the digital table. Code outside the lock reads it
                    // only after seeing infosDI set, which happens after this loop.
                    FtuFieldReadOnly.infosAI = new AnalogInputFieldInfo[count];

                    for (int i = 0; i < count; i++)
                    {
                        var fld = (AnalogInputField)i;
                        FtuFieldReadOnly.infosAI[i] = new AnalogInputFieldInfo(fld);
                    }

                    // Set last, since the constructor's unlocked check reads only this one.
                    FtuFieldReadOnly.infosDI = tableDI;
                }
            }
        }
        #endregion


        /// <summary>
        /// Decodes one reply starting at start: a digital block of 2-bit states padded to whole
        /// 32-bit words, then one 4-byte reading per visible analog member. Returns false when
        /// fewer than LENGTH_ANSWER bytes remain or when any step throws. Bytes past LENGTH_ANSWER
        /// are ignored.
        /// </summary>
        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // For example, with a 380-byte array and start 4, exactly 376 bytes remain and
            // decoding proceeds. Start 5 leaves 375 and returns false before any buffer is
            // touched.
            if (data.Length - start < LENGTH_ANSWER)
            {
                return false;
            }
            // A failure after this point can leave the buffers partly overwritten by this reply,
            // because each value is stored as soon as it is read.
            try
            {
                #region デジタル入力ステータスによる読み取り専用アトリビュート取得
                // Covers all 89 members, hidden ones included, so every member's slot is decoded.
                for (var i = 0; i < this.dataDigitalInput.Length; i++)
                {
                    // Four 2-bit fields per byte, lowest bits first.
                    var pairIndex = i % 4;
                    // (i * 2) / 8 equals i / 4. For example, i = 86 reads byte start + 21 and
                    // masks with 0x03 << 4 = 0x30.
                    var value = (data[start + (i * 2) / 8] & (0x03 << (2 * pairIndex)));
                    // Shifting back gives 0 to 3. For byte 0x20 at i = 86, (0x20 & 0x30) >> 4 = 2.
                    this.dataDigitalInput[i] = (byte)(value >> (2 * pairIndex));
                }

                // Skips the digital block rounded up to whole 32-bit words. With 89 fields: (178 +
                // 31) / 32 = 6 words, times 4 = 24 bytes, so the analog values start 24 bytes in.
                start += ((this.dataDigitalInput.Length * 2) + 31) / 32 * 4;
                #endregion

                #region アナログ入力値による読み取り専用アトリビュート取得
                // Walks the visible slots in order. Each slot is mapped back to its full ordinal
                // only to look up that member's decimal count.
                for (var i = 0; i < this.dataAnalogInput.Length; i++)
                {
                    // Each reading is converted from the 4 bytes at start by
                    // WorkFunctions.ToLongLE_S.
                    var raw = WorkFunctions.ToLongLE_S(data, start);
                    // Divides by 10^DecimalNumber. For example, raw 1234 in slot 0 (IaRMS, 1
                    // decimal) becomes 123.4, and slot 82 looks up ordinal 292 for its decimals.
                    this.dataAnalogInput[i] = raw / Math.Pow(10, infosAI[MapForApplyInvisible(i)].DecimalNumber);
                    // Slot 0 starts at byte 24 after the digital block, and slot 87 at 24 + 87 × 4
                    // = 372.
                    start += 4;
                }
                #endregion
            }
            catch
            {
                // Any exception raised while reading is reported as a failed decode instead of
                // propagating to the caller.
                return false;
            }
            // Reached only after every digital value and every visible analog value has been
            // stored.
            return true;
        }

        /// <summary>
        /// Adds nothing to lst, so this class contributes no bytes of its own.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {

        }
        /// <summary>
        /// 非表示が含む並びを元にしたインデックスを面表示値に相当するインデックスに変換する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int MapForIgnoreInvisible(int index)
        {
            // Below 82, the full ordinal and the visible slot are the same number.
            if (index < 82)
            {
                return index;
            }
            else
            {
                // Ordinals 292-297 become slots 82-87; for example, 295 - 292 + 82 = 85 for
                // LoadSideVaPhaseRMS. Both constants follow the enum layout and must change with
                // it.
                index = index - 292;
                index = index + 82;
                return index;
            }
        }

        /// <summary>
        /// 面表示値に相当するインデックスを非表示が含む並びを元にしたインデックスに変換する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int MapForApplyInvisible(int index)
        {
            // Identity for the leading visible run, slots 0-81.
            if (index < 82)
            {
                return index;
            }
            else
            {
                // Slots 82-87 become ordinals 292-297; for example, 87 + 292 - 82 = 297 for
                // LoadSideVcPhaseRMS. For visible members this reverses MapForIgnoreInvisible.
                index = index + 292;
                index = index - 82;
                return index;
            }
        }
        #region インデクサ
        /// <summary>
        /// Returns the decoded 0-3 state of one digital member, or 0 before any decode.
        /// </summary>
        public byte this[DigitalInputField fld]
        {
            get
            {
                return this.dataDigitalInput[(int)fld];
            }
        }

        /// <summary>
        /// Returns the scaled value of a visible analog member, found through
        /// MapForIgnoreInvisible.
        /// </summary>
        public double this[AnalogInputField fld]
        {
            get
            {
                // For example, Frequency (ordinal 29) reads slot 29, and SourceSideVcPhaseRMS
                // (ordinal 294) reads slot 84.
                return this.dataAnalogInput[MapForIgnoreInvisible((int)fld)];
            }
        }
        #endregion
    }
}
