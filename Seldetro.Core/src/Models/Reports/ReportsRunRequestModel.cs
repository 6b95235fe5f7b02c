/*
 * Models report metadata as deserialized from a report run: identity, timing, row and animal
 * counts, filters and available actions. RunReportMetaDataModel refers to the other three types.
 * Its Filter holds a single boolean filter with a column and a localization key, FilterValues
 * lists the localizable values for each calculation, and ReportActions lists export action types.
 * Filter, Navigation and SpecialAction are public fields rather than properties; Json.NET still
 * serializes public fields by default, and the two enum fields pass through
 * StringEnumNotExistConverter.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.SortingGate;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class RunReportFilterValuesModel
    {
        public string CalculationName { get; set; }
        /// <summary>
        /// Each entry pairs a string key with a value that may need translation through
        /// DynamicLocalizationModel.
        /// </summary>
        public List<KeyValueModel<string, DynamicLocalizationModel>> Values { get; set; }
    }

    public class RunReportMetaDataFilterModel
    {
            public string FilterColumnName { get; set; }
            public string FilterLocalization { get; set; }
            public bool FilterValue { get; set; }
    }

    public class RunReportMetaDataModel
    {
        public int ReportId { get; set; }
        public int ReportUid { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportKeyType ReportKeyType { get; set; }
        public string ReportName { get; set; }
        public List<ReportAction> ReportActions { get; set; }
        public long LastUpdated { get; set; }
        /// <summary>
        /// Nullable, unlike LastUpdated and RunningTime, so a missing report time stays null rather
        /// than becoming 0.
        /// </summary>
        public long? ReportTime { get; set; }
        public long RunningTime { get; set; }
        public int RowCount { get; set; }
        public int RowTotal { get; set; }
        public int UnsignedAnimalsCount { get; set; }
        public int UndefinedAnimalsCount { get; set; }
        public bool IsAllowOverrideSorting { get; set; }
        /// <summary>
        /// Per-pen breakdowns that sit next to the totals UnsignedAnimalsCount and
        /// UndefinedAnimalsCount.
        /// </summary>
        public List<SortingPenCowsModel> UnsignedAnimalsCountPerPen { get; set; }
        public List<SortingPenCowsModel> UndefinedAnimalsCountPerPen { get; set; }
        public int SortedAnimalsCount { get; set; }
        public RunReportMetaDataFilterModel Filter;

        public List<RunReportFilterValuesModel> FilterValues { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Seldetro.Core.Enums.Navigation? Navigation;

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportSpecialAction SpecialAction;
        public bool ShowFilterAndSorting { get; set; }
        public bool WithAggregation { get; set; }
        /// <summary>
        /// Nullable, so a missing aggregation stays null.
        /// </summary>
        public int? Aggregation { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>
    /// Wraps a single export action type, read through StringEnumNotExistConverter.
    /// </summary>
    public class ReportAction
    {

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ReportExportActionEnum Type { get; set; }
    }
}
