using NORRENO.Base;
using NORRENO.Base.Fields.DownloadEvents;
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
            var fields = EnumInfoBase<EventType>.GetFields();
            Assert.Equal(EventType.System, fields[0]);
        }
    }
}
