/*
 * Finishing variant of the group daily heat-stress setup; its series adds nothing to
 * GroupDailyHeatStressSetupSeries.
 */
namespace Seldetro.Core.Models.Chart.Setup.Group
{
    public class FinishingGroupDailyHeatStressSetupModel : BaseSetupModel
    {
        public FinishingGroupDailyHeatStressSetupSeries Series { get; set; }
    }

    public class FinishingGroupDailyHeatStressSetupSeries: GroupDailyHeatStressSetupSeries
    {
    }
}
