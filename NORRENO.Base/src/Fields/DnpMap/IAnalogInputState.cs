/*
 * Settings for one DNP analog input point, including scale and deadband, with CopyFrom to take
 * them from another instance.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    public interface IAnalogInputState
    {
        ushort MapIndex { get; set; }
        bool Class0 { get; set; }
        ClassType Class { get; set; }
        bool COS { get; set; }
        ScaleValues Scale { get; set; }
        ushort Deadband { get; set; }
        void CopyFrom(IAnalogInputState src);
    }
}
