/*
 * Checks EnumInfoBase descriptions. For EventType.System, index 0 of the description gives
 * "System", index 1 gives "True" and index 2 gives a tab-separated header. A Parity field's
 * description equals its name, and GetFields lists EventType.System first.
 */
using NORRENO.Base;
using NORRENO.Base.Fields.DownloadEvents;
using NORRENO.Base.Fields.ModbusReading;
using SMAH1;
using Xunit;

namespace NORRENO.Tests
{
    public class EnumInfoTests
    {
        [Fact]
        public void DescriptionsAreReadBackByIndexAndFallBackToTheName()
        {
            Assert.Equal("System", EnumInfoBase<EventType>.GetFieldDescription(EventType.System, 0));
            Assert.Equal("True", EnumInfoBase<EventType>.GetFieldDescription(EventType.System, 1));
            Assert.StartsWith("No\tDate", EnumInfoBase<EventType>.GetFieldDescription(EventType.System, 2));
            Assert.Equal(EventType.System, EnumInfoBase<EventType>.GetFields()[0]);
            Parity first = EnumInfoBase<Parity>.GetFields()[0];
            Assert.Equal(first.ToString(), EnumInfoBase<Parity>.GetFieldDescription(first));
        }
    }
}
