/*
 * Group summary model; its empty constructor adds nothing to BaseInfoModel.
 */
using Seldetro.Core.Models.Base;

namespace Seldetro.Core.Models.Group
{
    public class GroupInfoModel : BaseInfoModel
    {
        public GroupInfoModel()
        {
        }
    }
}
