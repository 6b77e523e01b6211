/*
 * Three MDP status fields as bytes 0 to 2, each with a display text.
 */
using System.ComponentModel;

namespace NORRENO.Base
{
    public enum MdpField:byte
    {
        [Description("Switch Closed Status")]
        SwitchClosed,
        [Description("Operator Place (Local)")]
        OperatorPlace,
        [Description("Lock/Unlock")]
        LockUnlock
    }
}
