/*
 * EventType names the kinds of downloaded events and gives each one a display name, a "True" or
 * "False" string and a tab-separated list of column headers. InternalEventType holds the
 * point-type codes as they are numbered in the protocol. Because AnalogInput is set to 2, code 1
 * matches no member, and DigitalInput2Bit follows at 4.
 */
using System.ComponentModel;
using SMAH1.Attributes;

namespace NORRENO.Base.Fields.DownloadEvents
{
    public enum EventType : byte
    {
        //Event Type
        [Descriptions("System", @"True", "No\tDate\tTime\tPoint Type\tName")]
        System,
        /// <summary>
        /// Function has the widest header, with 16 columns ending in Waveform Type.
        /// </summary>
        [Descriptions("Function", @"True", "No\tDate\tTime\tPoint Type\tName\tStatus\tPhase A\tPhase B\tPhase C\tPhase N\tSeq. No.\tF.I.\tF.D.\tCTRL_SRC\tClass\tWaveform Type")]
        Function,
        [Descriptions("PQM", @"True", "No\tDate\tTime\tPoint Type\tName\tStatus\tCTRL_SRC\tClass\tWaveform Type")]
        PQM,
        [Descriptions("Binary IO", @"True", "No\tDate\tTime\tPoint Type\tName\tStatus\tCTRL_SRC\tClass\tWaveform Type")]
        BinaryIO,
        [Descriptions("Analog Input", @"True", "No\tDate\tTime\tPoint Type\tName\tPhase A\tPhase B\tPhase C\tPhase N\tSeq. No.\tF.I.\tF.D.\tCTRL_SRC\tClass")]
        AnalogInput,
        [Descriptions("Counter Input", @"True", "No\tDate\tTime\tPoint Type\tName\tStatus\tCTRL_SRC\tClass")]
        CounterInput,
        /// <summary>
        /// Unknown is the only member with "False" and an empty header.
        /// </summary>
        [Descriptions("Unknown", "False", "")]
        Unknown
    }

    /// <summary>
    /// located on actual index in protocol
    /// </summary>
    internal enum InternalEventType : byte
    {
        //data.point_type
        [Description("Binary Input")]
        DigitalInput,
        //data.point_type
        [Description("Analog Input")]
        AnalogInput = 2,
        //data.point_type
        [Description("Counter Input")]
        CounterInput = 3,
        //data.point_type
        [Description("2-bit Binary Input")]
        DigitalInput2Bit,
    }
}
