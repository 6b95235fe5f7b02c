/*
 * Hosts the add-cow wizard as a fragment. It inflates a layout holding a non-swipeable pager and
 * puts the two step fragments into it. Both steps get the same DataContext, so every step binds to
 * one AddCowViewModel. Page changes come from the view model: its SelectedStage is bound to this
 * view, and each new value scrolls the pager to the page with that index.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AddEntity.Animal;
using Seldetro.Core.ViewModels.AddEntity.Group;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.CustomViews;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddCow
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, AddToBackStack = true, PopBackStackImmediateFlag = MvxPopBackStack.Inclusive)]
    [Register("AddCowView")]
    public class AddCowView : BaseFragmentView<AddCowViewModel>
    {
        private View _rootView;
        private NonSwipeableViewPager _viewPager;
        private ViewPagerAdapter _adapter;
        private WizardStage _selectedStage;

        public WizardStage SelectedStage
        {
            get => _selectedStage; set
            {
                _selectedStage = value;
                // The enum's integer value is used as the page index, so WizardStage values must
                // follow the adapter's order: 0 for stage 1 and 1 for stage 2. The scroll is
                // animated.
                _viewPager.SetCurrentItem((int)_selectedStage, true);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity.HideActionBar(true);

            _rootView = this.BindingInflate(Resource.Layout.add_cow_fragment_view, null);

            // Must run before BindViewModel, because the binding sets SelectedStage and its setter
            // uses _viewPager.
            InitPager();

            BindViewModel();

            return _rootView;
        }

        private void InitPager()
        {
            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.viewpager);
            _viewPager.PagingEnabled = false;
            // With state saving off, the pager does not restore its old page; the page comes from
            // the SelectedStage binding instead.
            _viewPager.SaveEnabled = false;

            // ChildFragmentManager is used because the steps are fragments nested inside this one.
            _adapter = new ViewPagerAdapter(ChildFragmentManager, new List<MvxFragment>
            {
                new AddCowStage1View()
                {
                    // Sharing the DataContext is what lets AddCowStageBase cast ViewModel to
                    // AddCowViewModel and read the same ErrorsList on both pages.
                    DataContext = DataContext
                },

                new AddCowStage2View()
                {
                    DataContext = DataContext
                },

            });

            _viewPager.Adapter = _adapter;
        }

        private void BindViewModel()
        {
            var set = this.CreateBindingSet<AddCowView, AddCowViewModel>();

            set.Bind(this).For(v => v.SelectedStage).To(vm => vm.SelectedStage);

            set.Apply();
        }
    }
}
