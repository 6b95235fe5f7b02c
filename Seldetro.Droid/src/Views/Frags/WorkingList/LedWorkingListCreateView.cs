/*
 * Fragment for LedWorkingListCreateViewModel, placed in MainViewModel's content frame and added to
 * the back stack. OnCreateView inflates the bound layout first. It then binds two properties the
 * fragment inherits, Title and CurrentDialogViewModel, to the view model, so the fragment follows
 * the view model's changes.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.WorkingList
{
    /// <summary>
    /// Creating or editing an LED task, over the working lists in MainViewModel's content frame;
    /// back returns to them.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register(nameof(LedWorkingListCreateView))]
    public class LedWorkingListCreateView : DialogHostFragmentView<LedWorkingListCreateViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.LedWorkingListCreateView, null);

            // The set binds the fragment object itself rather than a widget of the layout, so
            // these bindings work alongside the layout's own bindings.
            var set = this.CreateBindingSet<LedWorkingListCreateView, LedWorkingListCreateViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);
            // None of the set's bindings takes effect until Apply runs.
            set.Apply();

            return view;
        }
    }
}
