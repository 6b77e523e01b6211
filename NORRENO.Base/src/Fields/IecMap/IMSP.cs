/*
 * Settings for one MSP binary point: map index, GI and G1 to G8 flags, and Invert, with CopyFrom
 * to take all of them from another instance.
 */
namespace NORRENO.Base.Fields.IecMap
{
    public interface IMSP
    {
        ushort MapIndex { get; set; }
        bool GI { get; set; }
        bool G1 { get; set; }
        bool G2 { get; set; }
        bool G3 { get; set; }
        bool G4 { get; set; }
        bool G5 { get; set; }
        bool G6 { get; set; }
        bool G7 { get; set; }
        bool G8 { get; set; }
        bool Invert { get; set; }
        void CopyFrom(IMSP src);
    }
}
