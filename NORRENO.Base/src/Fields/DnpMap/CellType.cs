/*
 * Three byte enums for DNP map cells: the point kind, the event class (None as 0, Class1 to Class3
 * as 1 to 3) and CloseTrip.
 */
using System.ComponentModel;

namespace NORRENO.Base.Fields.DnpMap
{
    public enum CellType:byte
    {
        [Description("Binary Input")]
        DigitalInput,
        [Description("Binary Output")]
        DigitalOutput,
        [Description("Analog Input")]
        AnalogInput,
        [Description("Counter Input")]
        CounterInput,
        [Description("Analog Output")]
        AnalogOutput
    }

    public enum ClassType : byte
    {
        [Description("None")]
        None,
        [Description("Class 1")]
        Class1,
        [Description("Class 2")]
        Class2,
        [Description("Class 3")]
        Class3
    }

    public enum CloseTrip : byte
    {
        /// <summary>
        /// CloseTrip values are set explicitly, so 3, 4 and 6 are the only named values and 0 is
        /// not a member.
        /// </summary>
        Close = 3,
        Trip = 4,
        Both = 6
    }
}
