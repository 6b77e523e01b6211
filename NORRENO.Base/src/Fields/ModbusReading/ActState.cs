namespace NORRENO.Base.Fields.ModbusReading
{
    /// <summary>
    /// Disable is 0 and Enable is 1.
    /// </summary>
    public enum ActState : byte
    {
        /// <summary>
        /// Disable
        /// </summary>
        Disable,
        /// <summary>
        /// Enable
        /// </summary>
        Enable
    }
}
