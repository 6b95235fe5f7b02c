/*
 * Inflates the chart tab and places the expected calving chart fragment from ViewFactory into
 * main_chart_layout. It goes through the child fragment manager, so the chart is managed as a
 * child of this fragment.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.ExpectedCalving.Chart;
using Seldetro.Droid.Helpers;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Reports.ExpectedCalving
{
    /// <summary>
    /// Chart tab of the expected calving screen; the chart itself is an inner chart fragment
    /// placed in main_chart_layout.
    /// </summary>
    public class ExpectedCalvingChartView : BaseFragmentView<ExpectedCalvingChartViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.ExpectedCalvingChartView, null);

            var chartView = ViewFactory.CreateGraphView(GraphType.ExpectedCalving, ViewModel);
            // Replace swaps out any chart already in the container, so a recreated view does not
            // stack charts.
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.main_chart_layout, chartView)
                .Commit();

            return _rootView;
        }

        public override void OnDestroyView()
        {
            // The root view is released when the view is destroyed, while the fragment itself may
            // stay alive.
            _rootView = null;
            base.OnDestroyView();
        }
    }
}
