/*
 * Each value equals the stop bit count. default(StopBits) is 0, which names no member.
 */
using System.ComponentModel;

namespace NORRENO.Base.Fields.ModbusReading
{
    public enum StopBits : byte
    {
        [Description("1")]
        One = 1,
        [Description("2")]
        Two = 2
    }
}
