/*
 * Finishing group metadata whose branches are localization models rather than the nullable Branch
 * values used for breeding.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Branches;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group.Finishing
{
    public class GroupsDetailsFinishingModel : BaseGroupsDetailsModel
    {
        public List<DynamicLocalizationModel> Branches { get; set; }
    }
}
