/*
 * Herd entry event recording the lactation status the animal entered with.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class HerdEntryEventModel : NonLactationEventModel
    {
        #region Properties

        /// <summary>
        /// Read through the custom enum converter. The display attribute's TranslateKey is a key
        /// pattern with a {0} placeholder.
        /// </summary>
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        [DispalyEvent("EventList_Name", IsDefault = true, TranslateKey = "Enum_LactationStatuses_{0}")]
        public LactationStatuses EntryStatus { get; set; }

        #endregion
    }
}
