/*
 * Tag replacement event whose display values come from the inherited Tag.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Events.NonLactation.Tags
{
    public class ReplaceTagEventModel : TagReplacementEventModel
    {
        #region Properties

        [JsonIgnore]
        [DispalyEvent("EventList_TagNumber")]
        public string DisplayTagNumber { get { return Tag?.TagNumber; } }

        /// <summary>
        /// Falls back to Renrevel when Tag is null. JsonIgnore keeps both computed display values
        /// out of the payload.
        /// </summary>
        [JsonIgnore]
        [DispalyEvent("EventList_TagType", TranslateKey = "Enum_TagType_{0}", IsDefault = true)]
        public TagType DisplayTagType { get { return Tag?.TagType ?? TagType.Renrevel; } }

        #endregion
    }
}
