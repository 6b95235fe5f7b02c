/*
 * Wraps a text value that is either shown as it is or used as a translation key. Both DisplayValue
 * and GetDisplayValueWithPrefix read the IsLocalization flag to decide whether to translate
 * through TextHelper.GetTranslatedText or return Value unchanged.
 */
using Seldetro.Core.Helpers;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Reports
{
    public class DynamicLocalizationModel
    {
        /// <summary>
        /// Leaves Value null and IsLocalization false, so DisplayValue returns null.
        /// </summary>
        public DynamicLocalizationModel()
        {
            
        }

        public DynamicLocalizationModel(string value, bool isLocalization = false)
        {
            Value = value;
            IsLocalization = isLocalization;
        }

        public string Value { get; set; }
        public bool IsLocalization { get; set; }

        /// <summary>
        /// Excluded from JSON because it is computed from Value and IsLocalization on every read.
        /// </summary>
        [JsonIgnore]
        public string DisplayValue
        {
            get
            {
                var retVal = Value;

                if (IsLocalization)
                {
                    retVal = TextHelper.GetTranslatedText(retVal);
                }

                return retVal;
            }
        }

        /// <summary>
        /// The prefix is added to the key only when translating. With prefix "Pen_" and Value
        /// "Dry", the key "Pen_Dry" is translated; a non-localized value comes back without the
        /// prefix.
        /// </summary>
        public string GetDisplayValueWithPrefix(string prefix)
        {
            if (!IsLocalization)
                return Value;
			
            return TextHelper.GetTranslatedText(prefix + Value);
        }
    }
}
