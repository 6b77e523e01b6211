/*
 * Word byte order for Modbus readings: LittleEndian is 0 and BigEndian is 1.
 */
namespace NORRENO.Base.Fields.ModbusReading
{
    public enum ByteOrder : byte
    {
        LittleEndian,
        BigEndian
    }
}
