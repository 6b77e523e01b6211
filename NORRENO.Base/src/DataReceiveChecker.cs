/*
 * Decides when an incoming byte buffer holds a complete answer. It does so when the bytes after
 * the align offset already form a well-formed packet, or when the buffer reaches the expected
 * answer length plus that offset.
 */
using System.Collections.Generic;

namespace NORRENO.Base
{
    //
    //Обнаружение полноценного ответа
    //
    internal class DataReceiveChecker : IDataReceiveChecker
    {
        //Длина ответа
        private int answerLength;
        private int align;

        public DataReceiveChecker(int answerLength, int align)
        {
            this.answerLength = answerLength;
            this.align = align;
        }

        #region IDataReceiveChecker Members

        //Ответ получен?
        public bool IsFinishedReceive(List<byte> answer)
        {
            // Either test ends reception, so a malformed reply still counts as finished once
            // answerLength + align bytes arrive; with align 2 and answerLength 10, twelve bytes
            // suffice.
            return CheckFormat(answer.ToArray(), this.align) || !(answer.Count < this.answerLength + this.align);
        }

        //Проверка формата пакета
        public static bool CheckFormat(byte[] data, int start = 0)
        {
            //Проверить длину
            if (data.Length < 5 + start)
            {
                return false;
            }
            //Стартовый байт
            if (data[start] != 0x55)
            {
                return false;
            }
            //Проверить контромную сумму
            if (WorkFunctions.CalcluteCrcSum(data, start, data.Length - start) != 0)
            {
                return false;
            }
            //Проверить размер
            ushort size = (ushort)(data[3 + start] * 0x100 + data[2 + start]);
            // The little-endian size sits at start+2 and start+3; with start 2 and bytes 0x0A,
            // 0x00, size is 10 and the array must be exactly 16 bytes.
            if (data.Length != (size + 4 + start))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
