/*
 * Extends the inherited default tab with the parlor id and the scale unit, read through
 * StringEnumNotExistConverter.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingEffectiveness
{
    public class MilkingEffectivenessMetaDataModel : MilkingEffectivenessMetaDataUpdateModel
    {
        public int ParlorId { get; set; }
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public ScaleUnit ScaleUnits { get; set; }
    }
}
