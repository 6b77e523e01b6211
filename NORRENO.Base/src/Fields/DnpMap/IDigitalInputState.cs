/*
 * Settings for one DNP binary input point, with the same members as the counter input plus an
 * Invert flag.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    public interface IDigitalInputState
    {
        ushort MapIndex { get; set; }
        bool Class0 { get; set; }
        ClassType Class { get; set; }
        bool COS { get; set; }
        bool Invert { get; set; }
        void CopyFrom(IDigitalInputState src);
    }
}
