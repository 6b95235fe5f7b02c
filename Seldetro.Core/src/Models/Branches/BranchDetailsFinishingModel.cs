/*
 * Finishing branch details built on BaseInfoModel. It adds a localized branch name and a number,
 * and declares its own Id, which hides the inherited one.
 */
using Seldetro.Core.Models.Base;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Branches
{
    public class BranchDetailsFinishingModel : BaseInfoModel
    {
        public int Id { get; set; }

        public DynamicLocalizationModel GroupBranchName { get; set; }

        public int GroupBranchNumber { get; set; }
    }
}
