/*
 * Names an EffectOnStation value and lists the reasons behind it; MilkingPointDetails holds these
 * as ActiveEffects.
 */
using System.Collections.Generic;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Terminal.MilkingPoint
{
    public class MilkingEffectType
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public EffectOnStation Name { get; set; }

        public List<MilkingEffectReason> EffectReasons { get; set; }
    }
}
