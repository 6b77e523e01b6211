/*
 * Settings for one DNP counter input point: map index, class flags and COS, with no scale or
 * deadband.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    public interface ICounterInputState
    {
        ushort MapIndex { get; set; }
        bool Class0 { get; set; }
        ClassType Class { get; set; }
        bool COS { get; set; }
        void CopyFrom(ICounterInputState src);
    }
}
