using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using SMAH1.Attributes;

namespace NORRENO.Base
{
    /// <summary>
    /// Thiết lập tham số hệ thống
    /// </summary>
    public class FtuFieldSettingSystem : FtuFieldBase
    {
        #region Members
        /// <summary>
        /// Sentinel index meaning all fields. The four fields stay well below 100.
        /// </summary>
        private const ushort INVALID_INDEX = 100;
        /// <summary>
        /// Minimum reply size, counted from start, accepted by ConvertFromCommandFormat.
        /// </summary>
        private const ushort LENGTH = 28;
        private const ushort SET_ALL_INDEX = 255;

        /// <summary>
        /// One 16-bit value per Field, indexed by enum ordinal.
        /// </summary>
        private ushort[] data;
        private bool needWriteToDevice;

        private static object lockObject = new object();
        private static FieldInfo[] infos = null;
        #endregion

        #region Methods
        /// <summary>
        /// Thông tin mô tả của một trường
        /// </summary>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            return infos[(int)fld];
        }

        /// <summary>
        /// Same lazy build as the analog-output settings. Enum values must be contiguous from 0.
        /// </summary>
        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    int count = SMAH1.EnumInfoBase<Field>.GetFields().Count;
                    infos = new FieldInfo[count];
                    for (int i = 0; i < count; i++)
                    {
                        FieldInfo info = new FieldInfo((Field)i);
                        infos[i] = info;
                    }
                }
            }
        }

        public FtuFieldSettingSystem()
            : base(Commands.GetSettingSystem,
            Commands.SetSettingSystem,
            LENGTH)
        {
            Index = INVALID_INDEX;
            CanChangeMultiParameter = false;
            needWriteToDevice = false;
            CreateFieldInfo();
            data = new ushort[infos.Length];
            for (int i = 0; i < data.Length; i++)
                data[i] = infos[i].Default;
        }

        /// <summary>
        /// Read request payload: only two zero index bytes. This record has no group.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {
            byte[] index = new byte[2];
            lst.AddRange(index);
        }

        /// <summary>
        /// Reply layout after start: 2 index bytes (skipped), a 2-byte little-endian count, then
        /// count 2-byte values. Unlike the analog-output record, the count here takes two bytes.
        /// </summary>
        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            if (data.Length - start < LENGTH)
                return false;
            try
            {
                Index = INVALID_INDEX;
                start += 2;
                int count = WorkFunctions.ToIntLE(data, start);
                start += 2;
                // Extra values are ignored. Missing values leave those fields unchanged.
                count = Math.Min(count, this.data.Length);
                for (int i = 0; i < count; i++)
                {
                    this.data[i] = WorkFunctions.ToIntLE(data, start);
                    start += 2;
                }
                Validation(INVALID_INDEX);
            }
            catch
            {
                return false;
            }
            needWriteToDevice = false;
            return true;
        }

        /// <summary>
        /// Write payload: 2-byte index (255 for several fields), 2-byte count, then every field as
        /// a little-endian 2-byte value.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            byte[] buffer = new byte[2];
            Validation(INVALID_INDEX);
            WorkFunctions.ToArrayLE(CanChangeMultiParameter ? SET_ALL_INDEX : Index, buffer, 0);
            lst.AddRange(buffer);
            WorkFunctions.ToArrayLE((ushort)data.Length, buffer, 0);
            lst.AddRange(buffer);
            for (int i = 0; i < data.Length; i++)
            {
                WorkFunctions.ToArrayLE(data[i], buffer, 0);
                lst.AddRange(buffer);
            }
        }

        protected override void WriteToDeviceSuccessful()
        {
            needWriteToDevice = false;
        }

        /// <summary>
        /// Same rule as the analog-output record: only one unsent single-field change at a time
        /// unless CanChangeMultiParameter is set.
        /// </summary>
        private void UpdateIndex(ushort index)
        {
            if (needWriteToDevice && !CanChangeMultiParameter)
                throw new Exception("Write to device before change parameter (See CanChangeMultiParameter)");
            Index = index;
            needWriteToDevice = true;
        }

        private void Validation(ushort inx)
        {
            if (inx != INVALID_INDEX)
            {
                data[inx] = infos[inx].IsValid(data[inx]);
                return;
            }
            foreach (Field fld in SMAH1.EnumInfoBase<Field>.GetFields())
            {
                FieldInfo info = infos[(int)fld];
                data[(int)fld] = info.IsValid(data[(int)fld]);
            }
        }

        /// <summary>
        /// Sao chép dữ liệu từ một đối tượng khác
        /// </summary>
        public void CopyFrom(FtuFieldSettingSystem src)
        {
            // Sizes match because both instances take their length from the shared infos table.
            Array.Copy(src.data, data, data.Length);
            CanChangeMultiParameter = src.CanChangeMultiParameter;
            needWriteToDevice = src.needWriteToDevice;
            Index = src.Index;
        }
        #endregion

        #region Properties
        public bool CanChangeMultiParameter { get; set; }

        public ushort Index { get; set; }

        /// <summary>
        /// The change is marked pending, then the value is stored and clamped to its range and
        /// step, so a refused change leaves the stored value as it was.
        /// </summary>
        public ushort this[Field fld]
        {
            get { return data[(int)fld]; }
            set
            {
                UpdateIndex((ushort)fld);
                data[(int)fld] = value;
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
            /// Attribute parts: 0 is the title, with no group; 1 is "min max step default
            /// decimals"; 2 is the unit; 3 is comma-separated choices.
            /// </summary>
            [DescriptionsAttribute
                ("Password",
                "0 9999 1 0 0",
                "", 
                "")]
            Password,
            [DescriptionsAttribute
                ("Default Group",
                "0 3 1 0 0", 
                "", 
                "Group 1, Group 2, Group 3, Group 4")]
            DefaultGroup,
            [DescriptionsAttribute
                ("ADGS",
                "0 1 1 0 0", 
                "", 
                "Off, On")]
            ADGS,
            [DescriptionsAttribute
                ("Reverse Group",
                "0 3 1 1 0", 
                "", 
                "Group 1, Group 2, Group 3, Group 4")]
            ReverseGroup,
        }

        /// <summary>
        /// Thông tin mô tả một trường
        /// </summary>
        public class FieldInfo
        {
            /// <summary>
            /// Tạo một trường
            /// </summary>
            /// <param name="fld">Loại trường</param>
            public FieldInfo(Field fld) {
                Field = fld;
                Dim = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 2);
                string[] limits = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 1).Split(' ');
                Min = ushort.Parse(limits[0]);
                Max = ushort.Parse(limits[1]);
                Step = ushort.Parse(limits[2]);
                Default = ushort.Parse(limits[3]);
                DecimalPlace = byte.Parse(limits[4]);
                string[] items = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 3).Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                Items = Enumerable.Select(items, s => s.Trim()).ToList().AsReadOnly();

                // This record has no group part and no HasDisable flag, so 0 is always clamped up
                // to Min.
                Title = SMAH1.EnumInfoBase<Field>.GetFieldDescription(fld, 0);
            }

            /// <summary>
            /// Loại trường
            /// </summary>
            public Field Field { get; protected set; }
            /// <summary>
            /// Tên trường
            /// </summary>
            public string Title { get; protected set; }
            /// <summary>
            /// Giá trị nhỏ nhất
            /// </summary>
            public ushort Min { get; protected set; }
            /// <summary>
            /// Giá trị lớn nhất
            /// </summary>
            public ushort Max { get; protected set; }
            /// <summary>
            /// Giá trị bước nhảy
            /// </summary>
            public ushort Step { get; protected set; }
            /// <summary>
            /// Giá trị mặc định
            /// </summary>
            public ushort Default { get; protected set; }
            /// <summary>
            /// Số chữ số ở phần thập phân
            /// </summary>
            public byte DecimalPlace { get; protected set; }
            /// <summary>
            /// Danh sách các lựa chọn
            /// </summary>
            public ReadOnlyCollection<string> Items { get; protected set; }
            /// <summary>
            /// Đơn vị
            /// </summary>
            public string Dim { get; protected set; }

            /// <summary>
            /// Kiểm tra một giá trị, nếu không hợp lệ sẽ thay đổi thành hợp lệ để trả về.
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public ushort IsValid(ushort value)
            {
                // Rounds down to Step, then clamps to Min..Max. Step 0 would throw on the modulo.
                if (value % Step != 0)
                    value -= (ushort)(value % Step);
                if (value < Min) value = Min;
                if (value > Max) value = Max;
                return value;
            }
        }
        #endregion
    }
}
