/*
 * Pairs a polling key, read from JSON through StringEnumNotExistConverter, with a Guid string.
 */
using Seldetro.Core.Converters;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.Outbox
{
    public class OutboxPollModel
    {
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public OutboxKey PollingKey { get; set; }

        public string Guid { get; set; }
    }
}
