using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Setup.Filters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Setup
{
    /// <summary>
    /// Sort setup of a report list: the sortable columns, the direction, and the toolbar's cancel,
    /// apply and save-preferences buttons; all bound in SortView.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("SortView")]
    public class SortView : BaseFragmentView<SortViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.SortView, null);

            var set = this.CreateBindingSet<SortView, SortViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.ToolbarWrapper.Title);
            set.Apply();

            return view;
        }
    }
}
