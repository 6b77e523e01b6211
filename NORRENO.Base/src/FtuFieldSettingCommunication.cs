/*
 * Keeps a device's communication settings: 56 numeric parameters, plus the IP address, subnet mask
 * and gateway as 4-byte arrays, exchanged through the communication get and set commands in a
 * 128-byte block. Each Field member's attribute packs its group, titles, range, step, default,
 * unit and choice labels, and FieldInfo parses these once into a static table used for defaults
 * and clamping. Every setter goes through UpdateIndex, which records the changed field in Index
 * and raises a pending-write flag. Unless CanChangeMultiParameter is set, a second change made
 * before WriteToDeviceSuccessful or a successful read clears that flag throws.
 * ConvertToCommandFormat sends that Index, or 255 for all fields, together with the full list of
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SMAH1;
using SMAH1.Attributes;

namespace NORRENO.Base
{
    public class FtuFieldSettingCommunication : FtuFieldBase
    {
        /// <summary>
        /// Index value that names no field, since 100 is past the 56 stored values. Passed to
        /// Validation, it means every field.
        /// </summary>
        private const ushort INVALID_INDEX = 100;
        private const ushort LENGTH = 128;
        /// <summary>
        /// Sent in place of Index when CanChangeMultiParameter is true.
        /// </summary>
        private const ushort SET_ALL_INDEX = 255;

        /// <summary>
        /// Member values double as indexes into data and the info table, and data holds only the
        /// first Count-3 members, so the three IP members must stay last. Attribute strings:
        /// tab-separated group index, group title, item title and True/False flag; space-separated
        /// min, max, step, default and, for IP members, a default address; a unit; comma-separated
        /// choice labels, or IP.
        /// </summary>
        public enum Field : int
        {
            [DescriptionsAttribute("0\tSCADA Port\tSerial Port Speed\tTrue", "0 3 1 2", "", "2400, 4800, 9600, 19200")]
            ScadaPortSerialPortSpeed = 0,
            [DescriptionsAttribute("0\tSCADA Port\tProtocol\tTrue", "0 3 1 0", "", "DNP, DNP-TCP, IEC101, IEC104")]
            ScadaPortProtocol,
            [DescriptionsAttribute("0\tSCADA Port\tSelect Port\tTrue", "0 1 1 0", "", "RS232, RS485")]
            ScadaPortSelectPort,

            [DescriptionsAttribute("-1\tModem Control\tParity\tFalse", "0 2 1 0", "", "None, Even, Odd")]
            ModemControlParity,
            [DescriptionsAttribute("-1\tModem Control\tStop Bits\tFalse", "0 1 1 0", "", "One, Two")]
            ModemControlStopBits,
            
            [DescriptionsAttribute("1\tDNP3 Parameters\tDL Confirm\tTrue", "0 2 1 2", "", "Sometime, Always, Never")]
            Dnp3ParametersDlConfirm,
            [DescriptionsAttribute("1\tDNP3 Parameters\tDL Retries\tTrue", "0 2 1 0", "", "")]
            Dnp3ParametersDlRetries,
            [DescriptionsAttribute("1\tDNP3 Parameters\tDL Timeout\tTrue", "0 100 1 30", "s", "")]
            Dnp3ParametersDlTimeout,

            [DescriptionsAttribute("1\tDNP3 Parameters\tAL Confirm\tTrue", "0 1 1 0", "", "Disable, Enable")]
            Dnp3ParametersAlConfirm,
            [DescriptionsAttribute("1\tDNP3 Parameters\tAL Retries\tTrue", "0 2 1 1", "", "")]
            Dnp3ParametersAlRetries,
            [DescriptionsAttribute("1\tDNP3 Parameters\tAL Timeout\tTrue", "0 100 1 40", "s", "")]
            Dnp3ParametersAlTimeout,

            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Message\tTrue", "0 1 1 1", "", "Disable, Enable")]
            Dnp3ParametersUnsolicatedMessage,
            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Delay Time\tTrue", "500 5000 10 1000", "ms", "")]
            Dnp3ParametersUnsolicatedDelayTime,
            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Class 0\tTrue", "0 1 1 1", "", "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass0,
            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Class 1\tTrue", "0 1 1 1", "", "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass1,
            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Class 2\tTrue", "0 1 1 1", "", "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass2,
            [DescriptionsAttribute("1\tDNP3 Parameters\tUnsolicated Class 3\tTrue", "0 1 1 1", "", "Disable, Enable")]
            Dnp3ParametersUnsolicatedClass3,
            [DescriptionsAttribute("1\tDNP3 Parameters\tMaster Address\tTrue", "1 65534 1 1", "", "")]
            Dnp3ParametersMasterAddress,            
            [DescriptionsAttribute("0\tSCADA Port\tDNP Address\tTrue", "1 65534 1 2", "", "")]
            ScadaPortSlaveAddress,
            [DescriptionsAttribute("1\tDNP3 Parameters\tSBO Timeout\tTrue", "1 255 1 15", "s", "")]
            Dnp3ParametersSboTime,
            [DescriptionsAttribute("1\tDNP3 Parameters\tMulti Frame Interval\tTrue", "100 5000 10 100", "ms", "")]
            Dnp3ParametersMultiFrameInterval,

            [DescriptionsAttribute("2\tIEC Common Parameters\tFrame Size\tTrue", "35 261 1 261", "", "")]
            IecCommonParametersFrameSize,
            [DescriptionsAttribute("2\tIEC Common Parameters\tCSE GI Mode\tTrue", "0 1 1 0", "", "Disable, Enable")]
            IecCommonParametersCseGiMode,
            [DescriptionsAttribute("2\tIEC Common Parameters\tASDU Address\tTrue", "1 65535 1 2", "", "")]
            IecCommonParametersAsduAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tAnalog Type\tTrue", "0 2 1 1", "", "Normal, Scale, Float")]
            IecCommonParametersAnalogType,
            [DescriptionsAttribute("2\tIEC Common Parameters\tAnalog Event\tTrue", "0 1 1 0", "", "SOE, Most Recent")]
            IecCommonParametersAnalogEvent, 
            [DescriptionsAttribute("2\tIEC Common Parameters\tAL Cycle Period\tTrue", "0 60 1 0", "s", "")]
            IecCommonParametersAlCyclePeriod,
            [DescriptionsAttribute("2\tIEC Common Parameters\tSBO Timeout\tTrue", "1 255 1 5", "s", "")]
            IecCommonParametersSboTimeout,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMSP Cyclic\tTrue", "0 1 1 0", "", "Disable, Enable")]
            IecCommonParametersMspCyclic,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMDP Cyclic\tTrue", "0 1 1 0", "", "Disable, Enable")]
            IecCommonParametersMdpCyclic,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMME Cyclic\tTrue", "0 1 1 0", "", "Disable, Enable")]
            IecCommonParametersMmeCyclic,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMSP Address\tTrue", "1 65535 1 100", "", "")]
            IecCommonParametersMspAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tCSC Address\tTrue", "1 65535 1 200", "", "")]
            IecCommonParametersCscAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMDP Address\tTrue", "1 65535 1 300", "", "")]
            IecCommonParametersMdpAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tCDC Address\tTrue", "1 65535 1 400", "", "")]
            IecCommonParametersCdcAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMME Address\tTrue", "1 65535 1 1000", "", "")]
            IecCommonParametersMmeAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tCSE Address\tTrue", "1 65535 1 2000", "", "")]
            IecCommonParametersCseAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tMIT Address\tTrue", "1 65535 1 4000", "", "")]
            IecCommonParametersMitAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tLink Address\tTrue", "0 65534 1 1", "", "")]
            IecCommonParametersMasterAddress,
            [DescriptionsAttribute("2\tIEC Common Parameters\tTime Marker\tTrue", "0 2 1 0", "", "None, CP24, CP56")]
            IecCommonParametersTimeMarker,

            [DescriptionsAttribute("3\tIEC 101 Parameters\tLink Address Size\tTrue", "1 2 1 2", "byte", "")]
            Iec101ParametersLinkAddressSize,
            [DescriptionsAttribute("3\tIEC 101 Parameters\tCommon Address Size\tTrue", "1 2 1 2", "byte", "")]
            Iec101ParametersCommonAddressSize,
            [DescriptionsAttribute("3\tIEC 101 Parameters\tObject Address Size\tTrue", "1 3 1 2", "byte", "")]
            Iec101ParametersObjectAddressSize,
            [DescriptionsAttribute("3\tIEC 101 Parameters\tCOT Address Size\tTrue", "1 2 1 1", "byte", "")]
            Iec101ParametersCotAddressSize,
            [DescriptionsAttribute("3\tIEC 101 Parameters\tSingle Nack Control\tTrue", "0 1 1 0", "", "No, Yes")]
            Iec101ParametersSingleNackControl,
            [DescriptionsAttribute("3\tIEC 101 Parameters\tLink Mode\tTrue", "0 1 1 0", "", "Balance, Unbalance")]
            Iec101ParametersLinkMode,

            [DescriptionsAttribute("4\tIEC 104 Parameters\tt0 Off Period\tTrue", "1 255 1 30", "s", "")]
            Iec104ParametersT0OffPeriod,
            [DescriptionsAttribute("4\tIEC 104 Parameters\tt1 Ack Period\tTrue", "1 255 1 15", "s", "")]
            Iec104ParametersT1AckPeriod,
            [DescriptionsAttribute("4\tIEC 104 Parameters\tt2 S Frame Period\tTrue", "1 255 1 10", "s", "")]
            Iec104ParametersT2SFramePeriod,
            [DescriptionsAttribute("4\tIEC 104 Parameters\tt3 Test Period\tTrue", "1 255 1 20", "s", "")]
            Iec104ParametersT3TestPeriod,

            [DescriptionsAttribute("5\tTCP/IP\tObtain IP Address\tTrue", "0 1 1 0", "", "Static IP, Dynamic IP")]
            TcpIpObtainIpAddress,
            [DescriptionsAttribute("5\tTCP/IP\tDNP Port\tTrue", "1 65535 1 8080", "", "")]
            TcpIpDnpPort,
            [DescriptionsAttribute("5\tTCP/IP\tIEC Port\tTrue", "1 65535 1 2404", "", "")]
            TcpIpIecPort,
            [DescriptionsAttribute("-1\t\t\tFalse", "0 1 1 0", "", "")]
            Reserve1,
            [DescriptionsAttribute("-1\t\t\tFalse", "0 1 1 0", "", "")]
            Reserve2,
            [DescriptionsAttribute("-1\t\t\tFalse", "0 1 1 0", "", "")]
            Reserve3,
            [DescriptionsAttribute("5\tTCP/IP\tIP Address\tTrue", "0 0 0 0 192.168.2.9", "", "IP")]
            TcpIpIpAddress,
            [DescriptionsAttribute("5\tTCP/IP\tSubnet Mask\tTrue", "0 0 0 0 255.255.255.0", "", "IP")]
            TcpIpSubnetMask,
            [DescriptionsAttribute("5\tTCP/IP\tGateway\tTrue", "0 0 0 0 192.168.2.1", "", "IP")]
            TcpIpGateway,
        }

        /// <summary>
        /// Parses one Field's attribute strings into range, step, default, unit, choice labels,
        /// titles and flags. Construction throws if any part is missing or malformed.
        /// </summary>
        public class FieldInfo
        {
            public FieldInfo(Field fld)
            {
                this.Field = fld;

                Dim = EnumInfoBase<Field>.GetFieldDescription(fld,2);
                var slots = EnumInfoBase<Field>.GetFieldDescription(fld,1).Split(' ');
                // Each slot must be an unsigned number up to 65535 or ushort.Parse throws. IP
                // members carry zeros here, so their Step is 0.
                Min = ushort.Parse(slots[0]);
                Max = ushort.Parse(slots[1]);
                Step = ushort.Parse(slots[2]);
                Default = ushort.Parse(slots[3]);
                // RemoveEmptyEntries turns an empty label string into an empty Items list rather
                // than a list with one empty label.
                var items = EnumInfoBase<Field>.GetFieldDescription(fld,3).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.Items = items.Select(s => s.Trim()).ToList().AsReadOnly();
                // A lone label IP, in any letter case, marks an address field. Items is emptied
                // and the fifth number slot is read as a dotted four-part default.
                if (Items.Count==1 && string.Compare(Items[0], "IP", true) == 0)
                {
                    Items = Array.AsReadOnly(new string[] { });
                    IsIP = true;
                }
                if (IsIP)
                {
                    var octets = slots[4].Split('.');
                    // Each part must parse as 0 to 255. Any other value, or fewer than four parts,
                    // throws during construction.
                    DefaultIP = new byte[] { byte.Parse(octets[0]), byte.Parse(octets[1]), byte.Parse(octets[2]), byte.Parse(octets[3]) };
                }
                // Reserve members such as "-1\t\t\tFalse" give GroupIndex -1, an empty GroupTitle
                // and ItemTitle, and IsReserve true.
                var titles = EnumInfoBase<Field>.GetFieldDescription(fld,0).Split('\t');
                GroupIndex = int.Parse(titles[0]);
                GroupTitle = titles[1];
                ItemTitle = titles[2];
                // Inverse of the fourth title part, so True there means a normal field.
                IsReserve = !bool.Parse(titles[3]);
            }

            public Field Field { get; protected set; }
            public string ItemTitle { get; protected set; }
            public string GroupTitle { get; protected set; }
            public int GroupIndex { get; protected set; }
            public bool IsReserve { get; protected set; }
            public ushort Min { get; protected set; }
            public ushort Max { get; protected set; }
            public ushort Step { get; protected set; }
            public ushort Default { get; protected set; }
            public byte[] DefaultIP { get; protected set; }
            /// <summary>
            /// List of items (string) can select, if is empty-> textbox
            /// </summary>
            public System.Collections.ObjectModel.ReadOnlyCollection<string> Items { get; protected set; }
            /// <summary>
            /// Dimension, ví dụ: ms, x100, ...
            /// </summary>
            public string Dim { get; protected set; }
            public bool IsIP { get; protected set; }

            public string FullTitle
            {
                get
                {
                    // A field with an empty GroupTitle shows only its ItemTitle, with no leading
                    // colon.
                    return string.IsNullOrEmpty(GroupTitle) ? ItemTitle : string.Concat(GroupTitle, ": ", ItemTitle);
                }
            }

            /// <summary>
            /// Hiệu chỉnh value để nó trong câu phù hợp với Min/Max, Step
            /// </summary>
            public ushort IsValid(ushort value)
            {
                // IP fields are rejected before the modulo, which with their Step of 0 would
                // divide by zero.
                if (IsIP) throw new Exception("This is IP.");
                // Rounds down to a multiple of Step, then clamps to Min..Max. With
                // UnsolicatedDelayTime (500..5000, step 10), 1234 gives 1230; 7 gives 0, then 500;
                // 9999 gives 9990, then 5000.
                if (value % Step != 0)
                    value -= (ushort)(value % Step);
                if (value < Min)
                    value = Min;
                if (value > Max)
                    value = Max;
                return value;
            }
        }

        /// <summary>
        /// Values of Field members 0 to 55 in enum order. The three IP fields live in the byte
        /// arrays below instead.
        /// </summary>
        private ushort[] data;
        /// <summary>
        /// Set by any change and cleared by a successful read or write. While it is set and
        /// CanChangeMultiParameter is false, further changes throw.
        /// </summary>
        private bool needWriteToDevice;
        private static object lockObject = new object();
        /// <summary>
        /// Shared descriptor table indexed by Field value, built lazily by CreateFieldInfo under
        /// lockObject.
        /// </summary>
        private static FieldInfo[] infos = null;
        /// <summary>
        /// Thông tin trường
        /// </summary>
        /// <param name="fld">Trường</param>
        /// <returns>Thông tin trường</returns>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        /// <summary>
        /// Builds the table once under the lock, and later calls see a non-null array. Entry i
        /// describes the Field with value i.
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
                        FieldInfo info = new FieldInfo((Field)i);
                        infos[i] = info;
                    }
                }
            }
        }

        /// <summary>
        /// These initial values are replaced in the constructor by copies of the parsed defaults.
        /// </summary>
        private byte[] _IpAddress = new byte[4];
        private byte[] _SubnetMask = new byte[] { 255, 255, 255, 0 };
        private byte[] _Gateway = new byte[] { 0, 0, 0, 0 };

        public FtuFieldSettingCommunication():base(Commands.GetSettingCommunication,Commands.SetSettingCommunication,FtuFieldSettingCommunication.LENGTH)
        {
            Index = INVALID_INDEX;
            CanChangeMultiParameter = false;
            needWriteToDevice = false;
            CreateFieldInfo();
            // Only the first infos.Length-3 fields get a ushort slot, 56 with the current enum.
            // Each starts at its attribute default.
            data = new ushort[infos.Length-3];
            for (int i = 0; i < data.Length; i++)
                data[i] = infos[i].Default;
            // Clone gives each instance its own arrays, so the setters' Array.Copy into them never
            // alters the shared DefaultIP in the static table.
            _IpAddress = (byte[])FieldInfoOf(Field.TcpIpIpAddress).DefaultIP.Clone();
            _SubnetMask = (byte[])FieldInfoOf(Field.TcpIpSubnetMask).DefaultIP.Clone();
            _Gateway = (byte[])FieldInfoOf(Field.TcpIpGateway).DefaultIP.Clone();
        }

        protected override void GetCommandAdditional(List<byte> lst)
        {
            // Appends two zero bytes to the list the base class builds for the get request.
            var mem=new byte[2];
            lst.AddRange(mem);
        }

        protected override bool ConvertFromCommandFormat(byte[] data,int start)
        {
            // A reply needs 128 bytes from start: 2 reserved, 2 for the count, 56 two-byte values,
            // then 12 address bytes.
            if (data.Length - start < FtuFieldSettingCommunication.LENGTH) return false;
            try
            {
                // Data read from the device names no changed field.
                Index = INVALID_INDEX;
                start += 2;//Reserve

                int max = WorkFunctions.ToIntLE(data, start);
                start += 2;
                // If the device reports fewer values, only those are filled and the rest keep
                // their values. The address bytes are then read right after the last value.
                max = Math.Min(max, this.data.Length);
                for (int i = 0; i < max; i++)
                {
                    this.data[i] = WorkFunctions.ToIntLE(data, start);
                    start += 2;
                }

                //IP, Subnet, Gateway
                Array.Copy(data, start, _IpAddress, 0, 4);
                start += 4;
                Array.Copy(data, start, _SubnetMask, 0, 4);
                start+=4;
                Array.Copy(data, start, _Gateway, 0, 4);
                start += 4;
                // Clamps every non-IP value to its range and step, so out-of-range values from the
                // device are stored corrected.
                Validation(INVALID_INDEX);
            }
            catch
            {
                // Any exception, such as a buffer too short for the addresses, returns false.
                // Values copied before it stay changed and the pending flag is left as it was.
                return false;
            }
            // A successful read replaces local edits, so nothing is pending.
            needWriteToDevice = false;
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // Values are clamped before they are sent.
            Validation(INVALID_INDEX);
            var mem=new byte[2];
            // The first word names the changed field, or 255 when several fields may have changed.
            WorkFunctions.ToArrayLE(CanChangeMultiParameter ? SET_ALL_INDEX : Index, mem, 0);
            lst.AddRange(mem);
            // Then comes the count, 56 here, with every value written in two bytes.
            WorkFunctions.ToArrayLE((ushort)data.Length, mem, 0);
            lst.AddRange(mem);
            for (int i = 0; i < data.Length; i++)
            {
                WorkFunctions.ToArrayLE(data[i], mem, 0);
                lst.AddRange(mem);
            }
            // The 12 address bytes close the block, giving the same 128-byte layout the reader
            // expects.
            lst.AddRange(_IpAddress);
            lst.AddRange(_SubnetMask);
            lst.AddRange(_Gateway);
        }

        protected override void WriteToDeviceSuccessful()
        {
            // Clears the pending flag, so the next single change is allowed.
            needWriteToDevice = false;
        }

        /// <summary>
        /// Khi thay đổi giá trị phải viết vào thiết bị
        /// </summary>
        public bool NeedWriteToDevice
        { 
            get 
            {
                return needWriteToDevice;
            } 
        }

        /// <summary>
        /// Every setter calls this before it stores anything, so when it throws the stored value
        /// stays as it was.
        /// </summary>
        private void UpdateIndex(ushort index)
        {
            if (needWriteToDevice && (!CanChangeMultiParameter)) throw new Exception("Write to device before change parameter (See CanChangeMultiParameter)");
            Index = index;
            needWriteToDevice=true;
        }

        /// <param name="inx">Nếu=INVALID_INDEX=> Validation All</param>
        private void Validation(ushort inx)
        {
            if (inx != INVALID_INDEX)
            {
                data[inx] = infos[inx].IsValid(data[inx]);
            }
            else
            {
                foreach (Field field in EnumInfoBase<Field>.GetFields())
                {
                    var info=infos[(ushort)field];
                    if(!info.IsIP)
                    {
                        data[(ushort)field] = info.IsValid(data[(ushort)field]);
                    }
                }
            }
        }

        public bool CanChangeMultiParameter { get; set; }
        public ushort Index { get; set; }
        public ushort this[Field fld]
        {
            get
            {
                var info = FieldInfoOf(fld);
                // IP fields have no slot in data. Their values go through IpAddress, SubnetMask
                // and Gateway.
                if (info.IsIP) throw new Exception("Use property");
                return data[(ushort)fld];
            }
            set
            {
                var info = FieldInfoOf(fld); 
                if(info.IsIP) throw new Exception("Use property");
               
                // The pending check runs before the store, and then only this value is clamped.
                // Setting Dnp3ParametersDlTimeout (0..100) to 150 stores 100.
                UpdateIndex((ushort)fld);
                data[(ushort)fld] = value;
                Validation((ushort)fld);
            }
        }
        public byte[] IpAddress
        {
            get
            {
                // Returns the stored array itself, so edits made through it change the bytes
                // without marking a pending write.
                return _IpAddress;
            }
            set
            {
                // The change is marked before the length check, so a null or non-4-byte value
                // still sets Index and the pending flag and keeps the old bytes.
                UpdateIndex((ushort)Field.TcpIpIpAddress);
                if (value != null && value.Length == 4)
                    Array.Copy(value, _IpAddress, 4);
            }
        }
        public byte[] SubnetMask
        {
            get
            {
                return _SubnetMask;
            }
            set
            {
                // Like IpAddress, the change is marked before the value is checked.
                UpdateIndex((ushort)Field.TcpIpSubnetMask);
                if (value != null && value.Length == 4)
                    Array.Copy(value, _SubnetMask, 4);
            }
        }
        public byte[] Gateway
        {
            get
            {
                return _Gateway;
            }
            set
            {
                // Like IpAddress, the change is marked before the value is checked.
                UpdateIndex((ushort)Field.TcpIpGateway);
                if (value!=null && value.Length==4)
                    Array.Copy(value, _Gateway, 4);
            }
        }

        public void CopyFrom(FtuFieldSettingCommunication src)
        {
            // Copies the values, the addresses and the pending state, so afterwards this object
            // has the same change pending as src.
            Array.Copy(src.data, data, data.Length);
            Array.Copy(src._IpAddress, this._IpAddress, 4);
            Array.Copy(src._SubnetMask, this._SubnetMask, 4);
            Array.Copy(src._Gateway, this._Gateway, 4);
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            this.needWriteToDevice = src.needWriteToDevice;
            this.Index = src.Index;
        }

        public void CopyFrom(FtuFieldSettingCommunicationExtend src)
        {
            //Chỉ lưu lại trường khi nó có trên thiết bị
            foreach (Field fld in EnumInfoBase<Field>.GetFields())
            {
                // The cast keeps the numeric value, so each Field is paired with the Extend member
                // that has the same number.
                var extendField = (FtuFieldSettingCommunicationExtend.Field)fld;
                if (!FieldInfoOf(fld).IsIP &&
                    (!FtuFieldSettingCommunicationExtend.FieldInfoOf(extendField).IsIP))
                {
                    // Only values that are non-IP on both sides are copied here. The addresses
                    // come through the properties below.
                    data[(int)fld] = src[extendField];
                }
            }
            
            // These setters mark a pending write, and throw on a second one while the flag is off,
            // so the flag is on while they run. The state copied just after this replaces that.
            this.CanChangeMultiParameter = true;
            IpAddress = src.IpAddress;
            SubnetMask = src.SubnetMask;
            this.Gateway = src.Gateway;
            this.CanChangeMultiParameter = src.CanChangeMultiParameter;
            this.needWriteToDevice = src.NeedWriteToDevice;
            this.Index = src.Index;
        }
    }
}
