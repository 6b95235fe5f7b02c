namespace Seldetro.Core.Models.Chart.Setup.Branch
{
    /// <summary>
    /// Rumination consistency chart setup for a branch.
    /// </summary>
    public class BranchRuminationConsistencySetupModel:BaseSetupModel
    {
        public BranchRuminationConsistencySetupSeries Series { get; set; }
    }

    /// <summary>
    /// Holds averages and variability, both direct and by daily summary. Null series are written as
    /// null.
    /// </summary>
    public class BranchRuminationConsistencySetupSeries
    {
        /// <summary>
        /// Average Daily Rumination
        /// </summary>
        public SetupInfoModel AverageDailyRumination { get; set; }

        /// <summary>
        /// Variability Of Daily Rumination
        /// </summary>
        public SetupInfoModel VariabilityOfDailyRumination { get; set; }

        /// <summary>
        /// Average Daily Rumination By Daily Summary Calculation
        /// </summary>
        public SetupInfoModel AverageDailyRuminationByDailySummaryCalculation { get; set; }

        /// <summary>
        /// Group Rumination Variability By Daily Summary Calculation
        /// </summary>
        public SetupInfoModel GroupRuminationVariabilityByDailySummaryCalculation { get; set; }
    }
}
