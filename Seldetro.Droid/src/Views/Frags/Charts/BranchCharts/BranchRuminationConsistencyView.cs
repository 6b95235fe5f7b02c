/*
 * Reuses the group consistency chart for branches, choosing the branch consistency graph type and
 * returning an already completed task so no annotations are added.
 */
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart.Enums;

namespace Seldetro.Droid.Views.Frags.Charts.BranchCharts
{
    public class BranchRuminationConsistencyView : BaseGroupConsistencyView
    {
        public override GraphType GraphType => GraphType.BranchConsistencyGraph;

        /// <summary>
        /// This chart shows no annotations.
        /// </summary>
        protected override Task AddAnnotations()
        {
            return Task.CompletedTask;
        }
    }
}
