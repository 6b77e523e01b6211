namespace NORRENO.Base
{
    using System.ComponentModel;

    /// <summary>
    /// Field of checksum
    /// </summary>
    public enum CdcField : byte
    {
        /// <summary>
        /// Switch Open/Close status
        /// </summary>
        [Description("Close/Open")]SwitchClosed = 0x00,
        /// <summary>
        /// Switch Lock/Unlock status
        /// </summary>
        [Description("Lock/Unlock")]LockUnlock = 0b_0000_0001,
        /// <summary>
        /// Dummy switch Close/Open
        /// </summary>
        [Description("Dummy Switch Open/Close")]OperatorPlace = 0b_0000_0010

    }
}
