/*
 * Abstract base for the summary fields shared by the group and branch info models: identity, group
 * and branch names, animal counts, integer averages and a culled flag. All are plain
 * auto-properties with no validation or defaults beyond the type defaults.
 */
namespace Seldetro.Core.Models.Base
{
    public abstract class BaseInfoModel
    {
        public string AnimalId { get; set; }

        public int Id { get; set; }

        public int GroupNumber { get; set; }

        public string GroupName { get; set; }

        public string BranchName { get; set; }

        public int NumberOfAnimals { get; set; }

        public int TotalRenrevelTag { get; set; }

        public int AverageLactationNumber { get; set; }

        public int AverageDaysPregnant { get; set; }

        public int PercentagePregnant { get; set; }

        public int AverageDimAge { get; set; }

        public bool IsCulled { get; set; }
    }
}
