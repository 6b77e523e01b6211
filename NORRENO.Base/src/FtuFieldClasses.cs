using System;
using System.Collections.Generic;
using SMAH1;
using SMAH1.Attributes;

namespace NORRENO.Base
{
    /// <summary>
    /// Описание свойсв отдельного шкафа
    /// </summary>
    public class CdcFieldInfo
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fld">Шкаф</param>
        public CdcFieldInfo(CdcField fld)
        {
            Field = fld;
            // Index 0 of the field's descriptions is used as the title.
            Title = EnumInfoBase<CdcField>.GetFieldDescription(fld, 0);
        }

        /// <summary>
        /// Поле шкафа
        /// </summary>
        public CdcField Field { get; protected set; }

        /// <summary>
        /// Заголовок шкафа
        /// </summary>
        public string Title { get; protected set; }

        static Object lockObject = new Object();

        static CdcFieldInfo[] infos = null;

        /// <summary>
        /// Описание шкафа
        /// </summary>
        /// <param name="fld">Шкаф</param>
        /// <returns>Свойства шкафа</returns>
        public static CdcFieldInfo Of(CdcField fld)
        {
            CreateFieldInfo();
            // The enum value is used as the array index, so CdcField values must run 0, 1, 2
            // without gaps.
            return infos[(int)fld];
        }

        private static void CreateFieldInfo()
        {
            // The lock keeps two threads from building the table at the same time; once built it
            // is never rebuilt.
            lock (lockObject)
            {
                if (infos == null)
                {
                    int cnt = EnumInfoBase<CdcField>.GetFields().Count;
                    infos = new CdcFieldInfo[cnt];
                    for (int i = 0; i < cnt; i++)
                    {
                        CdcFieldInfo info = new CdcFieldInfo((CdcField)i);
                        infos[i] = info;
                    }
                }
            }
        }
    }

    //
    //Протокол записи новых архивов
    //
    /// <summary>
    /// Пакет на запрос прцесса загрузки нового файла
    /// </summary>
    public class FtuDownloadWaveformDataPedding : FtuFieldBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformDataPedding()
            : base(Commands.DownloadWaveformDataPendding, Commands.Ok, 0)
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
    /// Пакет с подтверждением готовности нового файла
    /// </summary>
    public class FtuDownloadWaveformDataReady : FtuFieldBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformDataReady()
            : base(Commands.DownloadWaveformDataReady, Commands.Ok, 0)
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
    /// Пакет на запрос начала чтения файла
    /// </summary>
    public class FtuDownloadWaveformDataRequest : FtuFieldBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="sign"></param>
        public FtuDownloadWaveformDataRequest(Byte sign)
            : base(Commands.DownloadWaveformDataRequest, Commands.Ok, 0)
        {
            // Sign must be from 1 to 200; any other value throws.
            if (sign >= 1 && sign <= 200)
            {
                Sign = sign;
            }
            else
            {
                throw new Exception("Invalid sign");
            }
        }

        /// <summary>
        /// Поле
        /// </summary>
        public Byte Sign { get; protected set; }

        protected override void GetCommandAdditional(List<byte> lst)
        {
            // The request body is 4 bytes: the sign followed by three zero bytes.
            lst.Add(Sign);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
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
    /// Пакет на вычитку порции файла
    /// </summary>
    public class FtuDownloadWaveformDataResult : FtuFieldBase
    {
        /// <summary>
        /// 520 bytes expected: 10 parts of 52 bytes each.
        /// </summary>
        protected const Int32 LENGTH_ANSWER = 10 * 52;
        /// <summary>
        /// Количество частей в которых приходит архив
        /// </summary>
        public const Int32 PART_COUNT = 10;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="part">Номер части</param>
        public FtuDownloadWaveformDataResult(Byte part)
            : base(Commands.DownloadWaveformDataResult, Commands.Ok, LENGTH_ANSWER)
        {
            Data = new int[256];
            // Part must be from 0 to 9, one of the PART_COUNT parts; any other value throws.
            if (part >= 0 && part <= 9)
            {
                Part = part;
            }
            else
            {
                throw new Exception("Invalid part");
            }
            Sign = 0;
            First = 0;
            End = 0;
        }

        /// <summary>
        /// Данные
        /// </summary>
        public Int32[] Data { get; protected set; }

        /// <summary>
        /// Номер части данных
        /// </summary>
        public Byte Part { get; protected set; }

        /// <summary>
        /// Поле
        /// </summary>
        public Byte Sign { get; protected set; }

        /// <summary>
        /// Начало участка
        /// </summary>
        public Byte First { get; protected set; }

        /// <summary>
        /// Конец участка
        /// </summary>
        public Byte End { get; protected set; }

        /// <summary>
        /// Граница срабатывания дискретного сигнала
        /// </summary>
        public Byte Border { get; protected set; }
        
        /// <summary>
        /// Частота дискретизации
        /// </summary>
        public Byte Sampling { get; protected set; }
        
        /// <summary>
        /// Частота сети
        /// </summary>
        public Byte Frequency { get; protected set; }

        protected override void GetCommandAdditional(List<byte> lst)
        {
            // The request body is 8 bytes: the part number followed by seven zero bytes.
            lst.Add(Part);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
            lst.Add(0x00);
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // A reply shorter than 520 bytes from start is rejected without changing any field.
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                Part = data[start];
                start++;
                Sign = data[start];
                start++;
                First = data[start];
                start++;
                End = data[start];
                start++;
                Border = data[start];
                start++;
                Sampling = data[start];
                start++;
                Frequency = data[start];
                start++;
                // The byte after Frequency is skipped, so the samples begin 8 bytes after start.
                start++;
                // 256 signed 16-bit little-endian samples take 512 bytes, and 8 header bytes plus
                // 512 gives 520, the full LENGTH_ANSWER.
                for (int i = 0; i < Data.Length; i++)
                {
                    Data[i] = data.ToIntLE_S(start);
                    start += 2;
                }
            }
            catch
            {
                // Any read past the end of the buffer counts as a failed parse; fields read before
                // that point keep their new values.
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }
    }

    /// <summary>
    /// Запрос состояния осмциллографа
    /// </summary>
    public class FtuDownloadWaveformSearchPedding : FtuFieldBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformSearchPedding()
            : base(Commands.DownloadWaveformSearchPendding, Commands.Ok, 0)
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
    /// Запрос количества архивных записей
    /// </summary>
    public class FtuDownloadWaveformSearchRequest : FtuFieldBase
    {

        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformSearchRequest()
            : base(Commands.DownloadWaveformSearchRequest, Commands.Ok, 0)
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
    /// Запрос состояния
    /// </summary>
    public class FtuDownloadWaveformSearchReady : FtuFieldBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformSearchReady()
            : base(Commands.DownloadWaveformSearchReady, Commands.Ok, 0)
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
    /// Результат запроса
    /// </summary>
    public class FtuDownloadWaveformSearchResult : FtuFieldBase
    {
        /// <summary>
        /// длина структуры данных сводных данных
        /// </summary>
        public const Int32 STRUCT_SIZE = 32;
        /// <summary>
        /// 15 records of 32 bytes each gives 480 bytes.
        /// </summary>
        protected const Int32 LENGTH_ANSWER = 15 * STRUCT_SIZE;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuDownloadWaveformSearchResult()
            : base(Commands.DownloadWaveformSearchResult, Commands.Ok, LENGTH_ANSWER)
        {
            Data = new byte[LENGTH_ANSWER];
        }

        /// <summary>
        /// Данные
        /// </summary>
        public Byte[] Data { get; protected set; }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // A reply shorter than 480 bytes from start is rejected and Data stays as it was.
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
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
    }

    /// <summary>
    /// Обновление ключа общения
    /// </summary>
    public class FtuFieldCommunicationUpdateKey : FtuFieldBase
    {
        private Byte[] _key = null;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FtuFieldCommunicationUpdateKey()
            : base(Commands.Ok, Commands.SetCommunicationUpdateKey, 0)
        {
            UserNumber = 0x1;
            // The key is 16 bytes; Key returns this same array, so writing into it changes what
            // gets sent.
            _key = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            return true;
        }

        /// <summary>
        /// The body is 20 bytes: the user number as 2 bytes little-endian, two zero bytes, then the
        /// 16 key bytes.
        /// </summary>
        protected override void ConvertToCommandFormat(List<byte> lst)
        {
            Byte[] buf = new byte[2];
            UserNumber.ToArrayLE(buf, 0);
            lst.AddRange(buf);
            lst.Add(0x0);
            lst.Add(0x0);
            lst.AddRange(_key);
        }

        /// <summary>
        /// номер пользователя
        /// </summary>
        public UInt16 UserNumber { get; set; }

        /// <summary>
        /// ключ общения
        /// </summary>
        public Byte[] Key { get { return _key; } }
    }

    /// <summary>
    /// Пакет со счётчиковыми значениями расширенный
    /// </summary>
    public class FtuFieldEventCounterInputExtend : FtuFieldBase
    {
        /// <summary>
        /// Информация о размещении счетчика в общей структуре рапрошенных данных
        /// </summary>
        public class FieldInfo
        {
            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="fld">Счётчик</param>
            public FieldInfo(Field fld)
            {
                Field = fld;
                // Descriptions are read by index: 0 is the group number, 1 the title, 2 the unit
                // and 3 the visibility flag. Parse throws if the group is not a number or the flag
                // is not "True" or "False".
                Group = Int32.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 0));
                Title = EnumInfoBase<Field>.GetFieldDescription(fld, 1);
                Dim = EnumInfoBase<Field>.GetFieldDescription(fld, 2);
                IsVisible = Boolean.Parse(EnumInfoBase<Field>.GetFieldDescription(fld, 3));
            }

            /// <summary>
            /// Счетчик
            /// </summary>
            public Field Field { get; protected set; }

            /// <summary>
            /// Имя счетчика
            /// </summary>
            public string Title { get; protected set; }

            /// <summary>
            /// Группа счетчика
            /// </summary>
            public Int32 Group { get; protected set; }

            /// <summary>
            /// Размерность
            /// </summary>
            public string Dim { get; protected set; }

            /// <summary>
            /// Видимость
            /// </summary>
            public Boolean IsVisible { get; protected set; }
        }

        /// <summary>
        /// Возможные счетчики
        /// </summary>
        public enum Field : int
        {
            /// <summary>
            /// Счетчик количества включения прибора
            /// 0 группа 0
            /// </summary>
            [Descriptions("0", "Restart Count", "", "True")]
            RestartCount,

            /// <summary>
            /// Счетчик количества включений реле A (счетчик количества дискретных команд включения A)
            /// 1 группа 1
            /// </summary>
            [Descriptions("1", "Switch Count Close", "", "True")]
            SwitchCountClose,

            /// <summary>
            /// Счетчик количества внутренних включений реле A
            /// 2 группа 1
            /// </summary>
            [Descriptions("1", "Switch Local Close", "", "True")]
            SwitchLocalClose,

            /// <summary>
            /// Счетчик количества внешних включений реле A
            /// 3 группа 1
            /// </summary>
            [Descriptions("1", "Switch Remote Close", "", "True")]
            SwitchRemoteClose,

            /// <summary>
            /// Счетчик количества выключений реле B (счетчик количества дискретных команд выключения B)
            /// 4 группа 2
            /// </summary>
            [Descriptions("2", "Switch Count Open", "", "True")]
            SwitchCountOpen,

            /// <summary>
            /// Счетчик количества внутренних выключений реле B
            /// 5 группа 2
            /// </summary>
            [Descriptions("2", "Switch Local Open", "", "True")]
            SwitchLocalOpen,

            /// <summary>
            /// Счетчик количества внешних выключений реле B
            /// 6 группа 2
            /// </summary>
            [Descriptions("2", "Switch Remote Open", "", "True")]
            SwitchRemoteOpen,

            /// <summary>
            /// Счетчик количества постоянных КЗ
            /// 7 группа 3
            /// </summary>
            [Descriptions("3", "Permanent F.I. Count", "", "True")]
            PermanentFICount,

            /// <summary>
            /// Счетчик количества временных КЗ
            /// 8 группа 3
            /// </summary>
            [Descriptions("3", "Temporary F.I. Count", "", "True")]
            TemporaryFICount,

            /// <summary>
            /// Активная рямая энергия фаза A
            /// 9 группа 4
            /// </summary>
            [Descriptions("4", "Forward Active (P+) Energy A", "kWh", "True")]
            ForwardActivePPlusEnergyA,

            /// <summary>
            /// Активная рямая энергия фаза B
            /// 10 группа 4
            /// </summary>
            [Descriptions("4", "Forward Active (P+) Energy B", "kWh", "True")]
            ForwardActivePPlusEnergyB,

            /// <summary>
            /// Активная рямая энергия фаза C
            /// 11 группа 4
            /// </summary>
            [Descriptions("4", "Forward Active (P+) Energy C", "kWh", "True")]
            ForwardActivePPlusEnergyC,

            /// <summary>
            /// Активная рямая энергия три фазы
            /// 12 группа 4
            /// </summary>
            [Descriptions("4", "Forward Active (P+) Energy 3 Phases", "kWh", "True")]
            ForwardActivePPlusEnergy3Phases,

            /// <summary>
            /// Активная обратная энергия фаза A
            /// 13 группа 5
            /// </summary>
            [Descriptions("5", "Forward Active (P-) Energy A", "kWh", "True")]
            ForwardActivePMinusEnergyA,

            /// <summary>
            /// Активная обратная энергия фаза B
            /// 14 группа 5
            /// </summary>
            [Descriptions("5", "Forward Active (P-) Energy B", "kWh", "True")]
            ForwardActivePMinusEnergyB,

            /// <summary>
            /// Активная обратная энергия фаза C
            /// 15 группа 5
            /// </summary>
            [Descriptions("5", "Forward Active (P-) Energy C", "kWh", "True")]
            ForwardActivePMinusEnergyC,

            /// <summary>
            /// Активная обратная энергия три фазы
            /// 16 группа 5
            /// </summary>
            [Descriptions("5", "Forward Active (P-) Energy 3 Phases", "kWh", "True")]
            ForwardActivePMinusEnergy3Phases,

            /// <summary>
            /// Индуктивная положительная энергия фаза A
            /// 17 группа 6
            /// </summary>
            [Descriptions("6", "Forward Inductive (Q1) Energy A", "kVARh", "True")]
            ForwardInductiveQ1EnergyA,

            /// <summary>
            /// Индуктивная положительная энергия фаза B
            /// 18 группа 6
            /// </summary>
            [Descriptions("6", "Forward Inductive (Q1) Energy B", "kVARh", "True")]
            ForwardInductiveQ1EnergyB,

            /// <summary>
            /// Индуктивная положительная энергия фаза C
            /// 19 группа 6
            /// </summary>
            [Descriptions("6", "Forward Inductive (Q1) Energy C", "kVARh", "True")]
            ForwardInductiveQ1EnergyC,

            /// <summary>
            /// Индуктивная положительная энергия три фазы
            /// 20 группа 6
            /// </summary>
            [Descriptions("6", "Forward Inductive (Q1) Energy 3 Phases", "kVARh", "True")]
            ForwardInductiveQ1Energy3Phases,

            /// <summary>
            /// Индуктивная обратная энергия фаза A
            /// 21 группа 7
            /// </summary>
            [Descriptions("7", "Reverse Inductive (Q3) Energy A", "kVARh", "True")]
            ReverseInductiveQ3EnergyA,

            /// <summary>
            /// Индуктивная обратная энергия фаза B
            /// 22 группа 7
            /// </summary>
            [Descriptions("7", "Reverse Inductive (Q3) Energy B", "kVARh", "True")]
            ReverseInductiveQ3EnergyB,

            /// <summary>
            /// Индуктивная обратная энергия фаза C
            /// 23 группа 7
            /// </summary>
            [Descriptions("7", "Reverse Inductive (Q3) Energy C", "kVARh", "True")]
            ReverseInductiveQ3EnergyC,

            /// <summary>
            /// Индуктивная обратная энергия три фазы
            /// 24 группа 7
            /// </summary>
            [Descriptions("7", "Reverse Inductive (Q3) Energy 3 Phases", "kVARh", "True")]
            ReverseInductiveQ3Energy3Phases,

            /// <summary>
            /// Емкостная положительная энергия фаза A
            /// 25 группа 8
            /// </summary>
            [Descriptions("8", "Forward Capacitive (Q4) Energy A", "kVARh", "True")]
            ForwardCapacitiveQ4EnergyA,

            /// <summary>
            /// Емкостная положительная энергия фаза B
            /// 26 группа 8
            /// </summary>
            [Descriptions("8", "Forward Capacitive (Q4) Energy B", "kVARh", "True")]
            ForwardCapacitiveQ4EnergyB,

            /// <summary>
            /// Емкостная положительная энергия фаза C
            /// 27 группа 8
            /// </summary>
            [Descriptions("8", "Forward Capacitive (Q4) Energy c", "kVARh", "True")]
            ForwardCapacitiveQ4Energyc,

            /// <summary>
            /// Емкостная положительная энергия три фазы
            /// 28 группа 8
            /// </summary>
            [Descriptions("8", "Forward Capacitive (Q4) Energy 3 Phases", "kVARh", "True")]
            ForwardCapacitiveQ4Energy3Phases,

            /// <summary>
            /// Емкостная обратная энергия фаза A
            /// 29 группа 9
            /// </summary>
            [Descriptions("9", "Reverse Capacitive (Q2) Energy A", "kVARh", "True")]
            ReverseCapacitiveQ2EnergyA,

            /// <summary>
            /// Емкостная обратная энергия фаза B
            /// 30 группа 9
            /// </summary>
            [Descriptions("9", "Reverse Capacitive (Q2) Energy B", "kVARh", "True")]
            ReverseCapacitiveQ2EnergyB,

            /// <summary>
            /// Емкостная обратная энергия фаза C
            /// 31 группа 9
            /// </summary>
            [Descriptions("9", "Reverse Capacitive (Q2) Energy C", "kVARh", "True")]
            ReverseCapacitiveQ2EnergyC,

            /// <summary>
            /// Емкостная обратная энергия три фазы
            /// 32 группа 9
            /// </summary>
            [Descriptions("9", "Reverse Capacitive (Q2) Energy 3 Phases", "kVARh", "True")]
            ReverseCapacitiveQ2Energy3Phases,

            /// <summary>
            /// Несимметрия по напряжению
            /// 33 группа 10
            /// </summary>
            [Descriptions("10", "Source Voltage Unbalance", "", "True")]
            SourceVoltageUnbalance,

            /// <summary>
            /// Несимметрия по току
            /// 34 группа 10
            /// </summary>
            [Descriptions("10", "Current Unbalance", "", "True")]
            CurrentUnbalance,

            /// <summary>
            /// Обнаружение провалов напряжения фаза A
            /// 35 группа 11
            /// </summary>
            [Descriptions("11", "Sag Detection A", "", "True")]
            SagDetectionA,

            /// <summary>
            /// Обнаружение провалов напряжения фаза B
            /// 36 группа 11
            /// </summary>
            [Descriptions("11", "Sag Detection B", "", "True")]
            SagDetectionB,

            /// <summary>
            /// Обнаружение провалов напряжения фаза C
            /// 37 группа 11
            /// </summary>
            [Descriptions("11", "Sag Detection C", "", "True")]
            SagDetectionC,

            /// <summary>
            /// Обнаружение перенапряжения фаза A
            /// 38 группа 12
            /// </summary>
            [Descriptions("12", "Swell Detection A", "", "True")]
            SwellDetectionA,

            /// <summary>
            /// Обнаружение перенапряжения фаза B
            /// 39 группа 12
            /// </summary>
            [Descriptions("12", "Swell Detection B", "", "True")]
            SwellDetectionB,

            /// <summary>
            /// Обнаружение перенапряжения фаза C
            /// 40 группа 12
            /// </summary>
            [Descriptions("12", "Swell Detection C", "", "True")]
            SwellDetectionC,

            /// <summary>
            /// Обнаружение исчезновения напряжения фаза A
            /// 41 группа 13
            /// </summary>
            [Descriptions("13", "Interruption Detection A", "", "True")]
            InterruptionDetectionA,

            /// <summary>
            /// Обнаружение исчезновения напряжения фаза B
            /// 42 группа 13
            /// </summary>
            [Descriptions("13", "Interruption Detection B", "", "True")]
            InterruptionDetectionB,

            /// <summary>
            /// Обнаружение исчезновения напряжения фаза C
            /// 43 группа 13
            /// </summary>
            [Descriptions("13", "Interruption Detection C", "", "True")]
            InterruptionDetectionC,

            /// <summary>
            /// THD напряжения фазы A
            /// 44 группа 14
            /// </summary>
            [Descriptions("14", "Voltage THD A", "", "True")]
            VoltageThdA,

            /// <summary>
            /// THD напряжения фазы B
            /// 45 группа 14
            /// </summary>
            [Descriptions("14", "Voltage THD B", "", "True")]
            VoltageThdB,

            /// <summary>
            /// THD напряжения фазы C
            /// 46 группа 14
            /// </summary>
            [Descriptions("14", "Voltage THD C", "", "True")]
            VoltageThdC,

            /// <summary>
            /// THD тока фазы A
            /// 47 группа 15
            /// </summary>
            [Descriptions("15", "Current THD A", "", "True")]
            CurrentThdA,

            /// <summary>
            /// THD тока фазы B
            /// 48 группа 15
            /// </summary>
            [Descriptions("15", "Current THD B", "", "True")]
            CurrentThdB,

            /// <summary>
            /// THD тока фазы C
            /// 49 группа 15
            /// </summary>
            [Descriptions("15", "Current THD C", "", "True")]
            CurrentThdC,
        }


        static Object lockObject = new Object();

        static FieldInfo[] infos = null;

        /// <summary>
        /// Описание счетчика
        /// </summary>
        /// <param name="fld">Счетчик</param>
        /// <returns>Свойства счетчика</returns>
        public static FieldInfo FieldInfoOf(Field fld)
        {
            CreateFieldInfo();
            // The enum value is used as the array index, so Field values must stay in order from 0
            // with no gaps.
            return infos[(int)fld];
        }

        /// <summary>
        /// Создать описание
        /// </summary>
        private static void CreateFieldInfo()
        {
            lock (lockObject)
            {
                if (infos == null)
                {
                    int cnt = EnumInfoBase<Field>.GetFields().Count;
                    infos = new FieldInfo[cnt];
                    for (int i = 0; i < cnt; i++)
                    {
                        FieldInfo info = new FieldInfo((Field)i);
                        infos[i] = info;
                    }
                }
            }
        }

        ushort[] data;

        /// <summary>
        /// конструктор
        /// </summary>
        public FtuFieldEventCounterInputExtend()
            : base(Commands.GetEventCounterExtend, Commands.Ok, LENGTH_ANSWER)
        {
            // This check happens outside the lock; CreateFieldInfo locks anyway and does nothing
            // if the table is already built.
            if (infos == null)
            {
                CreateFieldInfo();
            }
            // One 16-bit counter for each Field value, 50 in all.
            data = new UInt16[infos.Length];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = 0;
            }
        }

        /// <summary>
        /// длина ответа
        /// </summary>
        protected const Int32 LENGTH_ANSWER = 128;

        /// <summary>
        /// Переменные счётчиков
        /// </summary>
        /// <param name="fld"></param>
        /// <returns></returns>
        public UInt16 this[Field fld]
        {
            get { return data[(UInt16)fld]; }
        }

        protected override void GetCommandAdditional(List<byte> lst)
        {
        }

        protected override bool ConvertFromCommandFormat(byte[] data, int start)
        {
            // A reply shorter than 128 bytes from start is rejected with the counters left
            // unchanged.
            if (data.Length - start < LENGTH_ANSWER)
                return false;
            try
            {
                for (int i = 0; i < this.data.Length; i++)
                {
                    // Each counter is an unsigned 16-bit little-endian value, e.g. bytes 0x34,
                    // 0x12 give 0x1234.
                    this.data[i] = data.ToIntLE(start);
                    start += 2;
                }
            }
            catch
            {
                // Counters read before the failure keep their new values.
                return false;
            }
            return true;
        }

        protected override void ConvertToCommandFormat(List<byte> lst)
        {
        }

        /// <summary>
        /// Скопировать данные со старого счётчика
        /// </summary>
        /// <param name="src"></param>
        public void CopyFrom(FtuFieldEventCounterInputExtend src)
        {
            // Copies as many counters as the enum has, which matches the array length since both
            // come from the same enum.
            int cnt = EnumInfoBase<Field>.GetFields().Count;
            for (int i = 0; i < cnt; i++)
            {
                data[i] = src.data[i];
            }
        }

        /// <summary>
        /// Counters from the shorter counter set fill the first slots in order, and the remaining
        /// slots are set to zero. The two enums have to line up value by value for the copy to be
        /// right.
        /// </summary>
        public void CopyFrom(FtuFieldEventCounterInput src)
        {
            int cnt = EnumInfoBase<FtuFieldEventCounterInput.Field>.GetFields().Count;
            int i = 0;
            for (; i < cnt; i++)
            {
                data[i] = src[(FtuFieldEventCounterInput.Field)i];
            }
            cnt = EnumInfoBase<Field>.GetFields().Count;
            for (; i < cnt; i++)
            {
                data[i] = 0;
            }
        }
    }

}
