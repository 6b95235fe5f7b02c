using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Reports;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Reports
{
    /// <summary>
    /// A single report: opened from the Dashboard or the reports browser, and shown as a page,
    /// e.g. the report tab of the expected calving screen. Its options menu holds the view
    /// model's setup menus (share as PDF, turn the LED on).
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("ReportsView")]
    public class ReportsView : BaseReportSingleFragment<ReportsViewModel>
    {
        protected override int ResId => Resource.Layout.ReportsView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            HasOptionsMenu = true;
            return view;
        }

        /// <summary>
        /// The setup menus are built in Initialize, so the menu is rebuilt once it is done.
        /// </summary>
        protected override void ViewModelInitialized()
        {
            Activity?.InvalidateOptionsMenu();
        }

        /// <summary>
        /// One item per setup menu; its order is its index in the list.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            var setupMenus = ViewModel?.LedSetupMenus;
            for (var i = 0; i < (setupMenus?.Count ?? 0); i++)
            {
                menu.Add(0, Resource.Id.share_report, i, setupMenus[i].Title);
            }

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var setupMenu = item.ItemId == Resource.Id.share_report ? ViewModel?.LedSetupMenus?.ElementAtOrDefault(item.Order) : null;
            if (setupMenu == null)
            {
                return base.OnOptionsItemSelected(item);
            }

            // The LED command takes the report id; the share command takes none.
            setupMenu.Command?.Execute(ViewModel.ReportId);
            return true;
        }
    }
}
