/*
 * Breeding group card adding a string branch name, a heat index threshold and averages held as
 * doubles. AverageDIMAge comes with the name of its calculation.
 */
using Seldetro.Core.Models.Events.MetaData;

namespace Seldetro.Core.Models.Group.Breeding
{
    public class GroupCardBreedingModel : BaseGroupCardModel
    {
        public string BranchName { get; set; }

        public int HeatIndexThreshold { get; set; }

        public double AverageLactationNumber { get; set; }

        public double AverageDaysPregnant { get; set; }

        public double PercentagePregnant { get; set; }

        public double AverageDIMAge { get; set; }

        public string AverageDIMAgeCalculationName { get; set; }
    }
}
