/*
 * Breeding group edit model that adds only a heat index threshold.
 */
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Group.Breeding
{
    public class GroupEditBreedingModel : BaseGroupEditModel
    {
        public int HeatIndexThreshold { get; set; }
    }
}
