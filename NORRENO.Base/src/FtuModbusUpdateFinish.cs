/*
 * A field with no body that puts Commands.Ok first and ModbusUpdateFinish second, the reverse
 * order of FtuModbusReadyUpdate. It sends no data, expects a zero-length answer and accepts any
 * reply.
 */
using NORRENO.Base.Fields;
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Завершение передачи данных
    /// </summary>
    public class FtuModbusUpdateFinish : FtuFieldBase
    {
        public FtuModbusUpdateFinish()
          : base(Commands.Ok, Commands.ModbusUpdateFinish, 0)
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
}
