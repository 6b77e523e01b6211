/*
 * Holds a block of communication settings as 73 sixteen-bit values, one per Field member, and
 * converts that block to and from the device's command bytes. Each field's metadata (titles,
 * range, step, default, choice names) is parsed from its Descriptions attribute into a static
 * FieldInfo table, built once under a lock and shared by every instance. Values change through the
 * indexer or the three address properties, and each change goes through UpdateIndex. UpdateIndex
 * records the changed field and marks a write as pending, and in single-parameter mode a second
 * change before a successful write throws. ConvertFromCommandFormat fills the values from a reply
 * and mirrors the address bytes into byte arrays, while ConvertToCommandFormat clamps the values
 * and writes a header, the values and zero padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace NORRENO.Base
{
    /// <summary>
    /// Field positions, data positions and wire order all follow the integer value of Field, so
    /// inserting or reordering members shifts every later value in the transferred block.
    /// </summary>
    public class FtuFieldSettingCommunicationExtend : FtuFieldBase
    {
        /// <summary>
        /// Guards the one-time build of infos, which FieldInfoOf and the constructor may both
        /// trigger.
        /// </summary>
        private static object lockObject = new object();
        /// <summary>
        /// Indexed by (int)Field and filled once by CreateFieldInfo; null until then.
        /// </summary>
        private static FieldInfo[] infos = null;

        /// <summary>
        /// Calls CreateFieldInfo first, so the table always exists before indexing; this takes the
        /// lock on every call.
        /// </summary>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        /// <summary>
        /// Builds the table only while infos is null, so later calls just take and release the
        /// lock.
        /// </summary>
        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    // The cast (Field)inx below works because the members are numbered from 0 with
                    // no gaps, so index inx is the member with that value.
                    int fieldCount = SMAH1.EnumInfoBase<Field>.GetFields().Count;
                    infos = new FieldInfo[fieldCount];
                    for (int inx = 0; inx < fieldCount; inx++)
                    {
                        // Each constructor parses that member's attribute strings, so a malformed
                        // attribute makes this throw.
                        FieldInfo info = new FieldInfo((Field)inx);
                        infos[inx] = info;
                    }
                }
            }
        }

        /// <summary>
        /// Each member carries four description strings read by FieldInfo by position. Position 0
        /// is tab-separated: group index, group title, item title, and "True" or "False", where
        /// "False" marks a reserve field. Position 1 is "min max step default". Position 2 is the
        /// unit. Position 3 is a comma list of choice names, or "IP" to mark one byte of an
        /// address.
        /// </summary>
        public enum Field
        {
            [SMAH1.Attributes.Descriptions("0" + "\t" + "SCADA Port" + "\t" + "Serial Port Speed" + "\t" + "True",
                    "0 3 1 2",
                    "",
                    "2400, 4800, 9600, 19200")]
            ScadaPortSerialPortSpeed = 0,
            [SMAH1.Attributes.Descriptions("0" + "\t" + "SCADA Port" + "\t" + "Protocol" + "\t" + "True",
                    "0 3 1 0",
                    "",
                    "DNP, DNP-TCP, IEC101, IEC104")]
            ScadaPortProtocol,
            [SMAH1.Attributes.Descriptions("0" + "\t" + "SCADA Port" + "\t" + "Select Port" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "RS232, RS485")]
            ScadaPortSelectPort,
            /// <summary>
            /// Group index -1 and "False" make this field, and the next, reserve fields (IsReserve
            /// true).
            /// </summary>
            [SMAH1.Attributes.Descriptions("-1" + "\t" + "Modem Control" + "\t" + "Parity" + "\t" + "False",
                    "0 2 1 0",
                    "",
                    "None, Even, Odd")]
            ModemControlParity,
            [SMAH1.Attributes.Descriptions("-1" + "\t" + "Modem Control" + "\t" + "Stop Bits" + "\t" + "False",
                    "0 1 1 0",
                    "",
                    "One, Two")]
            ModemControlStopBits,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "DL Confirm" + "\t" + "True",
                    "0 2 1 2",
                    "",
                    "Sometime, Always, Never")]
            Dnp3ParametersDlConfirm,
            /// <summary>
            /// Has only two description strings; unit and choice list come from whatever
            /// GetFieldDescription returns for the missing positions.
            /// </summary>
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "DL Retries" + "\t" + "True",
                    "0 2 1 0")]
            Dnp3ParametersDlRetries,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "DL Timeout" + "\t" + "True",
                    "0 100 1 30",
                    "s")]
            Dnp3ParametersDlTimeout,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "AL Confirm" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersAlConfirm,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "AL Retries" + "\t" + "True",
                    "0 2 1 1")]
            Dnp3ParametersAlRetries,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "AL Timeout" + "\t" + "True",
                    "0 100 1 40",
                    "s")]
            Dnp3ParametersAlTimeout,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Message" + "\t" + "True",
                    "0 1 1 1",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersUnsolicatedMessage,
            /// <summary>
            /// Step 10 with range 500 to 5000: IsValid turns 1234 into 1230, and 6000 into 5000.
            /// </summary>
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Delay Time" + "\t" + "True",
                    "500 5000 10 1000",
                    "ms")]
            Dnp3ParametersUnsolicatedDelayTime,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Class 0" + "\t" + "True",
                    "0 1 1 1",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass0,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Class 1" + "\t" + "True",
                    "0 1 1 1",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass1,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Class 2" + "\t" + "True",
                    "0 1 1 1",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass2,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Unsolicated Class 3" + "\t" + "True",
                    "0 1 1 1",
                    "",
                    "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass3,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Master Address" + "\t" + "True",
                    "1 65534 1 1")]
            Dnp3ParametersMasterAddress,
            /// <summary>
            /// Listed in group 0 although it sits between DNP3 fields; its position (value 18)
            /// fixes its slot in the data block.
            /// </summary>
            [SMAH1.Attributes.Descriptions("0" + "\t" + "SCADA Port" + "\t" + "DNP Address" + "\t" + "True",
                    "1 65534 1 2")]
            ScadaPortSlaveAddress,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "SBO Timeout" + "\t" + "True",
                    "1 255 1 15",
                    "s")]
            Dnp3ParametersSboTime,
            [SMAH1.Attributes.Descriptions("1" + "\t" + "DNP3 Parameters" + "\t" + "Multi Frame Interval" + "\t" + "True",
                    "100 5000 10 100",
                    "ms")]
            Dnp3ParametersMultiFrameInterval,
            /// <summary>
            /// Range 35 to 261 with default 261; the empty fourth string gives an empty Items list.
            /// </summary>
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "Frame Size" + "\t" + "True",
                    "35 261 1 261",
                    "",
                    "")]
            IecCommonParametersFrameSize,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "CSE GI Mode" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            IecCommonParametersCseGiMode,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "ASDU Address" + "\t" + "True",
                    "1 65535 1 2",
                    "")]
            IecCommonParametersAsduAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "Analog Type" + "\t" + "True",
                    "0 2 1 1",
                    "",
                    "Normal, Scale, Float")]
            IecCommonParametersAnalogType,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "Analog Event" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "SOE, Most Recent")]
            IecCommonParametersAnalogEvent,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "AL Cycle Period" + "\t" + "True",
                    "0 60 1 0",
                    "s",
                    "")]
            IecCommonParametersAlCyclePeriod,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "SBO Timeout" + "\t" + "True",
                    "1 255 1 5",
                    "s",
                    "")]
            IecCommonParametersSboTimeout,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MSP Cyclic" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            IecCommonParametersMspCyclic,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MDP Cyclic" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            IecCommonParametersMdpCyclic,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MME Cyclic" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            IecCommonParametersMmeCyclic,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MSP Address" + "\t" + "True",
                    "1 65535 1 100",
                    "")]
            IecCommonParametersMspAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "CSC Address" + "\t" + "True",
                    "1 65535 1 200",
                    "")]
            IecCommonParametersCscAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MDP Address" + "\t" + "True",
                    "1 65535 1 300",
                    "")]
            IecCommonParametersMdpAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "CDC Address" + "\t" + "True",
                    "1 65535 1 400",
                    "")]
            IecCommonParametersCdcAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MME Address" + "\t" + "True",
                    "1 65535 1 1000",
                    "")]
            IecCommonParametersMmeAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "CSE Address" + "\t" + "True",
                    "1 65535 1 2000",
                    "")]
            IecCommonParametersCseAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "MIT Address" + "\t" + "True",
                    "1 65535 1 4000",
                    "")]
            IecCommonParametersMitAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "Link Address" + "\t" + "True",
                    "0 65534 1 1")]
            IecCommonParametersMasterAddress,
            [SMAH1.Attributes.Descriptions("2" + "\t" + "IEC Common Parameters" + "\t" + "Time Marker" + "\t" + "True",
                    "0 2 1 0",
                    "",
                    "None, CP24, CP56")]
            IecCommonParametersTimeMarker,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "Link Address Size" + "\t" + "True",
                    "1 2 1 2",
                    "byte",
                    "")]
            Iec101ParametersLinkAddressSize,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "Common Address Size" + "\t" + "True",
                    "1 2 1 2",
                    "byte",
                    "")]
            Iec101ParametersCommonAddressSize,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "Object Address Size" + "\t" + "True",
                    "1 3 1 2",
                    "byte",
                    "")]
            Iec101ParametersObjectAddressSize,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "COT Address Size" + "\t" + "True",
                    "1 2 1 1",
                    "byte",
                    "")]
            Iec101ParametersCotAddressSize,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "Single Nack Control" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "No, Yes")]
            Iec101ParametersSingleNackControl,
            [SMAH1.Attributes.Descriptions("3" + "\t" + "IEC 101 Parameters" + "\t" + "Link Mode" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Balance, Unbalance")]
            Iec101ParametersLinkMode,
            [SMAH1.Attributes.Descriptions("4" + "\t" + "IEC 104 Parameters" + "\t" + "t0 Off Period" + "\t" + "True",
                    "1 255 1 30",
                    "s",
                    "")]
            Iec104ParametersT0OffPeriod,
            [SMAH1.Attributes.Descriptions("4" + "\t" + "IEC 104 Parameters" + "\t" + "t1 Ack Period" + "\t" + "True",
                    "1 255 1 15",
                    "s",
                    "")]
            Iec104ParametersT1AckPeriod,
            [SMAH1.Attributes.Descriptions("4" + "\t" + "IEC 104 Parameters" + "\t" + "t2 S Frame Period" + "\t" + "True",
                    "1 255 1 10",
                    "s",
                    "")]
            Iec104ParametersT2SFramePeriod,
            [SMAH1.Attributes.Descriptions("4" + "\t" + "IEC 104 Parameters" + "\t" + "t3 Test Period" + "\t" + "True",
                    "1 255 1 20",
                    "s",
                    "")]
            Iec104ParametersT3TestPeriod,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Obtain IP Address" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Static IP, Dynamic IP")]
            TcpIpObtainIpAddress,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "DNP Port" + "\t" + "True",
                    "1 65535 1 8080",
                    "",
                    "")]
            TcpIpDnpPort,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "IEC Port" + "\t" + "True",
                    "1 65535 1 2404",
                    "",
                    "")]
            TcpIpIecPort,
            /// <summary>
            /// Step 0 would make IsValid divide by zero, but IsValid throws for IP fields before
            /// reaching the modulo, and Validation skips them.
            /// </summary>
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "IP Address (Byte 1)" + "\t" + "True",
                    "0 0 0 192",
                    "",
                    "IP")]
            TcpIpIpAddressByte1,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "IP Address (Byte 2)" + "\t" + "True",
                    "0 0 0 168",
                    "",
                    "IP")]
            TcpIpIpAddressByte2,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "IP Address (Byte 3)" + "\t" + "True",
                    "0 0 0 2",
                    "",
                    "IP")]
            TcpIpIpAddressByte3,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "IP Address (Byte 4)" + "\t" + "True",
                    "0 0 0 9",
                    "",
                    "IP")]
            TcpIpIpAddressByte4,
            /// <summary>
            /// The twelve address-byte members hold values 53 to 64, which are the fixed data
            /// positions the address properties and ConvertFromCommandFormat use.
            /// </summary>
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Subnet Mask (Byte 1)" + "\t" + "True",
                    "0 0 0 255",
                    "",
                    "IP")]
            TcpIpSubnetMaskByte1,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Subnet Mask (Byte 2)" + "\t" + "True",
                    "0 0 0 255",
                    "",
                    "IP")]
            TcpIpSubnetMaskByte2,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Subnet Mask (Byte 3)" + "\t" + "True",
                    "0 0 0 255",
                    "",
                    "IP")]
            TcpIpSubnetMaskByte3,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Subnet Mask (Byte 4)" + "\t" + "True",
                    "0 0 0 0",
                    "",
                    "IP")]
            TcpIpSubnetMaskByte4,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Gateway (Byte 1)" + "\t" + "True",
                    "0 0 0 192",
                    "",
                    "IP")]
            TcpIpGatewayByte1,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Gateway (Byte 2)" + "\t" + "True",
                    "0 0 0 168",
                    "",
                    "IP")]
            TcpIpGatewayByte2,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Gateway (Byte 3)" + "\t" + "True",
                    "0 0 0 2",
                    "",
                    "IP")]
            TcpIpGatewayByte3,
            [SMAH1.Attributes.Descriptions("5" + "\t" + "TCP/IP" + "\t" + "Gateway (Byte 4)" + "\t" + "True",
                    "0 0 0 1",
                    "",
                    "IP")]
            TcpIpGatewayByte4,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Authentication Mode" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            AuthenticationMode,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "HMAC Algorithm" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "SHA1, SHA256")]
            HmacAlgorithm,
            /// <summary>
            /// Step 10: IsValid turns 105 into 100 and 1799 into 1790.
            /// </summary>
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Key Change Time Out" + "\t" + "True",
                    "100 1800 10 1800",
                    "s")]
            KeyChangeTimeOut,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Max Key Change Count" + "\t" + "True",
                    "100 10000 1 1000")]
            MaxKeyChangeCount,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Max Error Count" + "\t" + "True",
                    "0 3 1 2")]
            MaxErrorCount,
            /// <summary>
            /// Step 100: IsValid turns 2550 into 2500, and 400 into 500 (the minimum).
            /// </summary>
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Reply Time Out" + "\t" + "True",
                    "500 5000 100 2000",
                    "ms")]
            ReplyTimeOut,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Challenge Data Length" + "\t" + "True",
                    "4 40 1 4")]
            ChallengeDataLength,
            [SMAH1.Attributes.Descriptions("6" + "\t" + "DNP3 Authentication" + "\t" + "Aggressive Accepts Request" + "\t" + "True",
                    "0 1 1 0",
                    "",
                    "Disable, Enable")]
            AggressiveAcceptsRequest,
        }

        /// <summary>
        /// Immutable view of one Field's attribute data, built once per member by CreateFieldInfo.
        /// </summary>
        public class FieldInfo
        {
            public FieldInfo(Field fld)
            {
                this.Field = fld;
                Dim = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 2);
                // Four space-separated numbers, read in the order min, max, step, default; each
                // must parse as UInt16.
                string[] limits = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split(' ');
                Min = UInt16.Parse(limits[0]);
                Max = UInt16.Parse(limits[1]);
                Step = UInt16.Parse(limits[2]);
                Default = UInt16.Parse(limits[3]);
                // Commas split the choice list and empty entries are dropped, so "Disable, Enable"
                // gives two trimmed items.
                string[] items = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 3).
                    Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Items = items.Select(s => s.Trim()).ToList().AsReadOnly();
                // A list whose only item starts with "IP" marks an address byte; it is not a real
                // choice list, so Items is emptied.
                if (Items.Count == 1 && Items[0].StartsWith("IP"))
                {
                    Items = Array.AsReadOnly(new string[] { });
                    IsIP = true;
                    // Decided from the member's name, so only the three members ending in "Byte1"
                    // count as first bytes.
                    IsIPFirstByte = fld.ToString().EndsWith("Byte1");
                }
                string[] titles = SMAH1.EnumInfoBase<Field>
                    .GetFieldDescription(fld, 0)
                    .Split(new char[] { '\t' });
                // Group index may be negative, as in the "-1" reserve fields.
                GroupIndex = int.Parse(titles[0]);
                GroupTitle = titles[1];
                ItemTitle = titles[2];
                // The flag stored is the inverse of the fourth title part, so "False" means
                // reserve.
                IsReserve = !bool.Parse(titles[3]);
            }

            public Field Field { get; protected set; }
            public string ItemTitle { get; protected set; }
            public string GroupTitle { get; protected set; }
            public int GroupIndex { get; protected set; }
            public bool IsReserve { get; protected set; }

            public UInt16 Min { get; protected set; }
            public UInt16 Max { get; protected set; }
            public UInt16 Step { get; protected set; }
            public UInt16 Default { get; protected set; }
            public ReadOnlyCollection<string> Items { get; protected set; }
            public string Dim { get; protected set; }
            public bool IsIP { get; protected set; }
            public bool IsIPFirstByte { get; protected set; }

            /// <summary>
            /// Joins group and item, e.g. "DNP3 Parameters: DL Retries"; with an empty group title
            /// it returns only the item title.
            /// </summary>
            public string FullTitle
            {
                get
                {
                    if (!string.IsNullOrEmpty(GroupTitle))
                        return GroupTitle + ": " + ItemTitle;
                    return ItemTitle;
                }
            }

            /// <summary>
            /// Returns a corrected value rather than a yes/no answer. It rounds down to a multiple
            /// of Step, then clamps to Min and Max. For example, with 0 to 100 step 1, 130 becomes
            /// 100.
            /// </summary>
            public UInt16 IsValid(UInt16 value)
            {
                if (IsIP)
                    throw new Exception("This is IP.");
                // Rounds toward zero before clamping, so with Step 10 and range 500 to 5000, 1234
                // becomes 1230.
                if (value % Step != 0)
                    value = (UInt16)(value - value % Step);
                if (value < Min)
                    value = Min;
                if (value > Max)
                    value = Max;
                return value;
            }
        }

        /// <summary>
        /// Above the last field value (72), so it never names a field; it means "no single field"
        /// and makes Validation check all fields.
        /// </summary>
        private const UInt16 INVALID_INDEX = 100;
        /// <summary>
        /// 188 bytes: 4 header bytes plus 92 words, matching the padding written by
        /// ConvertToCommandFormat.
        /// </summary>
        private const UInt16 LENGTH = 47 * 4;
        /// <summary>
        /// Sent in place of Index when several parameters are written at once.
        /// </summary>
        private const UInt16 SET_ALL_INDEX = 255;
        private UInt16[] data;
        private bool needWriteToDevice;

        /// <summary>
        /// Starts with no changed field, single-parameter mode and nothing pending, and fills every
        /// value with its default.
        /// </summary>
        public FtuFieldSettingCommunicationExtend()
            : base(Commands.GetSettingCommunicationExtend, Commands.SetSettingCommunicationExtend, LENGTH)
        {
            Index = INVALID_INDEX;
            CanChangeMultiParameter = false;
            needWriteToDevice = false;
            CreateFieldInfo();
            data = new UInt16[infos.Length];
            for (int inx = 0; inx < data.Length; inx++)
                data[inx] = infos[inx].Default;
            // These replace the field initializers, since the constructor body runs after them;
            // each 16-bit default is cast to a byte.
            _IpAddress = new byte[]{
                (byte)FieldInfoOf(Field.TcpIpIpAddressByte1).Default,
                (byte)FieldInfoOf(Field.TcpIpIpAddressByte2).Default,
                (byte)FieldInfoOf(Field.TcpIpIpAddressByte3).Default,
                (byte)FieldInfoOf(Field.TcpIpIpAddressByte4).Default};
            _SubnetMask = new byte[]{
                (byte)FieldInfoOf(Field.TcpIpSubnetMaskByte1).Default,
                (byte)FieldInfoOf(Field.TcpIpSubnetMaskByte2).Default,
                (byte)FieldInfoOf(Field.TcpIpSubnetMaskByte3).Default,
                (byte)FieldInfoOf(Field.TcpIpSubnetMaskByte4).Default};
            _Gateway = new byte[]{
                (byte)FieldInfoOf(Field.TcpIpGatewayByte1).Default,
                (byte)FieldInfoOf(Field.TcpIpGatewayByte2).Default,
                (byte)FieldInfoOf(Field.TcpIpGatewayByte3).Default,
                (byte)FieldInfoOf(Field.TcpIpGatewayByte4).Default};
        }

        /// <summary>
        /// Adds two zero bytes after the read command.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {
            byte[] array = new byte[2];
            lst.AddRange(array);
        }
        /// <summary>
        /// Reply layout from start: two sub-command bytes, a two-byte value count, then that many
        /// two-byte values.
        /// </summary>
        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // Requires the full 188 bytes from start, even when the count announces fewer values.
            if (data.Length - start < LENGTH)
                return false;
            try
            {
                Index = INVALID_INDEX;
                start += 2; // Skip Sub command
                // Each value is two little-endian bytes, so start advances by 2 after every read.
                int length = WorkFunctions.ToIntLE(data, start);
                start += 2;
                // Capped at 73, so a larger count cannot overrun data; with a smaller count, the
                // values beyond it keep their earlier contents.
                length = Math.Min(length, this.data.Length);
                for (int inx = 0; inx < length; inx++)
                {
                    this.data[inx] = WorkFunctions.ToIntLE(data, start);
                    start += 2;
                }

                // Copied into the existing arrays rather than replacing them, so arrays already
                // returned by the address getters see the new bytes; only the low byte of each
                // value is kept.
                System.Array.Copy(new byte[]{
                    (byte)this.data[53],
                    (byte)this.data[54],
                    (byte)this.data[55],
                    (byte)this.data[56]}, _IpAddress, 4);
                System.Array.Copy(new byte[]{
                    (byte)this.data[57],
                    (byte)this.data[58],
                    (byte)this.data[59],
                    (byte)this.data[60]}, _SubnetMask, 4);
                System.Array.Copy(new byte[]{
                    (byte)this.data[61],
                    (byte)this.data[62],
                    (byte)this.data[63],
                    (byte)this.data[64]}, _Gateway, 4);
                // Clamps every received non-IP value to its range and step before anyone reads it.
                Validation(INVALID_INDEX);
            }
            catch
            {
                // Any parse or index exception rejects the reply. Index may already be reset at
                // this point, and the pending flag is left as it was.
                return false;
            }
            // Reached only on success: freshly read values match the device, so nothing is
            // pending.
            needWriteToDevice = false;
            return true;
        }
        /// <summary>
        /// Clamps all values, then writes the index word, the count (73) and the 73 values. It then
        /// pads with 19 zero words (92 minus 73), so that 4 + 92 × 2 = 188 bytes equals LENGTH.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            byte[] array = new byte[2];
            Validation(INVALID_INDEX);
            // In multi-parameter mode 255 goes out instead of the recorded Index.
            WorkFunctions.ToArrayLE(CanChangeMultiParameter ? SET_ALL_INDEX : Index, array, 0);
            lst.AddRange(array);
            WorkFunctions.ToArrayLE((UInt16)data.Length, array, 0);
            lst.AddRange(array);
            for (int inx = 0; inx < data.Length; inx++)
            {
                WorkFunctions.ToArrayLE(data[inx], array, 0);
                lst.AddRange(array);
            }
            // Counts words, not bytes, despite the name; the loop starts at data.Length, so it
            // adds 92 − 73 = 19 words.
            const int UNUSED_BYTES = 92;
            WorkFunctions.ToArrayLE((UInt16)0, array, 0);
            for (int inx = data.Length; inx < UNUSED_BYTES; inx++)
                lst.AddRange(array);
        }
        /// <summary>
        /// Clearing the flag lets UpdateIndex accept the next single-parameter change.
        /// </summary>
        protected override void WriteToDeviceSuccessful()
        {
            needWriteToDevice = false;
        }
        public bool NeedWriteToDevice { get { return needWriteToDevice; } }
        /// <summary>
        /// In single-parameter mode only one change may wait for a write; a second change throws
        /// until WriteToDeviceSuccessful clears the flag. In multi-parameter mode it never throws.
        /// </summary>
        private void UpdateIndex(UInt16 index)
        {
            if (needWriteToDevice && !CanChangeMultiParameter)
                throw new Exception("Write to device before change parameter (See CanChangeMultiParameter)");
            Index = index;
            needWriteToDevice = true;
        }
        /// <summary>
        /// With INVALID_INDEX it clamps every non-IP field; otherwise it clamps only the given
        /// position, which must not be an IP field, because IsValid throws for those.
        /// </summary>
        private void Validation(UInt16 inx)
        {
            if (inx == INVALID_INDEX)
            {
                foreach (Field fld in SMAH1.EnumInfoBase<Field>.GetFields())
                {
                    FieldInfo info = infos[(int)fld];
                    if (!info.IsIP)
                        data[(int)fld] = info.IsValid(data[(int)fld]);
                }
            }
            else
                data[inx] = infos[inx].IsValid(data[inx]);
        }

        /// <summary>
        /// Multi parameter to write to device
        /// </summary>
        public bool CanChangeMultiParameter { get; set; }
        /// <summary>
        /// Index of parameter to write to device
        /// </summary>
        public UInt16 Index { get; set; }
        /// <summary>
        /// The IP fields are refused in both directions; the three address properties handle them.
        /// </summary>
        public UInt16 this[Field fld]
        {
            get
            {
                if (FieldInfoOf(fld).IsIP)
                    throw new Exception("Use property");
                return data[(int)fld];
            }
            set
            {
                if (FieldInfoOf(fld).IsIP)
                    throw new Exception("Use property");
                // Index and the pending flag are set before the value is stored and clamped to its
                // range, so a refused change stores nothing.
                UpdateIndex((UInt16)fld);
                // The raw value is stored first and then corrected by Validation, so reading it
                // back can give a different number, e.g. 6000 for UnsolicatedDelayTime reads as
                // 5000.
                data[(int)fld] = value;
                Validation((UInt16)fld);
            }
        }

        private byte[] _IpAddress = new byte[4];
        /// <summary>
        /// The getter returns the held array, while data[53..56] is refreshed only when the setter
        /// runs.
        /// </summary>
        public byte[] IpAddress
        {
            get { return _IpAddress; }
            set
            {
                // The whole address is recorded under its Byte1 field (value 53), and this may
                // throw in single-parameter mode before anything is stored.
                UpdateIndex((UInt16)Field.TcpIpIpAddressByte1);
                // A null array or one not of length 4 leaves the bytes unchanged, but the write is
                // still marked pending and data is rewritten from the old bytes.
                if (value != null && value.Length == 4)
                    System.Array.Copy(value, _IpAddress, 4);
                data[53] = _IpAddress[0];
                data[54] = _IpAddress[1];
                data[55] = _IpAddress[2];
                data[56] = _IpAddress[3];
            }
        }

        /// <summary>
        /// The constructor replaces this array with one built from the field defaults.
        /// </summary>
        private byte[] _SubnetMask = new byte[] { 255, 255, 255, 0 };
        public byte[] SubnetMask
        {
            get { return _SubnetMask; }
            set
            {
                // Recorded under SubnetMaskByte1 (value 57); the bytes go to data[57..60].
                UpdateIndex((UInt16)Field.TcpIpSubnetMaskByte1);
                if (value != null && value.Length == 4)
                    System.Array.Copy(value, _SubnetMask, 4);
                data[57] = _SubnetMask[0];
                data[58] = _SubnetMask[1];
                data[59] = _SubnetMask[2];
                data[60] = _SubnetMask[3];
            }
        }

        private byte[] _Gateway = new byte[4];
        public byte[] Gateway
        {
            get { return _Gateway; }
            set
            {
                // Recorded under GatewayByte1 (value 61); the bytes go to data[61..64].
                UpdateIndex((UInt16)Field.TcpIpGatewayByte1);
                if (value != null && value.Length == 4)
                    System.Array.Copy(value, _Gateway, 4);
                data[61] = _Gateway[0];
                data[62] = _Gateway[1];
                data[63] = _Gateway[2];
                data[64] = _Gateway[3];
            }
        }

        /// <summary>
        /// Copies every value and then replays the address arrays through their setters, with the
        /// mode on so that they cannot throw. The mode, the pending flag and Index are copied last,
        /// so they replace whatever the setters just set.
        /// </summary>
        public void CopyFrom(FtuFieldSettingCommunicationExtend src)
        {
            // Copies all 73 values, including the address bytes, which the setters below then
            // rewrite from src's arrays.
            System.Array.Copy(src.data, data, data.Length);
            this.CanChangeMultiParameter = true;
            // The setters copy the bytes, so this instance does not share src's arrays.
            this.IpAddress = src.IpAddress;
            this.SubnetMask = src.SubnetMask;
            this.Gateway = src.Gateway;
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            this.needWriteToDevice = src.needWriteToDevice;
            this.Index = src.Index;
        }

        /// <summary>
        /// Copies from the other settings type by integer position: value n of that type's Field
        /// fills position n here. Positions that enum does not cover keep their current values.
        /// </summary>
        public void CopyFrom(FtuFieldSettingCommunication src)
        {
            foreach (FtuFieldSettingCommunication.Field fld
                in SMAH1.EnumInfoBase<FtuFieldSettingCommunication.Field>.GetFields())
            {
                // Address bytes are skipped here and come through the address setters below.
                if (!FtuFieldSettingCommunication.FieldInfoOf(fld).IsIP)
                    data[(int)fld] = src[fld];
            }
            // On while the setters run (see above); src's mode replaces it just after.
            this.CanChangeMultiParameter = true;
            this.IpAddress = src.IpAddress;
            this.SubnetMask = src.SubnetMask;
            this.Gateway = src.Gateway;
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            // The pending flag and Index are taken from src, replacing what the setters just set.
            this.needWriteToDevice = src.NeedWriteToDevice;
            this.Index = src.Index;
        }
    }
}
