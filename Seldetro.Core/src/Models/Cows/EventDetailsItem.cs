/*
 * A name and value pair forming one line of event details.
 */
namespace Seldetro.Core.Models.Cows
{
    public class EventDetailsItem
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
