/*
 * A field with no body that pairs Commands.Ok with ModbusUpdateStart in the same order as
 * FtuModbusUpdateFinish. ConvertToCommandFormat writes nothing, and ConvertFromCommandFormat
 * accepts any reply without reading it.
 */
using NORRENO.Base.Fields;
using NORRENO.Base.Fields.ModbusReading;
using System.Collections.Generic;

namespace NORRENO.Base
{
    /// <summary>
    /// Переход на конфигурацию 
    /// </summary>
    public class FtuModbusUpdateStart : FtuFieldBase
    {
        public FtuModbusUpdateStart()
          : base(Commands.Ok, Commands.ModbusUpdateStart, 0)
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
