/*
 * Builds and parses the framed byte messages exchanged with a device over a DeviceConnection, with
 * one class per kind of request, setting or reply. Each frame is 0x55, a command byte, a
 * little-endian 16-bit length counting the payload plus the trailing checksum byte, the payload,
 * and a checksum byte set to the two's-complement negation of CalcluteCrcSum over the preceding
 * bytes; a received frame is accepted only when CalcluteCrcSum over all its bytes is 0.
 * FtuFieldBase owns the framing and the send/receive flow, while subclasses supply command codes,
 * the reply payload size and payload conversion through ConvertToCommandFormat,
 * ConvertFromCommandFormat and GetCommandAdditional. Each reply is matched in turn against the
 * error, no-operation and ok reply classes, so a device-side error or no-operation becomes a
 * Result value. MdpFieldInfo and DigitalOutputFieldInfo cache enum descriptions in static arrays
 * built on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SMAH1;

namespace NORRENO.Base
{
    /// <summary>
    /// Reads or writes one part of the IEC map: a part holds up to MAX_COUNT 12-byte cells of one
    /// CellType, and PartIndex selects which part is transferred.
    /// </summary>
    public class FtuIecMap : FtuFieldBase
    {
        /// <summary>
        /// Максимальное количество записей
        /// </summary>
        public const int MAX_COUNT = 35;

        /// <summary>
        /// Fixed reply payload size: 8 header bytes plus MAX_COUNT cells of 12 bytes, 8 + 35 × 12 =
        /// 428; the base adds 5 framing bytes, so a full reply frame is 433 bytes.
        /// </summary>
        protected const int LENGTH_ANSWER = 428;

        public FtuIecMap()
            : base(Commands.GetIecMap, Commands.SetIecMap, LENGTH_ANSWER)
        {
            // Assigned through the Data property, so the field starts as an empty array rather
            // than null.
            Data = new Fields.IecMap.Cell[0];
            Type = Fields.IecMap.CellType.MSP;
            PartIndex = 0;
            CountOfAll = 0;
        }

        /// <summary>
        /// A read request carries only Type and PartIndex so the device knows which part to return;
        /// with framing the request is 7 bytes, 55 cmd 03 00 type part checksum, with length field
        /// 3.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {
            lst.Add((byte)Type);
            lst.Add(PartIndex);
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // The check is against the fixed 428 bytes, not against len × 12, so a short buffer is
            // rejected before any property is changed.
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                Type = (Fields.IecMap.CellType)data[start];
                start++;
                PartIndex = data[start];
                start++;
                // Number of valid cells in this part; only that many 12-byte slots are parsed and
                // the rest of the payload is ignored.
                byte len = data[start];
                start++;
                start++;// reservation
                // Total cell count across all parts, read as a little-endian 16-bit value at
                // payload offset 4.
                CountOfAll = WorkFunctions.ToIntLE(data, start);
                start += 2;
                start += 2;// reservation

                // Replaces the previous cell array; cells start at payload offset 8 and each
                // Cell.Load consumes 12 bytes, so cell i begins at offset 8 + 12·i.
                _data = new Fields.IecMap.Cell[len];
                for (int i = 0; i < len; i++)
                {
                    _data[i] = new Fields.IecMap.Cell();
                    _data[i].Load(data, start);
                    start += 12;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The write payload mirrors the read layout: Type, PartIndex, cell count, a zero byte,
        /// CountOfAll little-endian, two zero bytes, then each cell's Save output. It is not padded
        /// to 35 cells, so the frame length follows Data.Length.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            lst.Add((byte)Type);
            lst.Add(PartIndex);
            // Data.Length fits in a byte: the setter caps it at MAX_COUNT and parsing creates at
            // most 255 cells.
            lst.Add((byte)Data.Length);
            lst.Add(0);
            byte[] data = new byte[2];
            WorkFunctions.ToArrayLE(CountOfAll, data, 0);
            lst.AddRange(data);
            lst.Add(0);// reservation
            lst.Add(0);// reservation
            for (int i = 0; i < Data.Length; i++)
                Data[i].Save(lst);
        }

        /// <summary>
        /// Если тип части карты
        /// </summary>
        public Fields.IecMap.CellType Type { get; set; }

        /// <summary>
        /// Номер принятой части
        /// </summary>
        public byte PartIndex { get; set; }

        public UInt16 CountOfAll { get; set; }

        /// <summary>
        /// Массив данных
        /// </summary>
        public Fields.IecMap.Cell[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                // A null assignment becomes an empty array so ConvertToCommandFormat can always
                // read Data.Length.
                if (value == null)
                {
                    _data = new Fields.IecMap.Cell[0];
                    return;
                }
                // 36 or more cells would exceed the 428-byte layout (8 + 36 × 12 = 440), so the
                // setter throws; an accepted array is stored by reference, not copied.
                if (value.Length > MAX_COUNT)
                    throw new Exception("Max count of array is " + MAX_COUNT.ToString() + ".");
                _data = value;
            }
        }
        private Fields.IecMap.Cell[] _data;
    }

    /// <summary>
    /// A read with the ReadyIecMap code and an empty payload; the expected reply is a 5-byte frame
    /// with command byte 0 and length field 1.
    /// </summary>
    public class FtuIecMapReady : FtuFieldBase
    {
        public FtuIecMapReady()
            : base(Commands.ReadyIecMap, Commands.Ok, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// WriteToDevice sends a 5-byte frame with the SetIecMapFinish code and an empty payload;
    /// success means the device answered with the Ok frame.
    /// </summary>
    public class FtuIecMapSetFinish : FtuFieldBase
    {
        public FtuIecMapSetFinish()
            : base(Commands.Ok, Commands.SetIecMapFinish, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// WriteToDevice sends a 5-byte frame with the SetIecMapStart code and an empty payload;
    /// success means the device answered with the Ok frame.
    /// </summary>
    public class FtuIecMapSetStart : FtuFieldBase
    {
        public FtuIecMapSetStart()
            : base(Commands.Ok, Commands.SetIecMapStart, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// Pairs an MdpField value with its title from description index 0 of the enum; Of returns one
    /// shared instance per value from a static table built on first use.
    /// </summary>
    public class MdpFieldInfo
    {
        /// <summary>
        /// Indexed by the numeric enum value; null until CreateFieldInfo first runs.
        /// </summary>
        private static MdpFieldInfo[] infos = null;
        private static object lockObject = new object();

        public MdpFieldInfo(MdpField fld)
        {
            Field = fld;
            Title = EnumInfoBase<MdpField>.GetFieldDescription(fld, 0);
        }

        public MdpField Field
        {
            get;
            protected set;
        }

        public string Title
        {
            get;
            protected set;
        }

        /// <summary>
        /// Получить экземпляр класса информации из перечисления
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public static MdpFieldInfo Of(MdpField fld)
        {
            CreateFieldInfo();
            // The (byte) cast is the table index, so this relies on MdpField values running
            // 0..count-1; a value at or beyond the field count throws IndexOutOfRangeException.
            return infos[(byte)fld];
        }

        private static void CreateFieldInfo()
        {
            // Every call takes the lock, and the null check inside it makes the table be built
            // once even when several threads call Of at the same time.
            lock (lockObject)
            {
                if (infos == null)
                {
                    int cnt = EnumInfoBase<MdpField>.GetFields().Count;
                    infos = new MdpFieldInfo[cnt];
                    for (int i = 0; i < cnt; i++)
                    {
                        // Entry i is built from the enum value i, which is what lets Of index the
                        // table by the value itself.
                        MdpFieldInfo info = new MdpFieldInfo((MdpField)i);
                        infos[i] = info;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Класс данных о описании поля, для каждого поля создается экземпляр,
    /// содержащий информацию о нем
    /// </summary>
    public class DigitalOutputFieldInfo
    {
        /// <summary>
        /// Cache of one instance per DigitalOutputField, built once under lockObject and indexed by
        /// the enum value cast to byte, the same scheme as MdpFieldInfo.
        /// </summary>
        private static DigitalOutputFieldInfo[] infos = null;
        private static object lockObject = new object();

        public DigitalOutputFieldInfo(DigitalOutputField fld)
        {
            Field = fld;
            Title = EnumInfoBase<DigitalOutputField>.GetFieldDescription(fld, 0);
            // Description index 1 must be text that bool.Parse accepts, such as True or False;
            // anything else throws FormatException out of this constructor and out of the Of call
            // that triggered the build.
            IsBothInCloseTrip = bool.Parse(EnumInfoBase<DigitalOutputField>.GetFieldDescription(fld, 1));
        }

        /// <summary>
        /// Получить значение поля перечисления
        /// </summary>
        public DigitalOutputField Field { get; protected set; }

        /// <summary>
        /// Получить значение заголовка
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Получить значение поля описывающего то, что является составным битом для отключения и включения на дискретном выходе
        /// </summary>
        public bool IsBothInCloseTrip { get; protected set; }

        /// <summary>
        /// Получить экземпляр класса информации из перечисления
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public static DigitalOutputFieldInfo Of(DigitalOutputField fld)
        {
            CreateFieldInfo();
            return infos[(byte)fld];
        }

        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    // The table size is the number of declared enum fields, and entry i is built
                    // from (DigitalOutputField)i, so values are expected to run 0..cnt-1.
                    int cnt = EnumInfoBase<DigitalOutputField>.GetFields().Count;
                    infos = new DigitalOutputFieldInfo[cnt];
                    for (int i = 0; i < cnt; i++)
                    {
                        DigitalOutputFieldInfo info = new DigitalOutputFieldInfo((DigitalOutputField)i);
                        infos[i] = info;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A read with the ReadyDnpMap code and an empty payload; the expected reply is a 5-byte frame
    /// with command byte 0.
    /// </summary>
    public class FtuDnpMapReady : FtuFieldBase
    {
        public FtuDnpMapReady()
            : base(Commands.ReadyDnpMap, Commands.Ok, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// WriteToDevice sends the SetDnpMapFinish code with an empty payload and succeeds on the Ok
    /// reply.
    /// </summary>
    public class FtuDnpMapSetFinish : FtuFieldBase
    {
        public FtuDnpMapSetFinish()
            : base(Commands.Ok, Commands.SetDnpMapFinish, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// WriteToDevice sends the SetDnpMapStart code with an empty payload and succeeds on the Ok
    /// reply.
    /// </summary>
    public class FtuDnpMapSetStart : FtuFieldBase
    {
        public FtuDnpMapSetStart()
            : base(Commands.Ok, Commands.SetDnpMapStart, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        { }
    }

    /// <summary>
    /// Same part-wise transfer as FtuIecMap, applied to the DNP map with 16-byte cells instead of
    /// 12-byte ones.
    /// </summary>
    public class FtuDnpMap : FtuFieldBase
    {
        /// <summary>
        /// Максимальное количество записей
        /// </summary>
        public const int MAX_COUNT = 35;

        /// <summary>
        /// 8 header bytes plus 35 cells of 16 bytes: 8 + 35 × 16 = 568, so a full reply frame is
        /// 573 bytes.
        /// </summary>
        protected const int LENGTH_ANSWER = 568;

        public FtuDnpMap()
            : base(Commands.GetDnpMap, Commands.SetDnpMap, LENGTH_ANSWER)
        {
            Data = new Fields.DnpMap.Cell[0];
            Type = Fields.DnpMap.CellType.DigitalInput;
            PartIndex = 0;
            CountOfAll = 0;
        }

        /// <summary>
        /// The read request selects the part by Type and PartIndex.
        /// </summary>
        protected override void GetCommandAdditional(List<byte> lst)
        {
            lst.Add((byte)Type);
            lst.Add(PartIndex);
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // Rejects a buffer shorter than the fixed 568-byte payload before any property
            // changes.
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                Type = (Fields.DnpMap.CellType)data[start];
                start++;
                PartIndex = data[start];
                start++;
                // Number of valid cells; the remaining slots of the fixed payload are skipped.
                byte len = data[start];
                start++;
                start++;// reservation
                CountOfAll = WorkFunctions.ToIntLE(data, start);
                start += 2;
                start += 2;// reservation

                // Cell i starts at payload offset 8 + 16·i.
                _data = new Fields.DnpMap.Cell[len];
                for (int i = 0; i < len; i++)
                {
                    _data[i] = new Fields.DnpMap.Cell();
                    _data[i].Load(data, start);
                    start += 16;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same header layout as the IEC map write, followed by Data.Length cells of 16 bytes, with
        /// no padding to 35.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            lst.Add((byte)Type);
            lst.Add(PartIndex);
            lst.Add((byte)Data.Length);
            lst.Add(0);
            byte[] data = new byte[2];
            WorkFunctions.ToArrayLE(CountOfAll, data, 0);
            lst.AddRange(data);
            lst.Add(0);// reservation
            lst.Add(0);// reservation
            for (int i = 0; i < Data.Length; i++)
                Data[i].Save(lst);
        }

        /// <summary>
        /// Если тип части карты
        /// </summary>
        public Fields.DnpMap.CellType Type { get; set; }

        /// <summary>
        /// Номер принятой части
        /// </summary>
        public byte PartIndex { get; set; }

        public UInt16 CountOfAll { get; set; }

        /// <summary>
        /// Массив данных
        /// </summary>
        public Fields.DnpMap.Cell[] Data
        {
            get
            {
                return _data;
            }
            set
            {
                // Null becomes an empty array so serialization can always read Data.Length.
                if (value == null)
                {
                    _data = new Fields.DnpMap.Cell[0];
                    return;
                }
                // More than 35 cells would exceed the 568-byte layout, so the setter throws; the
                // array is kept by reference.
                if (value.Length > MAX_COUNT)
                    throw new Exception("Max count of array is " + MAX_COUNT.ToString() + ".");
                _data = value;
            }
        }
        private Fields.DnpMap.Cell[] _data;
    }

    /// <summary>
    /// Recognizes the device's error reply, whose payload is a 2-byte error code, so AnswerLength
    /// is 2 + 5 = 7; a 5-byte error frame without a code is also accepted.
    /// </summary>
    public class FtuFieldAnswerError : FtuFieldBase
    {
        public FtuFieldAnswerError()
            : base(Commands.Error, Commands.Error, 2)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // Starting at payload offset 4, a 7-byte frame leaves 3 bytes (code plus checksum) and
            // yields the little-endian code, while a 5-byte frame leaves only the checksum byte
            // and yields 65535.
            if (data.Length - start >= 3)
                ErrorCode = WorkFunctions.ToIntLE(data, start);
            else if (data.Length - start >= 1)
                ErrorCode = 65535;
            else
                return false;
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // A zero error code keeps the written payload at the same two bytes as the reply
            // layout.
            lst.Add(0);
            lst.Add(0);
        }

        protected override bool FillByAnswer(byte[] data)
        {
            if (data == null)
                return false;
            // Accepts 7 or 5 bytes, and the length field must be 3 or 1, unlike the base, which
            // allows exactly one length.
            if (data.Length == AnswerLength || data.Length == AnswerLength - 2)
            {
                // Little-endian length: low byte at index 2, high byte at index 3.
                int dataLength = data[3] * 256 + data[2];
                if (data[0] != 0x55)
                    return false;
                // The command byte must be the Error code, where the base FillByAnswer requires 0.
                if (data[1] != (byte)Commands.Error)
                    return false;
                if (dataLength != AnswerLength - 4 && dataLength != (AnswerLength - 6))
                    return false;
                // Sums exactly the dataLength + 4 bytes the length field describes, so the same
                // check works for both frame sizes.
                if (WorkFunctions.CalcluteCrcSum(data, 0, dataLength + 4) != 0)
                    return false;
                return ConvertFromCommandFormat(data, 4);
            }
            return false;
        }

        /// <summary>
        /// Получить код ошибки
        /// </summary>
        public ushort ErrorCode { get; private set; }
    }

    /// <summary>
    /// Recognizes a 5-byte reply whose command byte is the NoOperation code and whose payload is
    /// empty.
    /// </summary>
    public class FtuFieldAnswerNoOperation : FtuFieldBase
    {
        public FtuFieldAnswerNoOperation()
            : base(Commands.NoOperation, Commands.NoOperation, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }

        /// <summary>
        /// The same checks as the base FillByAnswer, except that the command byte must be
        /// NoOperation instead of 0.
        /// </summary>
        protected override bool FillByAnswer(byte[] data)
        {
            if (data == null)
                return false;
            if (data.Length == AnswerLength)
            {
                int dataLength = data[3] * 256 + data[2];
                if (data[0] != 0x55)
                    return false;
                if (data[1] != (byte)Commands.NoOperation)
                    return false;
                if (dataLength != AnswerLength - 4)
                    return false;
                if (WorkFunctions.CalcluteCrcSum(data, 0, AnswerLength) != 0)
                    return false;
                return ConvertFromCommandFormat(data, 4);
            }
            return false;
        }
    }

    /// <summary>
    /// With an empty payload and the base FillByAnswer, this matches a 5-byte frame with command
    /// byte 0, length field 1 and a valid checksum.
    /// </summary>
    public class FtuFieldAnswerOk : FtuFieldBase
    {
        public FtuFieldAnswerOk()
            : base(Commands.Ok, Commands.Ok, 0)
        { }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }
    }

    /// <summary>
    /// Базовый класс обработки данных одного поля в командах.
    /// </summary>
    public abstract class FtuFieldBase
    {
        /// <summary>
        /// recieveDataSize is the reply payload length; 5 is added for the start byte, command
        /// byte, two length bytes and checksum, so a 7-byte payload gives a 12-byte answer frame.
        /// </summary>
        public FtuFieldBase(Commands get, Commands set, int recieveDataSize)
        {
            cmdSignatureGet = get;
            cmdSignatureSet = set;
            answerLength = recieveDataSize + 5;
        }
        /// <summary>
        /// Длина ответа
        /// </summary>
        protected int AnswerLength
        {
            get { return answerLength; }
        }

        /// <summary>
        /// Наибольшее время ожидания ответа, по умолчанию 3000 мс
        /// </summary>
        protected virtual int WaitForAnswerTimeout
        {
            get { return WAIT_FOR_ANSWER; }
        }

        const int WAIT_FOR_ANSWER = 3000;
        /// <summary>
        /// Command codes placed in byte 1 of read and write request frames respectively.
        /// </summary>
        Commands cmdSignatureGet;
        Commands cmdSignatureSet;
        /// <summary>
        /// Expected full reply frame length in bytes, payload plus 5.
        /// </summary>
        int answerLength;
        /// <summary>
        /// Загрузить из полученной последовательности байт значения полей
        /// </summary>
        protected abstract bool ConvertFromCommandFormat(byte[] data, int start);
        /// <summary>
        /// Преобразовать значения полей в команду преобразователю
        /// </summary>
        protected abstract void ConvertToCommandFormat(List<byte> lst);

        /// <summary>
        /// Заполнить значения полей данными из ответа
        /// </summary>
        /// <param name="data">Ответ на команду</param>
        protected virtual bool FillByAnswer(byte[] data)
        {
            if (data == null)
                return false;
            // Only a frame of exactly answerLength bytes is considered; the payload then starts at
            // index 4.
            if (data.Length == answerLength)
            {
                int dataLength = data[3] * 256 + data[2];
                if (data[0] != 0x55)
                    return false;
                // Byte 1 of a data reply must be 0 here, whatever command code the request used.
                if (data[1] != 0)
                    return false;
                if (dataLength != answerLength - 4)
                    return false;
                // A valid checksum byte makes CalcluteCrcSum over the whole frame 0, matching how
                // GetCommand builds it.
                if (WorkFunctions.CalcluteCrcSum(data, 0, answerLength) != 0)
                    return false;
                return ConvertFromCommandFormat(data, 4);
            }
            return false;
        }

        /// <summary>
        /// Добавление к заголвку данные необходимые только для команды на чтение
        /// </summary>
        /// <param name="lst"></param>
        protected virtual void GetCommandAdditional(List<byte> lst)
        {
        }

        /// <summary>
        /// Hook that WriteToDevice calls only after the Ok reply has been recognized; the base does
        /// nothing.
        /// </summary>
        protected virtual void WriteToDeviceSuccessful()
        {
        }

        /// <summary>
        /// Получить команду записанную в виде набора байт на чтение
        /// </summary>
        /// <returns>Массив набора команд записанных в байтах</returns>
        internal byte[] GetCommand()
        {
            // The two zero bytes after the command code are length placeholders, filled once the
            // payload size is known.
            List<byte> lst = new List<byte>();
            lst.Add(0x55);
            lst.Add((byte)cmdSignatureGet);
            lst.Add(0);
            lst.Add(0);
            GetCommandAdditional(lst);
            // Placeholder for the checksum byte, which is counted in the length field.
            lst.Add(0);

            byte[] frame = lst.ToArray();
            byte[] len = new byte[2];
            // The length counts everything after the 4-byte header, checksum included; for an
            // empty payload it is 1.
            WorkFunctions.ToArrayLE((ushort)(frame.Length - 4), len, 0);
            frame[2] = len[0];
            frame[3] = len[1];
            // The two's-complement negation of the sum over all preceding bytes makes the
            // receiver's sum over the whole frame come out 0.
            frame[frame.Length - 1] = WorkFunctions.NegativeRepresentationTwoComplement(
                WorkFunctions.CalcluteCrcSum(frame, 0, frame.Length - 1));

            return frame;
        }

        /// <summary>
        /// Получить команду записанную в виде набора байт на установку параметра
        /// </summary>
        /// <returns>Массив набора команд записанных в байтах</returns>
        internal byte[] SetCommand()
        {
            // Same framing as GetCommand, but with the write code and the full payload from
            // ConvertToCommandFormat.
            List<byte> lst = new List<byte>();
            lst.Add(0x55);
            lst.Add((byte)cmdSignatureSet);
            lst.Add(0);
            lst.Add(0);
            ConvertToCommandFormat(lst);
            lst.Add(0);

            byte[] frame = lst.ToArray();
            byte[] len = new byte[2];
            WorkFunctions.ToArrayLE((ushort)(frame.Length - 4), len, 0);
            frame[2] = len[0];
            frame[3] = len[1];
            frame[frame.Length - 1] = WorkFunctions.NegativeRepresentationTwoComplement(
                WorkFunctions.CalcluteCrcSum(frame, 0, frame.Length - 1));

            return frame;
        }

        /// <summary>
        /// Записать значение текущих полей класса в устройство
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public Result WriteToDevice(DeviceConnection dc)
        {
            // A write is answered by an empty-payload frame, so the receive checker gets 5 instead
            // of answerLength.
            Tuple<Result, byte[]> res =
                dc.SendAndRecieve(SetCommand(), new DataReceiveChecker(5, dc.GetExtraHeader()), WaitForAnswerTimeout);
            Result answerResult = res.Item1;
            byte[] recData = res.Item2;
            // Only a transport-level Ok is parsed further; any other Result from the connection is
            // returned unchanged.
            if (answerResult.Type == ResultType.Ok)
            {
                if (!DataReceiveChecker.CheckFormat(recData, 0))
                    return new Result(ResultType.FormatError);

                // Reply classes are tried in turn: Ok first, then Error, then NoOperation; a frame
                // matching none gives UnknownError.
                FtuFieldBase answer = new FtuFieldAnswerOk();
                if (answer.FillByAnswer(recData))
                {
                    WriteToDeviceSuccessful();
                    return new Result(ResultType.Ok);
                }

                answer = new FtuFieldAnswerError();
                if (answer.FillByAnswer(recData))
                    return new Result(((FtuFieldAnswerError)answer).ErrorCode);

                answer = new FtuFieldAnswerNoOperation();
                if (answer.FillByAnswer(recData))
                    return new Result(ResultType.NoOperation);

                return new Result(ResultType.UnknownError);
            }
            else
                return answerResult;
        }

        /// <summary>
        /// Считать значение из устройства в текущий объект
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public Result ReadFromDevice(DeviceConnection dc)
        {
            // The receiver expects this field's full answerLength reply frame.
            Tuple<Result, byte[]> res = dc.SendAndRecieve(GetCommand(),
                new DataReceiveChecker(answerLength, dc.GetExtraHeader()), WaitForAnswerTimeout);
            Result answerResult = res.Item1;
            byte[] recData = res.Item2;
            if (answerResult.Type == ResultType.Ok)
            {
                if (!DataReceiveChecker.CheckFormat(recData, 0))
                    return new Result(ResultType.FormatError);

                // Error and NoOperation replies are checked before this object's own parser so a
                // device-side refusal is reported as such; each attempt uses a separate object, so
                // a failed match leaves this object's properties untouched.
                FtuFieldBase answer = new FtuFieldAnswerError();
                if (answer.FillByAnswer(recData))
                    return new Result(((FtuFieldAnswerError)answer).ErrorCode);

                answer = new FtuFieldAnswerNoOperation();
                if (answer.FillByAnswer(recData))
                    return new Result(ResultType.NoOperation);

                // On success the properties hold the device's values; a payload that fails
                // mid-parse may leave some of them already updated.
                if (FillByAnswer(recData))
                    return new Result(ResultType.Ok);

                return new Result(ResultType.UnknownError);
            }
            else
                return answerResult;
        }

        /// <summary>
        /// Runs the payload parser directly on data at start, skipping the header, length and
        /// checksum checks of FillByAnswer.
        /// </summary>
        public bool Load(byte[] data, int start)
        {
            return ConvertFromCommandFormat(data, start);
        }

        /// <summary>
        /// Appends only the write payload, without the header, length or checksum.
        /// </summary>
        public void Save(List<byte> lst)
        {
            ConvertToCommandFormat(lst);
        }
    }

    /// <summary>
    /// Sends a one-shot device command under the Command code with a 2-byte little-endian code as
    /// payload; instances come from the static properties because the constructor is protected.
    /// </summary>
    public class FtuFieldCommand : FtuFieldBase
    {
        public enum CommandType : ushort
        {
            RestoreSettingSystem = 0x0001,
            RestoreSettingFunctionIo = 0x0002,
            RestoreSettingCommunication = 0x0003,
            FiReset = 0x0004,
            BatteryTest = 0x0005,
            ClearEvent = 0x0006
        }

        protected FtuFieldCommand(CommandType type)
            : base(Commands.Ok, Commands.Command, 0)
        {
            Type = type;
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // Commands have no readable state: a read whose reply passes the frame checks throws
            // here instead of returning a Result.
            throw new Exception("Commands is not readable.");
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // For example, BatteryTest with code 0x0005 is written as bytes 05 00.
            byte[] code = new byte[2];
            WorkFunctions.ToArrayLE((ushort)Type, code, 0);
            lst.AddRange(code);
        }

        public CommandType Type { get; protected set; }

        /// <summary>
        /// Each property returns a new instance, so callers never share one.
        /// </summary>
        public static FtuFieldCommand RestoreSettingSystem
        {
            get { return new FtuFieldCommand(CommandType.RestoreSettingSystem); }
        }

        public static FtuFieldCommand RestoreSettingFunctionIo
        {
            get { return new FtuFieldCommand(CommandType.RestoreSettingFunctionIo); }
        }

        public static FtuFieldCommand RestoreSettingCommunication
        {
            get { return new FtuFieldCommand(CommandType.RestoreSettingCommunication); }
        }

        public static FtuFieldCommand FiReset
        {
            get { return new FtuFieldCommand(CommandType.FiReset); }
        }

        public static FtuFieldCommand BatteryTest
        {
            get { return new FtuFieldCommand(CommandType.BatteryTest); }
        }

        public static FtuFieldCommand ClearEvent
        {
            get { return new FtuFieldCommand(CommandType.ClearEvent); }
        }
    }

    /// <summary>
    /// Reads and sets the device clock as 7 BCD bytes: two-digit year, month, day, hour, minute,
    /// second and a 1-based day of week.
    /// </summary>
    public class FtuFieldDate : FtuFieldBase
    {
        public FtuFieldDate()
            : base(Commands.GetDate, Commands.SetDate, 7)
        {
            // Defaults to the local time, so a write without setting DateTime sends the current
            // time.
            DateTime = DateTime.Now;
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            if (data.Length - start < 7)
                return false;
            // BCD is decoded in place, so the caller's buffer is changed even when parsing later
            // fails.
            for (int i = 0; i < 7; i++)
                data[i + start] = WorkFunctions.ConvertFromBCD(data[i + start]);

            try
            {
                // Builds the text 20yy/MM/dd HH:mm:ss so the substrings below can be parsed at
                // fixed positions: year at 0 (4 digits), then month, day, hour, minute and second
                // at 5, 8, 11, 14 and 17; years are always taken as 2000 plus the two-digit value.
                StringBuilder sb = new StringBuilder();
                sb.Append("20");
                sb.Append(data[start].ToString("D2"));
                start++;
                sb.Append("/");
                sb.Append(data[start].ToString("D2"));
                start++;
                sb.Append("/");
                sb.Append(data[start].ToString("D2"));
                start++;
                sb.Append(" ");
                sb.Append(data[start].ToString("D2"));
                start++;
                sb.Append(":");
                sb.Append(data[start].ToString("D2"));
                start++;
                sb.Append(":");
                sb.Append(data[start].ToString("D2"));
                start++;
                string s = sb.ToString();

                // An impossible date or time, such as month 13, throws here and the method returns
                // false.
                DateTime = new DateTime(int.Parse(s.Substring(0, 4)), int.Parse(s.Substring(5, 2)),
                    int.Parse(s.Substring(8, 2)), int.Parse(s.Substring(11, 2)), int.Parse(s.Substring(14, 2)),
                    int.Parse(s.Substring(17, 2)));
                // Device days run 1..7 while DayOfWeek runs 0..6, so device value 1 becomes
                // Sunday.
                DayOfWeek = (DayOfWeek)(data[start] - 1);
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            // Each value passes through % 100, which changes only the year, keeping its last two
            // digits before BCD encoding.
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Year % 100)));
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Month % 100)));
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Day % 100)));
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Hour % 100)));
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Minute % 100)));
            lst.Add(WorkFunctions.ConvertToBCD((byte)(DateTime.Second % 100)));
            // The day of week comes from DateTime, not from the DayOfWeek property, and is shifted
            // to 1..7, so Sunday is sent as 1.
            lst.Add(WorkFunctions.ConvertToBCD((byte)(1 + (int)DateTime.DayOfWeek)));
        }

        public DateTime DateTime { get; set; }

        /// <summary>
        /// Set only by parsing a reply; writes ignore it.
        /// </summary>
        public DayOfWeek DayOfWeek { get; protected set; }
    }

    /// <summary>
    /// A read with the DownloadEventsFinish code and an empty payload; the expected reply is a
    /// 5-byte frame with command byte 0.
    /// </summary>
    public class FtuFieldDownloadEventsFinish : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 0;

        public FtuFieldDownloadEventsFinish()
            : base(Commands.DownloadEventsFinish, Commands.Ok, LENGTH_ANSWER)
        {
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }
    }

    /// <summary>
    /// Fetches one block of event-log data as raw bytes; 480 bytes hold 480 / 32 = 15 records of
    /// STRUCT_SIZE bytes.
    /// </summary>
    public class FtuFieldDownloadEventsRead : FtuFieldBase
    {
        protected const int LENGTH_ANSWER = 480;
        public const int STRUCT_SIZE = 32;

        public FtuFieldDownloadEventsRead()
            : base(Commands.DownloadEventsRead, Commands.Ok, LENGTH_ANSWER)
        {
            // Allocated once, and each successful parse overwrites this same array, so a reference
            // obtained earlier sees the new data.
            Data = new byte[LENGTH_ANSWER];
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                // Copies exactly 480 bytes without decoding them.
                Array.Copy(data, start, Data, 0, LENGTH_ANSWER);
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }

        public byte[] Data { get; protected set; }
    }

    /// <summary>
    /// класс для получения количества событий в журнале
    /// </summary>
    public class FtuFieldDownloadEventsStart : FtuFieldBase
    {
        /// <summary>
        /// The reply payload is two little-endian 16-bit values, the event count and then the page
        /// size, 2 + 2 = 4 bytes.
        /// </summary>
        protected const int LENGTH_ANSWER = 4;

        public FtuFieldDownloadEventsStart()
            : base(Commands.DownloadEventsStart, Commands.Ok, LENGTH_ANSWER)
        {
            Count = 0;
            PageSize = 0;
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                Count = WorkFunctions.ToIntLE(data, start);
                start += 2;
                PageSize = WorkFunctions.ToIntLE(data, start);
                start += 2;
            }
            catch
            {
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }

        public ushort Count { get; protected set; }

        public ushort PageSize { get; protected set; }
    }
}
