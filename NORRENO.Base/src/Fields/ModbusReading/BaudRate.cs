/*
 * Serial speeds are stored as positions 0 to 6, not as the rate itself, so _9600 is 2 and the rate
 * is in its Description.
 */
using System.ComponentModel;

namespace NORRENO.Base.Fields.ModbusReading
{
    public enum BaudRate : byte
    {
        [Description("2400")] _2400,
        [Description("4800")] _4800,
        [Description("9600")] _9600,
        [Description("19200")] _19200,
        [Description("38400")] _38400,
        [Description("57600")] _57600,
        [Description("115200")] _115200
    }
}
