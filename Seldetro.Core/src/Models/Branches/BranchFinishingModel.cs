/*
 * Plain finishing branch record: id, branch name as a string, and branch number.
 */
namespace Seldetro.Core.Models.Branches
{
    public class BranchFinishingModel
    {
        public int Id { get; set; }

        public string GroupBranchName { get; set; }

        public int GroupBranchNumber { get; set; }
    }
}
