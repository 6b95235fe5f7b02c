using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class RotaryBackGateStateModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public RotaryBackGateState State { get; set; }
    }
}
