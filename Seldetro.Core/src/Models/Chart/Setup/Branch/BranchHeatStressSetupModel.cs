namespace Seldetro.Core.Models.Chart.Setup.Branch
{
    /// <summary>
    /// Heat stress chart setup for a branch.
    /// </summary>
    public class BranchHeatStressSetupModel:BaseSetupModel
    {
        public BranchHeatStressSetupSeries Series { get; set; }
    }

    /// <summary>
    /// No JsonProperty settings here, so null series are written as null.
    /// </summary>
    public class BranchHeatStressSetupSeries
    {
        /// <summary>
        /// Average Daily Rumination
        /// </summary>
        public SetupInfoModel AverageDailyRumination { get; set; }

        /// <summary>
        /// Average Daily Eating
        /// </summary>
        public SetupInfoModel AverageDailyEating { get; set; }

        /// <summary>
        /// Average Daily Panting
        /// </summary>
        public SetupInfoModel AverageDailyPanting { get; set; }
    }
}
