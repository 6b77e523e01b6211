/*
 * Scale factors are stored as ushort positions 0 to 5, not as the factor itself, so _10 is 3 and
 * its Description is "10".
 */
using System.ComponentModel;

namespace NORRENO.Base.Fields.DnpMap
{
    public enum ScaleValues:ushort
    {
        [Description("0.01")] _0_01,
        [Description("0.1")] _0_1,
        [Description("1")] _1,
        [Description("10")] _10,
        [Description("100")] _100,
        [Description("1000")] _1000
    }
}
