/*
 * A collapsible list item that inflates its layout the first time a data context arrives, binds
 * its IsExpanded property to the wrapper and resizes two child views to match. When the item
 * expands, the separator becomes thicker and the cow list is given a fixed pixel height of cow
 * count times the item dimension. When it collapses, the separator goes back to one pixel and the
 * list height is left unchanged. The views must be found before the binding is applied, because
 * applying it can push IsExpanded at once and run the setter.
 */
using System;
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Support.Constraints;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.Views;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.MilkingEffectiveness
{
    public class AbnormalMilkingItemControl : MvxFrameControl
    {
        bool _isExpanded;
        MvxListView _cowListView;
        View _separator;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // The separator is resized on both expand and collapse, but the list is only
                // resized when expanding.
                _isExpanded = value;
                ChangeLineHeight();

                if (_isExpanded)
                {
                    CheckListViewLayoutHeight();
                }
            }
        }

        AbnormalMilkingItemWrapper Vm => DataContext as AbnormalMilkingItemWrapper;

        /// <summary>
        /// Reads the template id from the XML attributes and chains to the main constructor.
        /// </summary>
        public AbnormalMilkingItemControl(Context context, IAttributeSet attrs) : this(
            MvxAttributeHelpers.ReadTemplateId(context, attrs), context, attrs)
        {
        }

        public AbnormalMilkingItemControl(int templateId, Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
            // DelayBind runs once a data context is available, and the null Content check makes
            // sure the layout is inflated only once even if binding runs again.
            this.DelayBind(() =>
            {
                if (Content == null)
                {
                    CreateView();
                }
            });
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java peer, and it does not
        /// inflate anything.
        /// </summary>
        protected AbnormalMilkingItemControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,
            transfer)
        {
        }

        void CreateView()
        {
            Content = AndroidBindingContext.BindingInflate(Resource.Layout.control_abnormal_milking_item, this);

            _cowListView = FindViewById<MvxListView>(Resource.Id.cow_list_view);
            _separator = FindViewById<View>(Resource.Id.line);

            // BindViewModel runs after both FindViewById calls so that the IsExpanded setter finds
            // _separator and _cowListView already assigned.
            BindViewModel();
            SetListHeight();
        }

        void SetListHeight()
        {
            // If Resources or the cow source is missing, the height stays 0 and the list is
            // collapsed to nothing. For example, 4 cows with an item size of 48 px give a height
            // of 192.
            var totalNeedHeight = 0;
            if (Resources is not null)
            {
                if (Vm?.CowItemSource != null)
                {
                    var itemHeight = (int)Resources.GetDimension(Resource.Dimension.abnormal_milking_item_size);
                    totalNeedHeight = Vm.CowItemSource.Count * itemHeight;
                }
            }

            // Only ConstraintLayout parameters are adjusted, and any other parent layout leaves
            // the height unchanged.
            if (_cowListView.LayoutParameters is not ConstraintLayout.LayoutParams layoutParams)
            {
                return;
            }

            layoutParams.Height = totalNeedHeight;
            // Assigning LayoutParameters again asks Android to lay out the view with the new
            // height.
            _cowListView.LayoutParameters = layoutParams;
        }

        void BindViewModel()
        {
            var set = this.CreateBindingSet<AbnormalMilkingItemControl, AbnormalMilkingItemWrapper>();

			set.Bind<AbnormalMilkingItemControl>(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
			set.Apply();
		}

        void ChangeLineHeight()
        {
            // Heights in LayoutParams are in pixels, so the separator is 3 px tall when expanded
            // and 1 px when collapsed.
            SetSeparatorHeight(IsExpanded ? 3 : 1);
        }

        void SetSeparatorHeight(int height)
        {
            if (_separator.LayoutParameters is not ConstraintLayout.LayoutParams layoutParams)
            {
                return;
            }

            layoutParams.Height = height;
            _separator.LayoutParameters = layoutParams;
        }

        void CheckListViewLayoutHeight()
        {
            // The height is recomputed from the current cow count every time, so a new item or a
            // changed count is picked up. Null LayoutParameters make the check false, so nothing happens.
            if (_cowListView.Visibility == ViewStates.Visible && _cowListView.LayoutParameters != null)
            {
                SetListHeight();
            }
        }
    }
}
