/*
 * Describes one milking point: id, address, number, its assignment type and assigned number, its
 * active effects, and the actions available on it.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class MilkingPointDetails
    {
        public int Id { get; set; }
        public int Address { get; set; }
        public int MPNumber { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public AssignmentType AssignmentType { get; set; }
        public string AssignedNumber { get; set; }
        public List<MilkingEffectType> ActiveEffects { get; set; }
        /// <summary>
        /// ItemConverterType applies StringEnumNotExistConverter to each list element rather than
        /// to the list itself.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(StringEnumNotExistConverter))]
        public List<MilkingPointActionType> Actions { get; set; }
    }
}
