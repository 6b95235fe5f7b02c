/*
 * Finishing group consistency chart. Layout, series, thresholds and the 0.8-scaled first view come
 * from BaseGroupConsistencyView; this type only sets the graph type and loads the view model's
 * annotations.
 */
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class FinishingGroupConsistencyView : BaseGroupConsistencyView
    {
        public override GraphType GraphType => GraphType.FinishingGroupConsistencyGraph;

        protected override async Task AddAnnotations()
        {
            await InitAnnotations(ChartVm.AnnotationWrappers.Value, true)
                          .ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
