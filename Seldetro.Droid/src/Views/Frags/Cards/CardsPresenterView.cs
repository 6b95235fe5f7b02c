/*
 * Hosts one card, either a cow card or a group card, in a child fragment container, and lets the
 * user swipe across the toolbar to move between cards. OnCreateView inflates the layout, binds the
 * view's Orientation to the view model, shows the current card through SetFrame, and then writes
 * the device orientation into the view model so the binding can apply it through
 * OnOrientationChanged. The swipe listener is attached in OnResume and torn down in OnPause and
 * OnDestroyView. A swipe computes the neighbouring index, commits a sliding SetFrame and then
 * awaits SetCardVm, while _ignore drops further swipes until that await finishes.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Cards;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.Views.Frags.Cards.CowCards;
using Seldetro.Droid.Views.Frags.Cards.GroupCard;
using System;
using Android.Support.V4.App;
using Seldetro.Core.Infra.ExtensionMethods;

namespace Seldetro.Droid.Views.Frags.Cards
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainLayout, true)]
    [Register("CardsPresenterView")]
    public class CardsPresenterView : BaseFragmentView<CardsPresenterViewModel>
    {
        private ViewGroup _cardToolbar;
        private ViewGroup _cardPlaceholder;
        private ViewGroup _cardfragmentLayout;
        /// <summary>
        /// True while a swipe's SetCardVm is being awaited, so that swipes arriving in that time
        /// are ignored.
        /// </summary>
        private bool _ignore;

        private View _rootView;
        /// <summary>
        /// Created by AddSwipeTouchListener, then disposed and set to null by
        /// RemoveSwipeTouchListener; null means no listener is attached.
        /// </summary>
        private SwipeTouchListener _swipeTouchListener;
        private CoreOrientation _orientation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.CardsPresenterPview, null);

            _cardToolbar = _rootView.FindViewById<ViewGroup>(Resource.Id.CardToolbar);
            _cardPlaceholder = _rootView.FindViewById<ViewGroup>(Resource.Id.CardPlaceholder);
            _cardfragmentLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.CardFragmentLayout);

            AppThemeUtil.AddGradientBackGround(_rootView);

            // The binding has to exist before the orientation is written below, or the Orientation
            // setter and OnOrientationChanged would not run for the initial orientation.
            BindViewModel();

            // With no direction no custom animation is set, so the first card appears without
            // sliding.
            SetFrame();

            ViewModel.Orientation = ViewsHelper.ConvertToCoreOrientation(Resources.Configuration.Orientation);

            return _rootView;
        }

        /// <summary>
        /// Left means the new card slides in from the right and the old one slides out to the left;
        /// Right mirrors this.
        /// </summary>
        private void SetFrame(SwipeDirection direction = SwipeDirection.Non)
        {
            var transaction = ChildFragmentManager.BeginTransaction();

            if (direction == SwipeDirection.Left)
                transaction.SetCustomAnimations(Resource.Animation.slide_in_right, Resource.Animation.slide_out_left, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
            else if (direction == SwipeDirection.Right)
                   transaction.SetCustomAnimations(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, Resource.Animation.slide_in_right, Resource.Animation.slide_out_left);

            // The runtime type of the card view model selects the fragment class; for any other
            // type nothing is committed.
            switch (ViewModel.CardVm)
            {
                case CowCardViewModel _:
                {
                    // A first child fragment of the matching type is reused: it gets the new view
                    // model and is replaced into the container rather than a new fragment being
                    // created.
                    if (!ChildFragmentManager.Fragments.IsNullOrEmpty() && ChildFragmentManager.Fragments[0] is CowCardView cardView)
                    {
                        cardView.ViewModel = (CowCardViewModel)ViewModel.CardVm;
                        // CommitNowAllowingStateLoss runs the transaction synchronously and does
                        // not throw if the host state has already been saved.
                        transaction.Replace(Resource.Id.CardFragmentLayout,cardView).CommitNowAllowingStateLoss();
                        return;
                    }

                    // Otherwise a new CowCardView is built through its parameterless constructor.
                    var cowCardView = Activator.CreateInstance(typeof(CowCardView)) as CowCardView;
                    cowCardView.ViewModel = ViewModel.CardVm as CowCardViewModel;
                    transaction.Replace(Resource.Id.CardFragmentLayout, cowCardView).CommitNowAllowingStateLoss();

                        break;
                    }
                case GroupCardViewModel _:
                    {
                        // Same reuse-or-create logic as the cow case, for GroupCardView.
                        if (!ChildFragmentManager.Fragments.IsNullOrEmpty() && ChildFragmentManager.Fragments[0] is GroupCardView cardView)
                        {
                            cardView.ViewModel = (GroupCardViewModel)ViewModel.CardVm;
                            transaction.Replace(Resource.Id.CardFragmentLayout, cardView).CommitNowAllowingStateLoss();
                            return;
                        }

                        var groupCardView = Activator.CreateInstance(typeof(GroupCardView)) as GroupCardView;
                    groupCardView.ViewModel = ViewModel.CardVm as GroupCardViewModel;
                    transaction.Replace(Resource.Id.CardFragmentLayout, groupCardView).CommitNowAllowingStateLoss();

                        break;
                    }
               
            }
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<CardsPresenterView, CardsPresenterViewModel>();

            // Each change to the view model's Orientation is pushed into this view's Orientation
            // property.
            set.Bind<CardsPresenterView>(this)
                .For(v => v.Orientation)
                .To(vm => vm.Orientation);

            set.Apply();
        }

        public CoreOrientation Orientation
        {
            get => _orientation;
            // The setter runs OnOrientationChanged on every assignment, even when the value is
            // unchanged.
            set
            {
                _orientation = value;
                OnOrientationChanged();
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            AddSwipeTouchListener();
        }

        public override void OnPause()
        {
            base.OnPause();
            RemoveSwipeTouchListener();
        }

        private void AddSwipeTouchListener()
        {
            // Any existing listener is removed first, so repeated resumes never leave two
            // subscriptions or an undisposed listener.
            RemoveSwipeTouchListener();

            if (_cardToolbar == null)
                return;

            _swipeTouchListener = new SwipeTouchListener(Context);
            _swipeTouchListener.SwipeLeft += OnSwipeLeft;
            _swipeTouchListener.SwipeRight += OnSwipeRight;

            _cardToolbar.SetOnTouchListener(_swipeTouchListener);
        }

        /// <summary>
        /// Moves to the previous card. For example, with CurrentIndex 0 newIndex is -1 and the
        /// swipe is ignored.
        /// </summary>
        private async void OnSwipeRight()
        {
            if (_ignore) return;

            var newIndex = ViewModel.CurrentIndex - 1;

            if (newIndex < 0)
                return;

            _ignore = true;

            // The slide transition is committed before the view model moves to the new index.
            SetFrame(SwipeDirection.Right);

            await ViewModel.SetCardVm(newIndex);

            _ignore = false;
        }

        /// <summary>
        /// Moves to the next card. For example, with 5 NavAnimals and CurrentIndex 4, newIndex 5
        /// equals Count and the swipe is ignored.
        /// </summary>
        private async void OnSwipeLeft()
        {
            if (_ignore) return;

            var newIndex = ViewModel.CurrentIndex + 1;

            if (newIndex == ViewModel.NavAnimals.Count)
                return;

            _ignore = true;

            SetFrame(SwipeDirection.Left);

            await ViewModel.SetCardVm(newIndex);
            
            _ignore = false;
        }

        private void RemoveSwipeTouchListener()
        {
            if (_swipeTouchListener == null || _cardToolbar == null)
                return;

            // Handlers are unsubscribed before disposal so that the disposed listener holds no
            // references to this fragment.
            _swipeTouchListener.SwipeLeft -= OnSwipeLeft;
            _swipeTouchListener.SwipeRight -= OnSwipeRight;

            _cardToolbar.SetOnTouchListener(null);

            _swipeTouchListener.Dispose();
            _swipeTouchListener = null;
        }

        /// <summary>
        /// Portrait uses a top margin of 10, a visible card toolbar, the action bar and an unlocked
        /// drawer. Landscape uses margin 0, hides both bars and locks the drawer closed. Any other
        /// value leaves visibility alone, but the three margins are still reset to 0.
        /// </summary>
        private void OnOrientationChanged()
        {
            int topMargin = 0;

            switch (Orientation)
            {
                case CoreOrientation.Portrait:
                    topMargin = 10;

                    _cardToolbar.Visibility = ViewStates.Visible;
                    ParentActivity.SupportActionBar.Show();
                    ParentActivity.SetDrawerLockMode((int)DrawerState.Unlocked);
                    break;
                case CoreOrientation.Landscape:
                    topMargin = 0;

                    _cardToolbar.Visibility = ViewStates.Gone;
                    ParentActivity.SupportActionBar.Hide();
                    ParentActivity.SetDrawerLockMode((int)DrawerState.LockedClosed);
                    break;
            }

            //Set _cardPlaceholder Margin
            AppThemeUtil.SetMargin(_cardPlaceholder,top: topMargin);
            //Set _cardfragmentLayout Margin
            AppThemeUtil.SetMargin(_cardfragmentLayout,topMargin);
            //Set _cardToolbar Margin
            AppThemeUtil.SetMargin(_cardToolbar, topMargin);

        }

        public override void OnDestroyView()
        {
            // The listener is detached while _cardToolbar is still set, before base teardown.
            RemoveSwipeTouchListener();
            base.OnDestroyView();
        }
    }

}
