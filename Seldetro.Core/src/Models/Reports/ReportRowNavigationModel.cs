/*
 * Links a report row number to an optional navigation target. The target is read through
 * StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class ReportRowNavigationModel
    {
        public int RowNumber { get; set; }
       
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Seldetro.Core.Enums.Navigation? Navigation { get; set; }
    }
}
