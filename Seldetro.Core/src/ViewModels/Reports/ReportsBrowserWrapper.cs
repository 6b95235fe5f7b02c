/*
 * Represents one section of the reports browser: a category, a title taken from the enum name, an
 * icon and the section's rows, which may be report headers or a teaser. The constructor also
 * derives DaysLeft, a trial countdown text, for the Health and Group sections when the premium
 * trial's actual plan falls within a set range. Every other category leaves DaysLeft null.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Reports
{
    [Versioning(ViewModelType.ReportsBrowserWrapper,"1.0")]
   public class ReportsBrowserWrapper :MvxNotifyPropertyChanged
   {
     private List<ITemplate> _rows;
     private string _title;
     private string _iconName;
     public string DaysLeft { get; private set; }
     public ReportCategory Category{ get; set; }
    public List<ITemplate> Rows { get { return _rows; } set { this.SetProperty(ref _rows, value); } }
    public string Title { get { return _title; } set { this.SetProperty(ref _title, value); } }
    public string IconName { get { return _iconName; } set { this.SetProperty(ref _iconName, value); } }
    public ReportsBrowserWrapper(ReportCategory key, IEnumerable<ITemplate> group, PremiumTrialInfoModel premiumTrialInfo)
    {
      Category = key;
      Title = key.ToString();
      Rows = group.ToList();
      var currentPlan = ApplicationPlan.None;
      if (premiumTrialInfo != null && premiumTrialInfo.ActualPlan !=null)
      {
                // The higher of the cow and heifer plans, compared by their byte values, counts as
                // the current plan; with no trial info or no actual plan it stays None.
                currentPlan = (ApplicationPlan)System.Math.Max((byte)premiumTrialInfo.ActualPlan.Cows, (byte)premiumTrialInfo.ActualPlan.Heifers);
      }
      IconName = ReportHelper.GetIconByReportCategory(Category);

      switch (Category)
      {
        case ReportCategory.Health:
          // Health shows the countdown only for plans above None and below Advanced. Since None
          // fails this test, premiumTrialInfo is non-null inside the branch. A null RemainingDays
          // leaves DaysLeft null.
          if (currentPlan > ApplicationPlan.None && currentPlan < ApplicationPlan.Advanced)
          {
            if (premiumTrialInfo.RemainingDays != null)
            {
              DaysLeft = GetDaysLeftText(premiumTrialInfo.RemainingDays.Value);
            }
          }
          
          break;
        case ReportCategory.Group:
          // Group uses YoungStock as its upper bound instead of Advanced and otherwise follows the
          // same rules as Health.
          if (currentPlan > ApplicationPlan.None && currentPlan < ApplicationPlan.YoungStock)
                    {
                        if (premiumTrialInfo.RemainingDays != null)
            {
              DaysLeft = GetDaysLeftText(premiumTrialInfo.RemainingDays.Value);
            }
                    }
          
          break;
        case ReportCategory.Fertility:
          break;
        case ReportCategory.Milk:
          break;
        case ReportCategory.Herd:
          break;
        case ReportCategory.Maintenance:
          break;
        case ReportCategory.Reproduction:
          break;
        case ReportCategory.YoungStock:
          break;
        case ReportCategory.Sorting:
          break;
        case ReportCategory.Null:
          break;
              default:
                  // Logs any category value not listed above.
                  AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak($"Missing ReportCategory {Category}");
                         break;
      }
    }

    private string GetDaysLeftText(int daysLeftNum)
    {
      // Zero days gives the translated ending-today text; otherwise the number comes before the
      // translated label, so 5 gives "5 " followed by the DaysLeft translation.
      if (daysLeftNum == 0)
      {
        return TextSourceValueConverter.Instance.GetTranslation("EndingToday");
      }

      return $"{daysLeftNum} {TextSourceValueConverter.Instance.GetTranslation("DaysLeft")}";
    }
  }
}
