/*
 * Describes one report column as it is deserialized from JSON: its key, name, value type, width,
 * display type and optional mobile meta type. The column's Type and MobileMetaType become
 * ReportCellDataContext's ColumnType and MobileMetaType. Every enum property is read through
 * StringEnumNotExistConverter. Sorting carries the column's sort order and type, next to flags
 * that enable sorting and filtering.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class ReportColumnModel
    {
        public string Key { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportColumnType Type { get; set; }

        public int Width { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Seldetro.Core.Enums.ReportType DisplayType { get; set; }

        public bool? IsBold { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public MobileColumnMetaType? MobileMetaType { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Seldetro.Core.Models.Reports.Enums.FilterType FilterType { get; set; }
        public  SortingModel Sorting { get; set; }

        public bool IsSortingEnable { get; set; }

        public bool IsFilterEnable { get; set; }
    }
}
