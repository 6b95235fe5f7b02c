/*
 * Finishing group card. Its branch name is a localization model, and it adds an average
 * age-or-entry value with its calculation name.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group.Finishing
{
    public class GroupCardFinsihginModel : BaseGroupCardModel
    {
        public DynamicLocalizationModel BranchName { get; set; }

        public double AverageAgeOrEntry { get; set; }

        public string AverageAgeOrEntryCalculationName { get; set; }
    }
}
