/*
 * Swipeable row control for a report header. It inflates its layout only after data binding and
 * attaches a touch listener that turns taps and horizontal swipes into actions. Swiping left
 * reveals an action layout for toggling the favorite flag, and swiping right or tapping the close
 * icon hides it again. A tap runs the report's selection command, or toggles the favorite while
 * the row is open. The _isEdit flag records whether the row is open, and the enclosing
 * SwipeLinearLayout, found on attach, is told about each open and close.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Reports;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportBrowserRowControl : MvxFrameControl, ISwipe
    {
        private ViewGroup _actionLayout;
        private AppCompatImageView _btnCloseLayout;
        private CustomTextView _favoritetextView;
        /// <summary>
        /// True while the action layout is revealed; OpenSwipe and CloseSwipe check it so repeated
        /// calls do nothing.
        /// </summary>
        private bool _isEdit;
        private Animation _leftToRightAnimation;
        private SwipeLinearLayout _parentLayout;
        private Animation _rightToLeftAnimation;
        private ViewGroup _swipeLayout;
        private SwipeTouchListener _swipeTouchListener;

        public ReportBrowserRowControl(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Inflation waits for DelayBind so that DataContext is set before CreateView reads
            // ReportHeaderVm. The Content check stops a rebind from inflating the layout twice.
            this.DelayBind(() =>
            {
                if (Content == null)
                {
                    CreateView();
                }
            });
        }

        public ReportHeaderModel ReportHeaderVm => DataContext as ReportHeaderModel;

        /// <summary>
        /// The animations are loaded before any swipe can start them, and the action layout starts
        /// hidden so the row begins closed.
        /// </summary>
        private void CreateView()
        {
            _leftToRightAnimation = AnimationUtils.LoadAnimation(Context, Resource.Animation.animation_right_without_slide);
            _rightToLeftAnimation = AnimationUtils.LoadAnimation(Context, Resource.Animation.animation_left_without_slide);

            Content = AndroidBindingContext.BindingInflate(Resource.Layout.report_browser_row, this);

            _btnCloseLayout = FindViewById<AppCompatImageView>(Resource.Id.ic_cancel);
            _favoritetextView = FindViewById<CustomTextView>(Resource.Id.favoriteTextView);

            _btnCloseLayout.Click += (s, e) => { CloseSwipe(); };

            _swipeLayout = FindViewById<ViewGroup>(Resource.Id.swipeLayout);
            _actionLayout = FindViewById<ViewGroup>(Resource.Id.report_action_layout);
            _actionLayout.Click += FavoriteCheckBoxClick;
            _actionLayout.Visibility = ViewStates.Gone;

            SetBinding();

            // Rows with a favorite action get the full swipe listener. Other rows hide the
            // favorite image and accept only taps, and they get no listener at all if that image
            // is absent.
            if (ReportHeaderVm.HasFavoriteAction)
            {
                AddSwipeTouchListener();
            }
            else
            {
                var imageFavorite = FindViewById<AppCompatImageView>(Resource.Id.imageFavorite);
                if (imageFavorite != null)
                {
                    imageFavorite.Visibility = ViewStates.Invisible;
                    AddSwipeTouchNoActionListener();
                }
            }

        }

        private void AddSwipeTouchNoActionListener()
        {
            RemoveSwipeTouchNoActionListener();
            // Without inflated content there is nothing to swipe, so no listener is created.
            if (Content == null)
            {
                return;
            }
            _swipeTouchListener = new SwipeTouchListener(Context);
            _swipeTouchListener.Click += OnSwipeClick;

            SetOnTouchListener(_swipeTouchListener);
        }

        private void RemoveSwipeTouchNoActionListener()
        {
            if (_swipeTouchListener == null)
            {
                return;
            }
            _swipeTouchListener.Click -= OnSwipeClick;

            SetOnTouchListener(null);
            _swipeTouchListener.Dispose();
            _swipeTouchListener = null;
        }

        private void AddSwipeTouchListener()
        {
            // Removing first keeps at most one listener attached and unsubscribes its events
            // before a new one replaces it.
            RemoveSwipeTouchListener();
            if (Content == null)
            {
                return;
            }
            _swipeTouchListener = new SwipeTouchListener(Context);
            _swipeTouchListener.Click += OnSwipeClick;
            _swipeTouchListener.SwipeLeft += OnSwipeLeft;
            // SwipeRight is routed to the closing handler, so a right swipe closes an open row.
            _swipeTouchListener.SwipeRight += OnSwipeLeftRight;
            SetOnTouchListener(_swipeTouchListener);
        }

        private void RemoveSwipeTouchListener()
        {
            if (_swipeTouchListener == null)
            {
                return;
            }
            _swipeTouchListener.Click -= OnSwipeClick;
            _swipeTouchListener.SwipeLeft -= OnSwipeLeft;
            _swipeTouchListener.SwipeRight -= OnSwipeLeftRight;
            SetOnTouchListener(null);
            _swipeTouchListener.Dispose();
            _swipeTouchListener = null;
        }

        private void SetBinding()
        {
            var set = this.CreateBindingSet<ReportBrowserRowControl, ReportHeaderModel>();
            // One-way binding shows the IsFavorite flag as text through a converter; the text view
            // never writes back to the model.
            set.Bind(_favoritetextView).For(v => v.Text).To(vm => vm.IsFavorite).Mode(MvvmCross.Binding.MvxBindingMode.OneWay)
                .WithConversion(StaticConverters.IsFavoritReportConverter);
            set.Apply();
        }

        /// <summary>
        /// While the row is open, a tap toggles the favorite instead of selecting the report.
        /// </summary>
        private void OnSwipeClick()
        {
            if (_isEdit)
            {
                SetFavourite();
                return;
            }

            ReportHeaderVm?.SelectedReportAction.Execute(ReportHeaderVm);
        }

        private void OnSwipeLeftRight()
        {
            CloseSwipe();
        }

        private void OnSwipeLeft()
        {
            OpenSwipe();
        }

        private void FavoriteCheckBoxClick(object sender, EventArgs e)
        {
            SetFavourite();
        }

        /// <summary>
        /// The row closes first. IsFavorite is then flipped locally before the command runs, so the
        /// command receives the model already holding the new value.
        /// </summary>
        private void SetFavourite()
        {
            CloseSwipe();
            if (ReportHeaderVm == null)
            {
                return;
            }
            ReportHeaderVm.IsFavorite = !ReportHeaderVm.IsFavorite;
            ReportHeaderVm.SetFavoriteAction.Execute(ReportHeaderVm);
        }

        private void OpenSwipe()
        {
            if (_isEdit)
            {
                return;
            }

            _isEdit = true;
            _actionLayout.Visibility = ViewStates.Visible;
            _swipeLayout.StartAnimation(_rightToLeftAnimation);
            _parentLayout?.Open(this);
        }

        public void CloseSwipe()
        {
            if (!_isEdit)
            {
                return;
            }
            _swipeLayout.StartAnimation(_leftToRightAnimation);
            _parentLayout?.CloseSwipe(this);
            _actionLayout.Visibility = ViewStates.Gone;
            _isEdit = false;
        }

        /// <summary>
        /// Any visibility change closes an open row, so it does not reappear with its actions
        /// revealed.
        /// </summary>
        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            CloseSwipe();
        }

        private void SetParent()
        {
            // The parent search runs only while no parent is cached, and detaching clears the
            // cache.
            if (_parentLayout == null)
            {
                _parentLayout = TreeHelper.FindViewParent<SwipeLinearLayout>(this);
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            SetParent();

        }

        /// <summary>
        /// Detaching unsubscribes the listener and drops the parent reference, so the row no longer
        /// holds either.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            RemoveSwipeTouchListener();
            _parentLayout = null;
            base.OnDetachedFromWindow();
        }
    }
}
