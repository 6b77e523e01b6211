namespace NORRENO.Base.Fields.ModbusReading
{
    /// <summary>
    /// This decides whether register values are read as signed.
    /// </summary>
    public enum Signed : byte
    {
        /// <summary>
        /// Data is unsigned.
        /// </summary>
        OnlyPositive,
        /// <summary>
        /// Data is signed.
        /// </summary>
        PositiveNegative
    }
}
