/*
 * A field with no body that puts ModbusReadyUpdate as the first command code and Commands.Ok as
 * the second. Its answer length is 0 and it accepts any reply.
 */
using NORRENO.Base.Fields;
using System.Collections.Generic;

namespace NORRENO.Base
{
    public class FtuModbusReadyUpdate : FtuFieldBase
    {
        public FtuModbusReadyUpdate()
          : base(Commands.ModbusReadyUpdate, Commands.Ok, 0)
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
