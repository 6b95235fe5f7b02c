/*
 * Counts cows for one parlor's milking: total, milked, identified and unidentified, plus a long
 * start time and an optional milking time.
 */
namespace Seldetro.Core.Models.Terminal.MilkingEffectiveness
{
    public class CowsDataModel
    {
        public int ParlorId { get; set; }
        public int? MilkingTime { get; set; }
        public long MilkingStartTime { get; set; }
        public int TotalNumberOfCows { get; set; }
        public int MilkedCows { get; set; }
        public int IdentifiedCows { get; set; }
        public int UnidentifiedCows { get; set; }
    }
}
