/*
 * Key-value pair whose key can be parsed into localization data on demand through ReportHelper.
 */
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Reports;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Infra
{
    public class LocalizedKeyValueModel
    {
        private DynamicLocalizationModel _parsedKey;

        public object Key { get; set; }

		public string Value { get; set; }

		[JsonIgnore]
        public DynamicLocalizationModel ParsedKey
        {
            // Parsed on the first read that finds a non-null Key and cached after that, so later
            // changes to Key are not reparsed; the result is never serialized.
            get {
                if(_parsedKey == null && Key != null)
                {
                    _parsedKey = ReportHelper.GetLocalizationName(Key?.ToString());
                }
                return _parsedKey;
            }
        }
    }
}
