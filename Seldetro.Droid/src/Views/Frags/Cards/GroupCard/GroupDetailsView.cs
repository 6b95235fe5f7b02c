/*
 * Connects the group details swipe list to its surroundings. Opening a swipe row closes the
 * activity's search bar, and opening search closes any open swipe row. Entry focus in the list
 * hides or shows the parent card's tabs. The view model's current dialog is bound to the dialog
 * host base. The two event handlers are detached in OnDestroyView.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using Seldetro.Droid.CustomControls.Swipe;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard
{
    /// <summary>
    /// Details page of the group card: the group's properties in a swipe list, closed when search
    /// opens, with the dialogs the view model asks for.
    /// </summary>
    public class GroupDetailsView : DialogHostFragmentView<GroupDetailsViewModel>
    {
        private View _rootView;
        private SwipeLinearLayout _swipeList;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.GroupDetailsView, null);

            _swipeList = _rootView.FindViewById<SwipeLinearLayout>(Resource.Id.swipeContainer);
            _swipeList.ControlOpen += SwipeListOnControlOpen;
            // Assigned rather than added, so it replaces any earlier callback and is not detached
            // in OnDestroyView.
            _swipeList.ControlEntryFocusChanged = SwipeListControlEntryFocusChanged;
            // The activity's event is detached in OnDestroyView, and each OnCreateView attaches it
            // again.
            ParentActivity.SearchOpen += ParentActivityOnSearchOpen;

            BindViewModel();

            return _rootView;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<GroupDetailsView, GroupDetailsViewModel>();
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);
            set.Apply();
        }

        private void SwipeListOnControlOpen(bool isOpen)
        {
            if (isOpen && ParentActivity.IsSearchOpen)
            {
                ParentActivity.CloseSearchBar();
            }
        }

        private void SwipeListControlEntryFocusChanged(bool focused)
        {
            // The card's tabs are hidden while an entry in the list has focus.
            if (ParentFragment is GroupCardView groupCardView)
            {
                groupCardView.SetTabsVisibility(!focused);
            }
        }

        private void ParentActivityOnSearchOpen(bool isOpen)
        {
            if (isOpen)
            {
                // Only opening search closes the swipe. Closing search leaves the list as it is.
                _swipeList?.CloseSwipe();
            }
        }

        public override void OnDestroyView()
        {
            _swipeList.ControlOpen -= SwipeListOnControlOpen;
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;

            _rootView = null;
            _swipeList = null;
            base.OnDestroyView();
        }
    }
}
