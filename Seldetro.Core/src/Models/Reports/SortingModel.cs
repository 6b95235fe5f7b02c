/*
 * Holds a nullable sort order and a sort type string.
 */
namespace Seldetro.Core.Models.Reports
{
    public class SortingModel
    {
        public int? Order { get; set; }
        public string Type { get; set; }
    }
}
