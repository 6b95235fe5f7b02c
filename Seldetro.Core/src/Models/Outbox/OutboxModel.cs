using System.Collections.Generic;

namespace Seldetro.Core.Models.Outbox
{
    /// <summary>
    /// The server's change markers: one guid per polling key, which changes when that data changes.
    /// </summary>
    public class OutboxModel
    {
        public List<OutboxPollModel> Polls { get; set; }
    }
}
