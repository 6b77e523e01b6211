/*
 * Settings for one DNP binary output point: map index, pulse, CloseTrip choice, DOP, SBO and
 * Invert flags, with CopyFrom.
 */
namespace NORRENO.Base.Fields.DnpMap
{
    public interface IDigitalOutputState
    {
        ushort MapIndex { get; set; }
        bool PulseOn { get; set; }
        CloseTrip CT { get; set; }
        bool DOP { get; set; }
        bool SBO { get; set; }
        bool Invert { get; set; }
        void CopyFrom(IDigitalOutputState src);
    }
}
