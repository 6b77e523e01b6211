/*
 * Settings for one CSC command point, with the same members as ICDC.
 */
namespace NORRENO.Base.Fields.IecMap
{
    public interface ICSC
    {
        ushort MapIndex { get; set; }
        bool SBO { get; set; }
        bool Invert { get; set; }
        void CopyFrom(ICSC src);
    }
}
