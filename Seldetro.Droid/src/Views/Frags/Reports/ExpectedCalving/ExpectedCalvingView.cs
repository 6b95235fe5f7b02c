/*
 * Shows the expected calving chart and report in a pager whose adapter gets its pages from the
 * view model. The bound SelectedTab moves the pager without animation and marks the matching tab
 * button, so the view model decides which page is shown.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.ExpectedCalving;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Reports.ExpectedCalving
{
    /// <summary>
    /// The expected calving report (42029) from the reports browser: a chart tab and a report tab,
    /// the pages of ViewPagerAdapter in ExpectedCalvingTabs order, switched by the tab buttons.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register(nameof(ExpectedCalvingView))]
    public class ExpectedCalvingView : BaseFragmentView<ExpectedCalvingViewModel>
    {
        private NonSwipeableViewPager _viewPager;
        private View _tabItemGraph, _tabItemReport;
        private ExpectedCalvingTabs _selectedTab;

        public ExpectedCalvingTabs SelectedTab
        {
            get => _selectedTab;
            set
            {
                _selectedTab = value;
                // The enum's numeric value is used as the page position. The setter uses the pager
                // and the tab views, so it must not run before OnCreateView has found them.
                _viewPager.SetCurrentItem((int)value, false);
                // For the two known tabs exactly one button is marked. Any other value clears
                // both.
                _tabItemGraph.Selected = value == ExpectedCalvingTabs.Graph;
                _tabItemReport.Selected = value == ExpectedCalvingTabs.Report;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.ExpectedCalvingView, null);
            _tabItemGraph = view.FindViewById(Resource.Id.btn_tabItem_graph);
            _tabItemReport = view.FindViewById(Resource.Id.btn_tabItem_report);
            _viewPager = view.FindViewById<NonSwipeableViewPager>(Resource.Id.view_pager);
            _viewPager.PagingEnabled = false;
            // This adapter overload takes the view model, unlike GroupChartView's adapter, which
            // is built from a list of views.
            _viewPager.Adapter = new ViewPagerAdapter(ChildFragmentManager, ViewModel);

            var set = this.CreateBindingSet<ExpectedCalvingView, ExpectedCalvingViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            // SelectedTab is bound only after the views are found, because its setter uses them.
            set.Bind(this).For(v => v.SelectedTab).To(vm => vm.SelectedTab);
            set.Apply();

            return view;
        }
    }
}
