using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags
{
    /// <summary>
    /// Home page in MainViewModel's content_frame: the favourite reports and the KPI of each
    /// report category; the lists and their taps are bound in frag_dashboard. It is the root of
    /// the content frame, so it stays off the back stack and the drawer stays available.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("DashboardView")]
    public class DashboardView : BaseFragmentView<DashboardViewModel>
    {
        private View _rootView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBar(false);
            _rootView = this.BindingInflate(Resource.Layout.frag_dashboard, null);

            BindViewModel();
            return _rootView;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<DashboardView, DashboardViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Apply();
        }
    }
}
