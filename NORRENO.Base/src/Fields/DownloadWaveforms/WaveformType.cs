/*
 * Kinds of recorded waveform as byte values 0 to 3, with None first.
 */
namespace NORRENO.Base.Fields.DownloadWaveforms
{
    public enum WaveformType : byte
    {
        None,
        Fault,
        PQM,
        Manula,
    }
}
