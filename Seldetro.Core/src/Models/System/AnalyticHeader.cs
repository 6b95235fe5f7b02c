/*
 * Holds one named string value together with its integer index.
 */
namespace Seldetro.Core.Models.System
{
    public class AnalyticHeader
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
