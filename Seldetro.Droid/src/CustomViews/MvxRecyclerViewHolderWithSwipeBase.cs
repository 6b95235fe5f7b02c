/*
 * Base for recycler rows that swipe open to reveal extra elements, with subclasses supplying
 * views, animations and navigation. Each holder owns one SwipeTouchListener. A tap always calls
 * NavigateTo, while swipe left and right open and close the row only while IsEditable is true.
 * Opening and closing go through the parent MvxRecyclerViewWithSwipe, which is found on attach and
 * dropped on detach, so a row acts on swipes only while attached.
 */
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.Animations;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomViews
{
    public abstract class MvxRecyclerViewHolderWithSwipeBase : MvxRecyclerViewHolder, ISwipeControl
    {
        private bool _isEditable;
        protected abstract void InitControls();
        protected abstract void CreateView();
        protected abstract void NavigateTo();
        protected abstract void AddVisibilityToSwipeElement();
        protected abstract void RemoveVisibilityFromSwipeElement();
        protected abstract void StartOpenAnimation();
        protected abstract void StartCloseAnimation();

        /// <summary>
        /// Order matters here. EnsureTouchListener calls SetIsEditable, which runs the abstract
        /// visibility methods, so subclass controls must already exist from InitControls.
        /// CreateView is deferred by DelayBind until binding.
        /// </summary>
        protected MvxRecyclerViewHolderWithSwipeBase(View itemView, IMvxAndroidBindingContext context)
            : base(itemView, context)
        {
            InitControls();
            this.DelayBind(CreateView);
            InitAnimations();
            EnsureTouchListener();
        }

        /// <summary>
        /// Null when the item view is not a ViewGroup. The constructor dereferences it, so item
        /// views must be ViewGroups.
        /// </summary>
        public ViewGroup View => ItemView as ViewGroup;
        public bool IsEditable
        {
            get => _isEditable;
            // Each assignment reapplies element visibility and swipe subscriptions, even when the
            // value is unchanged.
            set
            {
                _isEditable = value;
                SetIsEditable();
            }
        }
        protected Animation LeftToRightAnimation { get; private set; }
        protected Animation RightToLeftAnimation { get; private set; }
        protected SwipeTouchListener TouchListener { get; private set; }
        protected MvxRecyclerViewWithSwipe ParentList { get; private set; }
        protected bool IsEdit { get; private set; }

        /// <summary>
        /// Ignored while already open, or before attach when there is no parent. The parent then
        /// closes any other open row.
        /// </summary>
        public void OpenSwipe()
        {
            if (IsEdit || ParentList == null)
            {
                return;
            }

            IsEdit = true;
            StartOpenAnimation();
            ParentList.OpenSwipe(this);
        }
        public void CloseSwipe()
        {
            if (!IsEdit || ParentList == null)
            {
                return;
            }

            // Clears the list's current row before animating, so the list no longer points at this
            // row.
            ParentList.ControlClose();
            StartCloseAnimation();
            IsEdit = false;
        }

        /// <summary>
        /// CloseSwipe must run before ParentList is cleared, because it does nothing without a
        /// parent.
        /// </summary>
        public override void OnDetachedFromWindow()
        {
            CloseSwipe();
            RemoveAllTouchListener();
            ParentList = null;

            base.OnDetachedFromWindow();
        }
        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            GetParent();
            EnsureTouchListener();
        }

        protected void GetParent()
        {
            // The view tree is searched only while no parent is held. Detach clears it, so a
            // re-attach searches again.
            ParentList ??= TreeHelper.FindViewParent<MvxRecyclerViewWithSwipe>(View);
        }

        protected void EnsureTouchListener()
        {
            // Detaches the old listener's handlers first, so a rebuilt listener does not leave
            // handlers on the abandoned one.
            if (TouchListener != null)
            {
                RemoveAllTouchListener();
            }

            TouchListener = new SwipeTouchListener(View.Context);
            TouchListener.Click += NavigateTo;
            SetIsEditable();
            View.SetOnTouchListener(TouchListener);
        }

        protected void RemoveAllTouchListener()
        {
            if (TouchListener == null)
            {
                return;
            }
            TouchListener.Click -= NavigateTo;
            TouchListener.SwipeLeft -= OpenSwipe;
            TouchListener.SwipeRight -= CloseSwipe;
            TouchListener = null;
            View.SetOnTouchListener(null);
        }

        private void InitAnimations()
        {
            LeftToRightAnimation = AnimationUtils.LoadAnimation(View.Context, Resource.Animation.slide_from_right);
            RightToLeftAnimation = AnimationUtils.LoadAnimation(View.Context, Resource.Animation.slide_from_left);
        }
        /// <summary>
        /// Removing handlers that were never added is a no-op for C# events, so the non-editable
        /// branch is always safe to run.
        /// </summary>
        private void SetIsEditable()
        {
            if (IsEditable)
            {
                AddVisibilityToSwipeElement();
                AddSwipeTouchListener();
                return;
            }

            RemoveVisibilityFromSwipeElement();
            RemoveSwipeTouchListener();
        }
        private void AddSwipeTouchListener()
        {
            if (TouchListener == null)
            {
                return;
            }

            TouchListener.SwipeLeft += OpenSwipe;
            TouchListener.SwipeRight += CloseSwipe;
        }
        private void RemoveSwipeTouchListener()
        {
            if (TouchListener == null)
            {
                return;
            }

            TouchListener.SwipeLeft -= OpenSwipe;
            TouchListener.SwipeRight -= CloseSwipe;
        }
    }
}
