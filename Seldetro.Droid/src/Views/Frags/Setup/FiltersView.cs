using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Setup.Filters;
using Seldetro.Droid.CustomControls.Dialogs;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Setup
{
    /// <summary>
    /// Filter setup of a report list: the filterable columns with their chosen values, and the
    /// toolbar's cancel and apply buttons. Picking a column opens the filter dialog of its type.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("FiltersView")]
    public class FiltersView : BaseFragmentView<FiltersViewModel>
    {
        private DailogFilter _dialog;
        private BaseFilterDailogViewModel _filterDialogViewModel;

        /// <summary>
        /// A non-null value replaces the open dialog with a new one for that view model.
        /// </summary>
        public BaseFilterDailogViewModel FilterDialogViewModel
        {
            get => _filterDialogViewModel;
            set
            {
                _filterDialogViewModel = value;
                if (_filterDialogViewModel == null)
                    return;

                if (_dialog?.IsShow == true)
                    _dialog.Dismiss();
                _dialog = new DailogFilter { ViewModel = _filterDialogViewModel };
                _dialog.Show(FragmentManager.BeginTransaction(), nameof(DailogFilter));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.FiltersView, null);

            var set = this.CreateBindingSet<FiltersView, FiltersViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.ToolbarWrapper.Title);
            set.Bind(this).For(v => v.FilterDialogViewModel).To(vm => vm.FilterDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
