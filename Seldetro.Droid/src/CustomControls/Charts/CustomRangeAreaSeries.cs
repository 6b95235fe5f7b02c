using Android.Views;
using Com.Syncfusion.Charts;

namespace Seldetro.Droid.CustomControls.Charts
{
    /// <summary>
    /// Range area series drawn like CustomAreaSeries, with a software layer.
    /// </summary>
    public class CustomRangeAreaSeries : RangeAreaSeries
    {
        protected override SeriesRenderer GetView()
        {
            var view = new SeriesRenderer(Chart.Context);
            view.SetLayerType(LayerType.Software, null);
            return view;
        }
    }
}
