/*
 * Serial parity choice as bytes: None is 0, Even is 1 and Odd is 2.
 */
namespace NORRENO.Base.Fields.ModbusReading
{
    public enum Parity : byte
    {
        None,
        Even,
        Odd,
    }
}
