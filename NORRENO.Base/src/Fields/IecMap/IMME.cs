/*
 * Settings for one MME analog point: map index, GI and G1 to G8 flags, Cyclic, a scale from this
 * namespace's ScaleValues, and a deadband.
 */
namespace NORRENO.Base.Fields.IecMap
{
    public interface IMME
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
        bool Cyclic { get; set; }
        ScaleValues Scale { get; set; }
        ushort Deadband { get; set; }
        void CopyFrom(IMME src);
    }
}
