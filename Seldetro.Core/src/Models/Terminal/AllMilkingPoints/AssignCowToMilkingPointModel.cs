/*
 * Carries a single cow id, for assigning a cow to a milking point.
 */
namespace Seldetro.Core.Models.Terminal.AllMilkingPoints
{
    public class AssignCowToMilkingPointModel
    {
        public int CowId { get; set; }
    }
}
