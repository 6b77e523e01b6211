/*
 * Settings for one CDC command point: map index, SBO and Invert.
 */
namespace NORRENO.Base.Fields.IecMap
{
    public interface ICDC
    {
        ushort MapIndex { get; set; }
        bool SBO { get; set; }
        bool Invert { get; set; }
        void CopyFrom(ICDC src);
    }
}
