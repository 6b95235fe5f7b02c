/*
 * Deserializes report columns from JSON and checks how their enum names are read. A known name
 * matches in any letter case. An unknown name gives ReportType.Long for DisplayType and null for
 * MobileMetaType.
 */
using Newtonsoft.Json;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports;
using Xunit;

namespace Seldetro.Tests
{
    /// <summary>StringEnumNotExistConverter, as the report screen's columns are read from the server.</summary>
    [Collection("Mvx")]
    public class ConverterTests
    {
        [Fact]
        public void KnownNameMatchesInAnyCase()
        {
            var column = JsonConvert.DeserializeObject<ReportColumnModel>("{\"DisplayType\":\"sHORT\"}");

            Assert.Equal(ReportType.Short, column.DisplayType);
        }

        [Fact]
        public void UnknownNameGivesTheEnumsDefaultOrNullWithoutOne()
        {
            var column = JsonConvert.DeserializeObject<ReportColumnModel>("{\"DisplayType\":\"Wide\",\"MobileMetaType\":\"Hologram\"}");

            Assert.Equal(ReportType.Long, column.DisplayType);
            Assert.Null(column.MobileMetaType);
        }
    }
}
