/*
 * Setting group index, counted from zero. Each value is one less than the number in its
 * Description, so Group3 is 2.
 */
using System;
using System.ComponentModel;

namespace NORRENO.Base
{
    /// <summary>
    /// Setting Group Index
    /// </summary>
    public enum Groups : byte
    {
        //setting group
        [Description("Group 1")]
        Group1 = 0,
        [Description("Group 2")]
        Group2 = 1,
        [Description("Group 3")]
        Group3 = 2,
        [Description("Group 4")]
        Group4 = 3
    }
}
