/*
 * A pager control that shows milking effectiveness KPI pages and switches between them from the
 * bound view model. Nothing happens until the view model reports that it is initialized. At that
 * point an adapter is built from the current top activity's support fragment manager, and after
 * that each SelectedKpi change resizes the pager and jumps to the matching page. The pager's
 * height depends on the selected tab type and is read from dimension resources.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.ViewModels;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.MilkingEffectiveness
{
    public class MilkingEffectivenessKpiControl : MvxFrameControl
    {
        NonSwipeableViewPager _pager;
        ViewPagerAdapter _viewPagerAdapter;

        Core.Enums.MilkingEffectivenessTabType _selectedKpi;
        bool _vmInitialized;

        public bool IsExpanded { get; set; }

        public Core.Enums.MilkingEffectivenessTabType SelectedKpi
        {
            get => _selectedKpi;
            set
            {
                // A value that arrives before initialization is dropped rather than stored, so
                // _selectedKpi keeps its earlier value.
                if (!VmInitialized)
                {
                    return;
                }

                _selectedKpi = value;
                ChangeLayoutHeight();
                // The enum's numeric value is used as the page index, so the enum's order must
                // match the adapter's page order. Passing false jumps to the page without
                // animation.
                _pager.SetCurrentItem((int)_selectedKpi, false);
            }
        }

        public bool VmInitialized
        {
            get => _vmInitialized;
            set
            {
                _vmInitialized = value;

                if (_vmInitialized)
                {
                    // Each time this is set to true, a new adapter is built and the previous one
                    // is replaced.
                    SetAdapter();
                }
            }
        }

        MilkingEffectivenessViewModel VM => DataContext as MilkingEffectivenessViewModel;

        public MilkingEffectivenessKpiControl(Context context, IAttributeSet attrs) : this(
            MvxAttributeHelpers.ReadTemplateId(context, attrs), context, attrs)
        {
        }

        public MilkingEffectivenessKpiControl(int templateId, Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            this.DelayBind(() =>
            {
                if (Content == null)
                {
                    CreateView();
                }
            });
        }

        protected MilkingEffectivenessKpiControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        void CreateView()
        {
            Content = AndroidBindingContext.BindingInflate(Resource.Layout.control_milking_effectiveness_kpi, this);
            _pager = FindViewById<NonSwipeableViewPager>(Resource.Id.pager);

            BindViewModel();
            // At this point SelectedKpi may still be the enum's default value, so this sets an
            // initial height before any tab has been chosen.
            ChangeLayoutHeight();
        }
        
        void BindViewModel()
        {
            var set = this.CreateBindingSet<MilkingEffectivenessKpiControl, MilkingEffectivenessViewModel>();
        
			set.Bind<MilkingEffectivenessKpiControl>(this).For(v => v.VmInitialized).To(vm => vm.ViewModelInitialize);
			set.Bind<MilkingEffectivenessKpiControl>(this).For(v => v.IsExpanded).To(vm => vm.MilkingKpiWrapper.IsExpanded);
			set.Bind<MilkingEffectivenessKpiControl>(this).For(v => v.SelectedKpi).To(vm => vm.MilkingKpiWrapper.SelectedKpi);
			set.Apply();
		}

        void ChangeLayoutHeight()
        {
            // GetDimension returns pixels as a float, and the cast truncates it, so 180.7 becomes
            // 180.
            var height = (int)Resources.GetDimension(GetCurrentHeight(SelectedKpi));
            var layoutParams = _pager.LayoutParameters;
            layoutParams.Height = height;

            _pager.LayoutParameters = layoutParams;
        }

        void SetAdapter()
        {
            // The fragment manager is taken from the activity currently on top, which must be an
            // MvxAppCompatActivity for this to be non-null.
            var supportManager = (Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity as MvxAppCompatActivity)?.SupportFragmentManager;

            // If this exits early, no adapter exists until VmInitialized is set to true again.
            if (supportManager == null || VM.AbnormalMilkingWrapper == null)
            {
                return;
            }

            _pager.PagingEnabled = false;
            _viewPagerAdapter = new ViewPagerAdapter(supportManager, VM);
            // Setting the limit to the page count keeps every page alive, so switching tabs does
            // not recreate the fragments. Math.Max keeps the value from going below zero.
            _pager.OffscreenPageLimit = Math.Max(_viewPagerAdapter.Count, 0);
            _pager.Adapter = _viewPagerAdapter;
            // This applies a selection that was made before the adapter existed.
            _pager.SetCurrentItem((int)SelectedKpi, false);
        }
        
        int GetCurrentHeight(MilkingEffectivenessTabType type)
        {
            switch (type)
            {
                case MilkingEffectivenessTabType.Milk:
                    return Resource.Dimension.milking_effectiveness_control_height;
                case MilkingEffectivenessTabType.Cows:
                    return Resource.Dimension.milking_effectiveness_control_cow_type_height;
                // Only Milk and Cows have a height, so adding any other tab type makes
                // ChangeLayoutHeight throw.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
