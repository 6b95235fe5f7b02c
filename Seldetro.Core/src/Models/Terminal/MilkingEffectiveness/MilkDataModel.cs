/*
 * Holds one parlor's milking figures: average milking time, average yield per milking point, total
 * identified and unidentified yield, plus a long start time and an optional milking time.
 */
namespace Seldetro.Core.Models.Terminal.MilkingEffectiveness
{
    public class MilkDataModel
    {
        public int ParlorId { get; set; } 
        public int? MilkingTime { get; set; } 
        public long MilkingStartTime { get; set; } 
        public int AverageMilkingTime { get; set; } 
        public double AverageYieldPerMilkingPoint { get; set; } 
        public int TotalIdentifiedMilkYield { get; set; } 
        public int TotalUnidentifiedMilkYield { get; set; } 
    }
}
