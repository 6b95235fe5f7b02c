/*
 * Holds only the default milking effectiveness tab; MilkingEffectivenessMetaDataModel inherits it
 * and adds parlor and unit fields.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingEffectiveness
{
    public class MilkingEffectivenessMetaDataUpdateModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public MilkingEffectivenessTabType DefaultTab { get; set; }
    }
}
