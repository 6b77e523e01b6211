/*
 * Settings for one MIT counter point, with GI but only the G1 to G4 flags and no Invert.
 */
namespace NORRENO.Base.Fields.IecMap
{
    public interface IMIT
    {
        ushort MapIndex { get; set; }
        bool GI { get; set; }
        bool G1 { get; set; }
        bool G2 { get; set; }
        bool G3 { get; set; }
        bool G4 { get; set; }
        void CopyFrom(IMIT src);
    }
}
