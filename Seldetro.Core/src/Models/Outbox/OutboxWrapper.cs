using System.Collections.Generic;

namespace Seldetro.Core.Models.Outbox
{
    /// <summary>
    /// The last outbox snapshot the app handled, kept in the cache: the guid seen per key.
    /// </summary>
    public class OutboxWrapper
    {
        public Dictionary<OutboxKey, string> Polls { get; set; }
    }
}
