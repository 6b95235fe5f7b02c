/*
 * Reports whether a favourite change succeeded, with an error type read through
 * StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Enums.Error;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class ReportFavoriteErrorResult
    {
        public bool Succeeded { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ErrorTypes Error { get; set; }
    }
}
