/*
 * Abstract report fragment that inflates the layout given by ResId with MvvmCross binding and
 * attaches ReportsAdapter to a swipe-enabled recycler view. It binds the title, the swipe-close
 * flag, the init flag and the dialog view-model. On each orientation change it switches the report
 * between Short (portrait) and Long (landscape) and hides the action bar in landscape. While the
 * fragment is resumed the activity follows user rotation; on pause it is locked back to portrait
 * and the report returns to Short.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.ViewModels.Reports;
using Seldetro.Droid.CustomViews;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross;
using Seldetro.Droid.Views.Frags.Reports.Controls;

namespace Seldetro.Droid.Views.Frags
{
    public abstract class BaseReportSingleFragment<T> : DialogHostFragmentView<T> where T : BaseReportsViewModel
    {
        private MvxRecyclerViewWithSwipe _reportMvxRecyclerView;
        private bool _closeSwipe;

        protected abstract int ResId { get; }

        protected View CurrentRootView { get; private set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view returned by the base call is not used, but the base lifecycle work still
            // runs.
            base.OnCreateView(inflater, container, savedInstanceState);

            CurrentRootView = this.BindingInflate(ResId, null);

            // Every layout named by ResId must contain this recycler id, or the adapter assignment
            // on the next line fails.
            _reportMvxRecyclerView = CurrentRootView.FindViewById<MvxRecyclerViewWithSwipe>(Resource.Id.Reports_MvxRecyclerView);
            _reportMvxRecyclerView.Adapter = new ReportsAdapter((IMvxAndroidBindingContext)BindingContext);

            BindViewModel();

            return CurrentRootView;
        }

        /// <summary>
        /// Overrides that do not call the base lose these four bindings.
        /// </summary>
        protected virtual void BindViewModel()
        {
            MvxFluentBindingDescriptionSet<BaseFragmentView<T>, T> set = this.CreateBindingSet<BaseFragmentView<T>, T>();
            
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.CloseSwipe).To(vm => vm.CloseSwipe);
            set.Bind(this).For(v => v.ViewModelInitialize).To(vm => vm.ViewModelInitialize);
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.BreedingWindowDialogViewModel);
            // Nothing is bound until Apply runs; later changes in the view-model then flow into
            // the fragment's properties.
            set.Apply();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            ChangeOrientation(newConfig.Orientation);
            // Each rotation is also reported as an analytics event named by the new orientation.
            Mvx.IoCProvider.Resolve<IAnalyticService>().TrackEvent("report_orientation_change", newConfig.Orientation.ToString());
        }

        protected virtual void ChangeOrientation(Android.Content.Res.Orientation orientation)
        {
            // Only Portrait maps to Short. Landscape, Square and Undefined all fall through to
            // Long, and the action bar is hidden for them.
            var reportType = ReportType.Long;
            var isPortrait = orientation == Android.Content.Res.Orientation.Portrait;
            if (isPortrait)
            {
                reportType = ReportType.Short;
            }
            
            ParentActivity.HideActionBar(!isPortrait);

            // Reloading is skipped when the display type already matches, so repeated callbacks
            // with the same orientation do nothing.
            if (ViewModel.ReportDisplayType != reportType)
            {
                ViewModel.ChangeDisplayType(reportType);
            }
        }

        public override void OnResume()
        {
            // User-controlled rotation is allowed before base.OnResume, then the current
            // orientation is applied at once.
            ParentActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.User;
            base.OnResume();

            ChangeOrientation(ParentActivity.Resources.Configuration.Orientation);
        }

        public override void OnPause()
        {
            // The activity is locked to portrait and the Short layout with the action bar is
            // restored, so the next screen does not inherit the landscape state.
            ParentActivity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            base.OnPause();

            ChangeOrientation(Android.Content.Res.Orientation.Portrait);
        }

        /// <summary>
        /// Binding target: true closes any open swipe row, while false is only stored. Before the
        /// view is created the recycler is null and the call is skipped.
        /// </summary>
        public bool CloseSwipe
        {
            get => _closeSwipe;
            set
            {
                _closeSwipe = value;
                if (_closeSwipe)
                {
                    _reportMvxRecyclerView?.CloseSwipe();
                }
            }
        }
    }
}
