/*
 * Animal list screen in MainViewModel's content frame. On top of the shared report list fragment,
 * it binds whether the action list is open to the view model.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AnimalList;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.AnimalList
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("AnimalListView")]
    public class AnimalListView : BaseReportListFragment<AnimalListViewModel>
    {
        private bool _isActionListOpen;

        protected override int ResId => Resource.Layout.AnimalListView;

        /// <summary>
        /// Once the action list has opened or closed, the view model may toggle it again.
        /// </summary>
        public bool IsActionListOpen
        {
            get => _isActionListOpen;
            set
            {
                _isActionListOpen = value;
                // ViewModel can be null before the fragment is bound, so the flag is cleared only
                // once a view model exists.
                if (ViewModel != null)
                    ViewModel.IgnoreOpenActionList = false;
            }
        }

        protected override void BindViewModel()
        {
            // The base bindings are applied first, and then this set adds the action list state.
            base.BindViewModel();

            var set = this.CreateBindingSet<AnimalListView, AnimalListViewModel>();
            set.Bind(this).For(v => v.IsActionListOpen).To(vm => vm.IsActionListOpen);
            set.Apply();
        }
    }
}
