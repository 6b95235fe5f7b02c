/*
 * Rumination consistency chart. Layout, series and thresholds come from BaseGroupConsistencyView,
 * annotations come from the view model, and the zoom override replaces the base's 0.8-scaled first
 * view.
 */
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Droid.Views.Frags.Charts.Controls;

namespace Seldetro.Droid.Views.Frags.Charts.GroupCharts
{
    public class RuminationConsistencyView : BaseGroupConsistencyView
    {
        public override GraphType GraphType => GraphType.RoutineRuminationConsistency;

        protected override async Task AddAnnotations()
        {
            await InitAnnotations(ChartVm.AnnotationWrappers.Value, true)
                          .ConfigureAwait(continueOnCapturedContext: false);
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var zoomBehavior = base.AddPanAndZoomBehavior();
            // Set after the base call, so this half-range view from the midpoint replaces the
            // base's scaled 180-day window.
            Chart.PrimaryAxis.ZoomFactor = 0.50;
            Chart.PrimaryAxis.ZoomPosition = 0.50;
            return zoomBehavior;
        }
    }
}
