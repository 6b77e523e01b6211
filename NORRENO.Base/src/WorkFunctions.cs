using System;
namespace NORRENO.Base
{
    public static class WorkFunctions
    {
        //Алгоритм вычисления Crc по стандарту Modbus.
        public static ushort CalcluteCrcModbus(byte[] buf)
        {
            // Modbus CRC-16: initial value 0xFFFF and reflected polynomial 0xA001. For the ASCII
            // bytes "123456789" it gives 0x4B37. In a Modbus frame the low byte is sent first.
            return CalcluteCrcModbus(buf, 0, buf.Length);
        }
        public static ushort CalcluteCrcModbus(byte[] buf, int start, int length)
        {
            ushort uSum = 0xFFFF; //Начальное значение
            // length becomes the end index, so start + length must not exceed buf.Length. A length
            // of zero returns the initial value.
            length += start;
            for (int i = start; i < length; i++)
            {
                uSum ^= buf[i];
                for (int j = 0; j < 8; j++)
                {
                    // The low bit is tested before the shift, because the shift discards it. A set
                    // bit means the polynomial is XORed in.
                    bool lowBitSet = ((uSum & 0x0001) == 0x0001);
                    uSum >>= 1;
                    if (lowBitSet)
                    {
                        uSum ^= 0xA001;
                    }
                }

            }
            return uSum;
        }
        public static byte CalcluteCrcXor(byte[] buf)
        {
            return CalcluteCrcXor(buf, 0, buf.Length);
        }
        public static byte CalcluteCrcXor(byte[] buf, int start, int length)
        {
            // XOR of all bytes. An empty range gives 0.
            byte uSum = 0x00;  //Начальное значение
            length += start;
            for(int i = start; i < length; i++)
            {
                uSum ^= buf[i];
            }
            return uSum;
        }
        public static byte CalcluteCrcSum(byte[] buf)
        {
            return CalcluteCrcSum(buf, 0, buf.Length);
        }
        public static byte CalcluteCrcSum(byte[] buf, int start, int length)
        {
            // The byte sum wraps modulo 256. For example, 0xF0 + 0x20 gives 0x10.
            byte uSum = 0; //Начальное значение
            length += start;
            for (int i = start; i < length; i++)
            {
                uSum += buf[i];
            }
            return uSum;
        }
        /// <summary>
        /// Дополнение до единицы.
        /// </summary>
        /// <param name="y">Целое "без знака".</param>
        /// <returns>"Отрицательное целое"</returns>
        public static byte NegativeRepresentationOneComplement(byte y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1
            //Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            int x = y ^ ((2 << 8) - 1);
            // The cast keeps the low 8 bits, so the result is the bitwise inverse. For example,
            // 0x05 becomes 0xFA.
            return (byte)x;
        }
        /// <summary>
        /// Дополнение до двух.
        /// </summary>
        /// <param name="y">Целое "без знака".</param>
        /// <returns>"Отрицательное целое"</returns>
        public static byte NegativeRepresentationTwoComplement(byte y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1 
            //  Дополнение до двух     SInit = 2<<n - Y
            // дополнение до единицы и добавление 1
            // Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            int x = y ^ ((2 << 8) - 1);
            // One's complement plus one gives the two's complement. For example, 0x05 becomes
            // 0xFB, and 0x00 wraps back to 0x00.
            x+=1;
            return (byte)x;
        }
        public static ushort NegativeRepresentationOneComplement(ushort y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1
            //Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            int x = y ^ ((2 << 16) - 1);
            return (ushort)x;
        }
        /// <summary>
        /// Дополнение до двух.
        /// </summary>
        /// <param name="y">Целое "без знака".</param>
        /// <returns>"Отрицательное целое"</returns>
        public static ushort NegativeRepresentationTwoComplement(ushort y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1 
            //  Дополнение до двух     SInit = 2<<n - Y
            // дополнение до единицы и добавление 1
            // Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            int x = y ^ ((2 << 16) - 1);
            // For example, 0x0001 becomes 0xFFFF, and 0x0000 wraps to 0x0000.
            x += 1;
            return (ushort)x;
        }
        public static uint NegativeRepresentationOneComplement(uint y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1
            //Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            long x = y ^ ((long)((2 << 31) - 1));
            return (uint)x;
        }
        /// <summary>
        /// Дополнение до двух.
        /// </summary>
        /// <param name="y">Целое "без знака".</param>
        /// <returns>"Отрицательное целое"</returns>
        public static uint NegativeRepresentationTwoComplement(uint y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1 
            //  Дополнение до двух     SInit = 2<<n - Y
            // дополнение до единицы и добавление 1
            // Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            uint x = y ^ uint.MaxValue;
            x += 1;
            return x;
        }

        public static ulong NegativeRepresentationOneComplement(ulong y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1
            //Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            ulong x = y ^ ulong.MaxValue;
            return x;
        }
        /// <summary>
        /// Дополнение до двух.
        /// </summary>
        /// <param name="y">Целое "без знака".</param>
        /// <returns>"Отрицательное целое"</returns>
        public static ulong NegativeRepresentationTwoComplement(ulong y)
        {
            //  Дополнение до единицы  SInit = 2<<n - Y - 1 
            //  Дополнение до двух     SInit = 2<<n - Y
            // дополнение до единицы и добавление 1
            // Выполнить ИСКЛЮЧАЮЩЕЕ ИЛИ с (2 << n)-1
            ulong x = y ^ ulong.MaxValue;
            x += 1;
            return x;
        }
        /// <summary>
        /// Преобразование двухбайтового целого в UShort. Сдвигаем старший байт на 8 бит влево и суммируем.
        /// </summary>
        public static UInt16 ToIntLE(this byte[] ba, int start)
        {
            // Low byte first. For example, bytes 0x34, 0x12 give 0x1234. The array must hold start
            // + 1.
            return (UInt16)(ba[start + 1] * (1 << 8) + ba[start]);
        }
        /// <summary>
        /// Преобразование двухбайтового целого со знаком в short. Сдвигаем старший байт на 8 бит влево и суммируем.
        /// Если старший бит 7 равен 1, то число отрицательное. меняем знак т.е. +1, все биты неверно перевернуты (например у числа 0x80 всего один бит в 1)
        /// </summary>
        public static Int16 ToIntLE_S(this byte[] ba, int start)
        {
            Int16 j = 0;
            // The sign is taken from bit 7 of the high byte. A negative value is rebuilt as
            // -(inverse + 1). For example, 0xFF, 0xFF gives -1, and 0x00, 0x80 gives -32768.
            if ((ba[start + 1] >> 7) == 0)
                j = (Int16)(ba[start + 1] * (1 << 8) + ba[start]);
            else
                j = (Int16)((((ba[start + 1] ^ 0xff) << 8) + (ba[start] ^ 0xff) + 1) * (-1));
            return j;
        }
        /// <summary>
        /// Преобразование 4-х байтового целого в UInt64. Сдвигаем 8 бит со сдвигом в байте на 8 бит в влево и суммируем.
        /// </summary>
        public static UInt64 ToLongLE(this byte[] ba, int start)
        {
            return ((ba[start + 3] * (ulong)(1 << 8) + ba[start + 2]) * (ulong)(1 << 8) + ba[start + 1]) * (ulong)(1 << 8) + ba[start];
        }
        /// <summary>
        /// Преобразование 4-х байтового целого со знаком в Int64. Сдвигаем 8 бит со сдвигом в байте на 8 бит в влево и суммируем.
        /// Если старший бит 7 равен 1, то число отрицательное. меняем знак т.е. +1, все биты неверно перевернуты (например у числа 0x80 всего один бит в 1)
        /// </summary>
        public static Int64 ToLongLE_S(byte[] ba, int start)
        {
            Int64 j = 0;
            // This reads 4 bytes, low byte first; the sign comes from bit 7 of byte start + 3. For
            // example, FF FF FF FF gives -1.
            if ((ba[start + 3] >> 7) == 0)
                j = (((ba[start + 3] * (1 << 8) + ba[start + 2]) * (1 << 8) + ba[start + 1]) * (1 << 8) + ba[start]);
            else
                j = ((((((((ba[start + 3] ^ 0xff) << 8) + (ba[start + 2] ^ 0xff)) << 8) + (ba[start + 1] ^ 0xff)) << 8) + (ba[start] ^ 0xff)+1) * (-1));
            return j;
        }
        /// <summary>
        /// Преобразование 6-ти байтового целого в UInt64. Сдвигаем 8 бит со сдвигом в байте на 8 бит в влево и суммируем.
        /// </summary>
        public static UInt64 ToLongLE6(byte[] ba, int start)
        {
            // This reads 6 bytes, low byte first, so the result is below 2^48.
            return ((((ba[start + 5] * (ulong)(1 << 8) + ba[start + 4]) * (ulong)(1 << 8) + ba[start + 3])
                * (ulong)(1 << 8) + ba[start + 2]) * (ulong)(1 << 8) + ba[start + 1]) * (ulong)(1 << 8) + ba[start];
        }
        /// <summary>
        /// Преобразование двухбайтового целого в UShort. Сдвигаем старший байт на 8 бит влево и суммируем.
        /// </summary>
        public static UInt16 ToIntBE(byte[] ba, int start)
        {
            // High byte first. For example, bytes 0x12, 0x34 give 0x1234.
            return (UInt16)(ba[start] * (1 << 8) + ba[start + 1]);
        }
        /// <summary>
        /// Преобразование двухбайтового целого со знаком в short. Сдвигаем старший байт на 8 бит влево и суммируем.
        /// Если старший бит 7 равен 1, то число отрицательное. меняем знак т.е. +1, все биты неверно перевернуты (например у числа 0x80 всего один бит в 1)
        /// </summary>
        public static Int16 ToIntBE_S(byte[] ba, int start)
        {
            Int16 j = 0;
            if ((ba[start] >> 7) == 0)
                j = (Int16)(ba[start] * (1 << 8) + ba[start + 1]);
            else
                j = (Int16)((((ba[start] ^ 0xff) << 8) + (ba[start + 1] ^ 0xff) + 1) * (-1));
            return j;
        }
        /// <summary>
        /// Преобразование 4-х байтового целого в UInt64. Сдвигаем 8 бит со сдвигом в байте на 8 бит в влево и суммируем.
        /// </summary>
        public static UInt64 ToLongBE(byte[] ba, int start)
        {
            return ((ba[start] * (ulong)(1 << 8) + ba[start + 1]) * (ulong)(1 << 8) + ba[start + 2]) * (ulong)(1 << 8) + ba[start + 3];
        }
        /// <summary>
        /// Преобразование 4-х байтового целого со знаком в Int64. Сдвигаем 8 бит со сдвигом в байте на 8 бит в влево и суммируем.
        /// Если старший бит 7 равен 1, то число отрицательное. меняем знак т.е. +1, все биты неверно перевернуты (например у числа 0x80 всего один бит в 1)
        /// </summary>
        public static Int64 ToLongBE_S(byte[] ba, int start)
        {
            Int64 j = 0;
            if ((ba[start] >> 7) == 0)
                j = (((ba[start] * (1 << 8) + ba[start + 1]) * (1 << 8) + ba[start + 2]) * (1 << 8) + ba[start + 3]);
            else
            {
                // The first bytes are widened to long before shifting, so the inverted value does
                // not overflow int. For example, 80 00 00 00 gives -2147483648.
                var b1 = (long)(ba[start] ^ 0xff);
                var b2 = (long)(ba[start+1] ^ 0xff);
                j = (((((b1 << 8) + b2) << 8) + (ba[start + 2] ^ 0xff)) << 8) + (ba[start + 3] ^ 0xff) + 1;
                j *= -1;
            }
            return j;
        }
        /// <summary>
        /// Преобразование ushort-а в байты. Возвращаем байты в прямом порядке
        /// </summary>
        /// <param name="num">Передаваемое число</param>
        /// <param name="ba">Байты, сформированные из числа</param>
        /// <param name="start">Начало индекса байт</param>
        public static void ToArrayBE(UInt16 num, byte[] ba, int start)
        {
            // High byte at start and low byte at start + 1. For example, 0x1234 gives 12 34.
            ba[start + 1] = (byte)(num % (1 << 8));
            num /= (1<<8);
            ba[start] = (byte)(num);
        }
        /// <summary>
        /// Преобразование ushort-а в байты. Возвращаем байты в обратном порядке
        /// </summary>
        /// <param name="num">Передаваемое число</param>
        /// <param name="ba">Байты, сформированные из числа</param>
        /// <param name="start">Начало индекса байт</param>
        public static void ToArrayLE(this UInt16 num, byte[] ba, int start = 0)
        {
            ba[start] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 1] = (byte)(num);
        }
        /// <summary>
        /// Преобразование long-а в байты. Возвращаем байты в прямом порядке
        /// </summary>
        /// <param name="num">Передаваемое число</param>
        /// <param name="ba">Байты, сформированные из числа</param>
        /// <param name="start">Начало индекса байт</param>
        public static void ToArrayBE(UInt64 num, byte[] ba, int start)
        {
            // Only the low 32 bits are written, high byte first. Any higher bits of num are
            // dropped.
            ba[start + 3] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 2] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 1] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start] = (byte)(num );
        }
        public static void ToArrayLE(UInt64 num, byte[] ba, int start)
        {
            // Only the low 32 bits are written, low byte first.
            ba[start] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 1] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 2] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 3] = (byte)(num);
        }
        public static void ToArrayLE_S(Int64 num, byte[] ba, int start)
        {
            bool negative = false;
            if(num < 0)
            {
                negative = true;
                // A negative value is stored as the inverse of (|num| - 1), which is its two's
                // complement. For example, -1 gives 0, which is inverted to FF FF FF FF.
                num += 1;
                num *= -1;
            }
            ba[start] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 1] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 2] = (byte)(num % (1 << 8));
            num /= (1 << 8);
            ba[start + 3] = (byte)(num);
            if (negative)
            {
                ba[start] ^= 0xff;
                ba[start + 1] ^= 0xff;
                ba[start + 2] ^= 0xff;
                ba[start + 3] ^= 0xff;
            }
        }
        /// <summary>
        /// Переводит byte в вид BCD
        /// </summary>
        public static byte ConvertToBCD(byte num)
        {
            // Valid only for 0..99. For example, 42 gives 0x42.
            return (byte)((byte)((num / 10) << 4) + num % 10);
        }
        public static byte ConvertFromBCD(byte bcd)
        {
            // For example, 0x42 gives 42. Nibbles above 9 are not checked.
            return (byte)(0 + (byte)(10 * (bcd >> 4)) + (byte)(bcd & 0x0F));
        }
    }
}
