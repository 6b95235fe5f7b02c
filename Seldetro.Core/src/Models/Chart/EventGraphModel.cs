/*
 * Base for chart event points, carrying only a plain tooltip text.
 */
namespace Seldetro.Core.Models.Chart
{
    public class EventGraphModel
    {
        public string Tooltip { get; set; }
    }
}
