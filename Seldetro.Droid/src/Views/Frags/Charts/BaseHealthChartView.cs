/*
 * Adds a legend toggle to cow chart zooming: after the base updates the date axis, a scale of 10
 * or more turns the view model's legend on and anything below turns it off.
 */
using Android.Graphics;
using AndroidX.ConstraintLayout.Widget;
using Seldetro.Core.Interfaces;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags.Charts.Controls;
using Com.Syncfusion.Charts;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Charts
{
    public abstract class BaseHealthChartView : BaseCowChartView
    {
        public override void ChangeZoom(float p0, float p1, ChartAxis p2)
        {
            base.ChangeZoom(p0, p1, p2);
            // At 9.5 the legend is hidden; at exactly 10 it is shown.
            if (p0 >= 10f)
                ShowBarSeries();
            else
                HideBarSeries();
        }

        public void ShowBarSeries()
        {
            ChartVm.SetLegend(true);
        }

        public void HideBarSeries()
        {
            ChartVm.SetLegend(false);
        }
    }
}
