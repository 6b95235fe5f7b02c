/*
 * Presents the manage-sire list as a fragment in the main view model's middle side panel. It hides
 * the action bar, inflates the bound layout and hooks a ReportsAdapter to the swipe-enabled
 * recycler view. The floating action button starts hidden and is only shown once the first global
 * layout pass of the main layout has finished. OnDestroyView drops the root, button and layout
 * references before the base teardown.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using Seldetro.Droid.CustomViews;
using Seldetro.Droid.Views.Frags.Reports.Controls;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("MangeSireListView")]
    public class MangeSireListView :
        BaseFragmentView<ManageSireListViewModel>,
        ViewTreeObserver.IOnGlobalLayoutListener
    {
        private View _rootView;
        private FloatingActionButton _fab;
        private ViewGroup _ainLayout;
        private MvxRecyclerViewWithSwipe _reportMvxRecyclerView;
        private ReportsAdapter _adapter;

        public override View OnCreateView(LayoutInflater inflater,
            ViewGroup container,
            Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBar(true);

            _rootView = this.BindingInflate(Resource.Layout.view_manage_sire, null);

            _ainLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.ainLayout);

            // Registers this fragment as the layout listener, so OnGlobalLayout runs after the
            // layout is first measured and laid out.
            _ainLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            _reportMvxRecyclerView = _rootView.FindViewById<MvxRecyclerViewWithSwipe>(Resource.Id.manageSires);
            // The adapter gets the fragment's own binding context, cast to the Android-specific
            // interface, so its rows inflate and bind through it.
            _adapter = new ReportsAdapter((IMvxAndroidBindingContext)BindingContext);
            _reportMvxRecyclerView.Adapter = _adapter;

            _fab = _rootView.FindViewById<FloatingActionButton>(Resource.Id.union_fab);
            // Kept hidden until OnGlobalLayout makes it visible, so the button does not appear
            // before the layout has settled.
            _fab.Visibility = ViewStates.Gone;

            return _rootView;
        }

        public void OnGlobalLayout()
        {
            // Unregisters at once, because global layout callbacks fire on every later layout
            // pass; without this the button would be re-shown on each pass.
            _ainLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

            _fab.Visibility = ViewStates.Visible;
        }

        public override void OnDestroyView()
        {
            _rootView = null;
            _fab = null;
            _ainLayout = null;
            base.OnDestroyView();
        }
    }
}
