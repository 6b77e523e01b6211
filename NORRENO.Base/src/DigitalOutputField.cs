/*
 * Lists the eighteen digital output commands as byte values 0 to 17, each tagged with a display
 * text and a "True" or "False" string. The values come from declaration order, so inserting or
 * moving a member shifts every later value.
 */
using SMAH1.Attributes;

namespace NORRENO.Base
{
    public enum DigitalOutputField : byte
    {
        /// <summary>
        /// Only CloseOpen, LockUnlock and SefDisableEnable carry "True", and each names a pair
        /// whose halves also appear as separate "False" members.
        /// </summary>
        [Descriptions("Close/Open", "True")]
        CloseOpen,
        [Descriptions("Lock/Unlock", "True")]
        LockUnlock,
        [Descriptions("Battery Test", "False")]
        BatteryTest,
        [Descriptions("F.I. Reset", "False")]
        FIReset,
        [Descriptions("Close", "False")]
        Close,
        [Descriptions("Open", "False")]
        Open,
        [Descriptions("Lock", "False")]
        Lock,
        [Descriptions("Unlock", "False")]
        Unlock,
        [Descriptions("SEF Disable/Enable", "True")]
        SefDisableEnable,
        [Descriptions("SEF Disable", "False")]
        SefDisable,
        [Descriptions("SEF Enable", "False")]
        SefEnable,
        [Descriptions("Reserve1", "False")]
        Reserve1,
        [Descriptions("Reserve2", "False")]
        Reserve2,
        [Descriptions("Setting Group Control", "False")]
        SettingGroupControl,
        [Descriptions("Setting Group 1 Enable", "False")]
        SettingGroup1Enable,
        [Descriptions("Setting Group 2 Enable", "False")]
        SettingGroup2Enable,
        [Descriptions("Setting Group 3 Enable", "False")]
        SettingGroup3Enable,
        [Descriptions("Setting Group 4 Enable", "False")]
        SettingGroup4Enable
    }
}
