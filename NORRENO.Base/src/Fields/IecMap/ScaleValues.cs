/*
 * The IEC maps have their own copy of the scale list. Values are positions 0 to 5, so _0_01 is 0.
 */
using System.ComponentModel;

namespace NORRENO.Base.Fields.IecMap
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
