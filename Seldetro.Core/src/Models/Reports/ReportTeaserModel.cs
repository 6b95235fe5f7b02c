/*
 * Builds a teaser entry for a report category and its premium-trial prompt. All three texts are
 * translated once in the constructor, so later changes to Category do not update them.
 */
using System.Windows.Input;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.Models.Reports.Enums;

namespace Seldetro.Core.Models.Reports
{
    public class ReportTeaserModel : ITemplate
    {
        public ReportTeaserModel(ReportCategory category,bool canActivePremiumTrial)
        {
            Category = category;

            CanActivePremiumTrial = canActivePremiumTrial;
  
            // The title key is the category's enum name followed by "ApplicationPlanTeaser".
            Title      = TextSourceValueConverter.Instance.GetTranslation($"{category}ApplicationPlanTeaser");
            LearnMoreTranslation   = TextSourceValueConverter.Instance.GetTranslation($"LearnMore");
            StartFreeTrailTranslation = TextSourceValueConverter.Instance.GetTranslation($"StartFreeTrail");
        }
        public ReportCategory Category { get; set; }

        /// <summary>
        /// Get-only, so it can be set only through the constructor.
        /// </summary>
        public bool CanActivePremiumTrial { get; }
        
        public string Title { get; set; }

        public string LearnMoreTranslation { get; set; }

        public string StartFreeTrailTranslation { get; set; }

        /// <summary>
        /// Assigned by the code that creates the teaser; it is null until then.
        /// </summary>
        public ICommand ClickStartPermiumTrailCommand { get; set; }
    }
}
