/*
 * IEC map cell kinds as bytes 0 to 5. Each second text relates the kind to a DNP point kind, or to
 * MSP or CSC for the double types.
 */
using SMAH1.Attributes;

namespace NORRENO.Base.Fields.IecMap
{
    public enum CellType : byte
    {
        [Descriptions("MSP", "MSP like Binary Input")]
        MSP,
        [Descriptions("CSC", "CSC like Binary Output")]
        CSC,
        [Descriptions("MME", "MME like Analog Input")]
        MME,
        [Descriptions("MIT", "MIT like Counter Input")]
        MIT,
        [Descriptions("MDP", "Double of MSP")]
        MDP,
        [Descriptions("CDC", "Double of CSC")]
        CDC,
    }
}
