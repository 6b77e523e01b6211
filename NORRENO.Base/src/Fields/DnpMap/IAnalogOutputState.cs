/*
 * Settings for one DNP analog output point: only a map index and the Class0 flag.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    public interface IAnalogOutputState
    {
        ushort MapIndex { get; set; }
        bool Class0 { get; set; }
        void CopyFrom(IAnalogOutputState src);
    }
}
