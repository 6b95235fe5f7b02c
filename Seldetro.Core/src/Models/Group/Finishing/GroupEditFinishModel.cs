/*
 * Finishing group edit model that adds nothing to BaseGroupEditModel.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group.Finishing
{
    public class GroupEditFinishModel : BaseGroupEditModel
    {
    }
}
