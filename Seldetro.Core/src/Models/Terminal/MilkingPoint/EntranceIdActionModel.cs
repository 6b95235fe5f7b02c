/*
 * Pairs an EntranceIdAction, read through StringEnumNotExistConverter, with the id of the cow it
 * applies to.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class EntranceIdActionModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EntranceIdAction Action { get; set; }
        public int CowId { get; set; }
    }
}
