using System;

namespace NORRENO.Base.Fields.DownloadWaveforms
{
    /// <summary>
    /// Represents one 'Search result'.
    /// </summary>
    public partial class SearchResult
    {
        /// <summary>
        /// Copy of the 32-byte raw record this result was parsed from.
        /// </summary>
        byte[] data;

        /// <summary>
        /// Prevents a default instance of the <see cref="SearchResult"/> class from being created.
        /// </summary>
        protected SearchResult()
        { }

        /// <summary>
        /// Gets the waveform/event 'DateTime'.
        /// </summary>
        public DateTime DateTime { get; protected set; }

        /// <summary>
        /// Gets the waveform/event 'Frequency'.
        /// </summary>
        public byte Frequency { get; protected set; }

        /// <summary>
        /// Gets the waveform/event 'Title'.
        /// </summary>
        public string Title { get; protected set; }

        /// <summary>
        /// Gets the waveform/event 'Sampling'.
        /// </summary>
        public byte Sampling { get; protected set; }

        /// <summary>
        /// Gets the waveform/event 's Sign'.
        /// </summary>
        public byte Sign { get; protected set; }

        /// <summary>
        /// Gets the wavefrom/event 'Field'.
        /// </summary>
        public FtuFieldReadOnly.DigitalInputField Field { get; protected set; }

        /// <summary>
        /// Gets 'WaveformType' of this instance.
        /// </summary>
        public WaveformType Type { get; protected set; }

        /// <summary>
        /// Gets the waveform/event 'RowIndex'.
        /// </summary>
        public int RowIndex { get; protected set; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", RowIndex, Type, Field);
        }
    }
}
