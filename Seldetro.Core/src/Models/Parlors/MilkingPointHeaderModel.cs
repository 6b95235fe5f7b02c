using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Parlors
{
    /// <summary>
    /// A milking point in the parlour list. A point with a non-blank AssignedCowNumber is paired.
    /// </summary>
    public class MilkingPointHeaderModel
    {
        public int Id { get; set; }

        public int MPNumber { get; set; }

        public string AssignedCowNumber { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EffectOnStation? EffectOnStation { get; set; }
    }
}
