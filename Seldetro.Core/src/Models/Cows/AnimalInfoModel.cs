/*
 * Carries an animal's name, sex and lactation status on top of BaseInfoModel. Both enums are read
 * through StringEnumNotExistConverter. Status is nullable while Sex is not.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Base;
using Seldetro.Core.Models.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Cows
{
    public class AnimalInfoModel : BaseInfoModel
    {
        public string AnimalName { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public Sex Sex { get; set; }

        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public LactationStatuses? Status { get; set; }
    }
}
