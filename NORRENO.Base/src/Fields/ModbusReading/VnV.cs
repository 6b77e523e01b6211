/*
 * Four source pairings of Line and Modbus, as bytes 0 to 3.
 */
namespace NORRENO.Base.Fields.ModbusReading
{
    public enum VnV:byte
    {
        Line_Line,
        Line_Modbus,
        Modbus_Line,
        Modbus_Modbus
    }
}
