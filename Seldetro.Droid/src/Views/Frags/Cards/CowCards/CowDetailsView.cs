/*
 * Shows a cow's details in a swipe container and keeps that container in step with its
 * surroundings. The bound DisabledView flag turns the enabled state of the whole view tree on or
 * off. Opening a swipe control closes the parent activity's search bar, opening the search bar
 * closes the swipe, and focus on an entry hides the tabs of a parent CowCardView. The two event
 * subscriptions made in OnCreateView are undone in OnDestroyView.
 */
using Android.Views;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Cards.CowCards
{
    public class CowDetailsView : BaseFragmentView<CowDetailsViewModel>
    {
        public bool DisabledView
        {
            get => _disabledView;

            set
            {
                // Repeating the current value does nothing, so the tree is walked only when the
                // value changes.
                if (_disabledView == value)
                {
                    return;
                }

                _disabledView = value;

                // Without an inflated view the value is only stored and is not applied to any
                // tree.
                if (_rootView == null)
                {
                    return;
                }

                TreeHelper.EnableDisableViewGroup(_rootView as ViewGroup, !DisabledView);
            }
        }

        private View _rootView;

        private SwipeLinearLayout _swipeList;
        private bool _disabledView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.cow_details_layout, null);
            
            _swipeList = _rootView.FindViewById<SwipeLinearLayout>(Resource.Id.swipeContainer);
            _swipeList.ControlOpen += SwipeListOnControlOpen;
            // This is assigned rather than added, so it replaces whatever focus handler the
            // container held.
            _swipeList.ControlEntryFocusChanged = SwipeListControlEntryFocusChanged;
            ParentActivity.SearchOpen += ParentActivityOnSearchOpen;
            
            BindViewModel();

            return _rootView;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<CowDetailsView,
                CowDetailsViewModel>();
            set.Bind(this).For(v => v.DisabledView).To(vm => vm.DisabledView);
            set.Apply();
        }

        private void SwipeListOnControlOpen(bool isOpen)
        {
            // The bar is closed only when a swipe opens while the search bar is shown; a closing
            // swipe does nothing.
            if (isOpen && ParentActivity.IsSearchOpen)
            {
                ParentActivity.CloseSearchBar();
            }
        }

        private void SwipeListControlEntryFocusChanged(bool focused)
        {
            // Gaining focus hides the parent card's tabs and losing it shows them again; under any
            // other parent nothing happens.
            if (ParentFragment is CowCardView cowCardView)
            {
                cowCardView.SetTabsVisibility(!focused);
            }
        }
        
        private void ParentActivityOnSearchOpen(bool isOpen)
        {
            if (isOpen)
            {
                Close();
            }
        }

        public void Close()
        {
            // Does nothing once OnDestroyView has cleared the container.
            _swipeList?.CloseSwipe();
        }

        public override void OnDestroyView()
        {
            // These unsubscriptions mirror OnCreateView; without them each new view would add
            // another handler to the activity's event, and the old handler would keep this
            // fragment reachable.
            _swipeList.ControlOpen -= SwipeListOnControlOpen;
            ParentActivity.SearchOpen -= ParentActivityOnSearchOpen;
            
            // The view references are dropped so the fragment does not hold a destroyed view tree,
            // and the state goes back to that of a newly inflated tree, so binding applies the
            // view model's value to the next one.
            _rootView = null;
            _disabledView = false;
            _swipeList = null;
            base.OnDestroyView();
        }
    }
}
