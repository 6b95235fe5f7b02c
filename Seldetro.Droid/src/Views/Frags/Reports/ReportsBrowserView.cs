using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Reports;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Reports
{
    /// <summary>
    /// The reports of the farm by category, with the plan's teaser rows; a row opens its report
    /// and a swiped row sets or clears its favourite. The lists are bound in ReportsBrowserView.
    /// A side-menu page like the Dashboard: the root of the content frame, off the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("ReportsBrowserView")]
    public class ReportsBrowserView : BaseFragmentView<ReportsBrowserViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.ReportsBrowserView, null);

            var set = this.CreateBindingSet<ReportsBrowserView, ReportsBrowserViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Apply();

            return view;
        }
    }
}
