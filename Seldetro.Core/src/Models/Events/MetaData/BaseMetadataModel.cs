/*
 * Base for event metadata, carrying only the event type it describes.
 */
using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.Models.Events.MetaData
{
    public class BaseMetadataModel
    {
        public EventType Type { get; set; }
    }
}
