/*
 * Shows one property row that, when its view model marks it editable, can be swiped left to reveal
 * an action area holding an editor chosen by the property's type, and swiped right or closed with
 * a button. Once the data context arrives, CreateView inflates the layout, BuildControl picks the
 * editor builder, and a binding drives IsEditable, whose change posts SetEditMode to add or remove
 * the swipe listener and editor. The enclosing SwipeLinearLayout, found on attach, is told when
 * the row opens or closes so only one row stays open, and it receives focus changes from the
 * editor.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.ViewModels.Properties;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.CustomControls.Swipe;
using Seldetro.Droid.Views.Frags.EventActions.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Views;
using System;

namespace Seldetro.Droid.CustomControls.Details
{
    public class CustomDetailsControl : MvxFrameControl, ISwipe
    {
        private ViewGroup _actionLayout;
        private ImageView _btnCloseLayout;
        private EventSaveButton _btnSaveDetails;
        private ImageView _detailsImageList;
        /// <summary>
        /// Editor builder chosen in BuildControl and run by SetEditMode; it stays null for an
        /// unknown property type, so editable mode then adds no editor.
        /// </summary>
        private Action _editableAction;
        /// <summary>
        /// Nearest SwipeLinearLayout ancestor, looked up on attach and cleared on detach.
        /// </summary>
        private SwipeLinearLayout _parentLayout;
        private ViewGroup _actionControlPlaceHolder;
        private ViewGroup _swipeDetailsLayout;
        private SwipeTouchListener _swipeTouchListener;

        public PropertyWrapperBase ViewModel => DataContext as PropertyWrapperBase;

        private CustomAutoCompleteTextView _searchControl;
        private EditText _editTextControl;
        private bool _ignoreCancelAction;
        
        public CustomDetailsControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // DelayBind runs the callback once a data context is available; the Content check
            // keeps a later rebind from inflating the layout a second time.
            this.DelayBind(() =>
            {
                if (Content == null)
                    CreateView();
            });
        }

        /// <summary>
        /// True while the action area is shown; OpenActionLayout and CloseSwipe check it, so a
        /// repeated swipe in the same direction does nothing.
        /// </summary>
        private bool _isActionLayoutOpen;

        public bool IsEditable
        {
            get => _isEditable;
            set
            {
                if (_isEditable == value)
                    return;
                
                _isEditable = value;
                
                // Posting defers SetEditMode to the view's message queue instead of running it
                // inside the setter; a post that runs after detach returns early because
                // _detailsImageList is then null.
                Post(SetEditMode);
            }
        }

        /// <summary>
        /// Hides the action area, slides the row content out to the right and tells the parent this
        /// row closed. Reached from a right swipe, the close and save buttons, a visibility change,
        /// or the parent when another row opens.
        /// </summary>
        public void CloseSwipe()
        {
            if(!_isActionLayoutOpen)
                return;

            _actionLayout.Visibility = ViewStates.Gone;
            _swipeDetailsLayout.StartAnimation(AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_out_right));
            _parentLayout?.CloseSwipe(this);
            _isActionLayoutOpen = false;
            _actionLayout.Visibility = ViewStates.Gone;
        }

        private void CreateView()
        {
            Content = AndroidBindingContext.BindingInflate(Resource.Layout.MControl_CustomDetails, this);
            _detailsImageList = FindViewById<ImageView>(Resource.Id.details_image_list);
            // Invisible keeps the icon's layout space while hidden; SetEditMode shows it when the
            // row is editable.
            _detailsImageList.Visibility = ViewStates.Invisible;
            _swipeDetailsLayout = FindViewById<ViewGroup>(Resource.Id.swipe_details_layout);
            _actionLayout = FindViewById<ViewGroup>(Resource.Id.action_swipe_layout);
            _actionLayout.Visibility = ViewStates.Gone;

            _actionControlPlaceHolder = FindViewById<ViewGroup>(Resource.Id.control_action_row_place_holder);

            // Must follow the lookups above: the binding it applies can set IsEditable, and the
            // posted SetEditMode then uses these views.
            BuildControl();
        }

        private void BtnSaveDetailsClick(object sender, EventArgs e)
        {
            // The flag is raised only for the duration of this close.
            _ignoreCancelAction = true;
            CloseSwipe();
            _ignoreCancelAction = false;
        }

        private void SetSearchEditable()
        {
            if (!IsEditable)
                return;
            
            // Inflated without attaching to this view, then added to the placeholder inside the
            // action area.
            _searchControl = AndroidBindingContext.BindingInflate(Resource.Layout.M_SearchControl, this, false) as CustomAutoCompleteTextView;

            _actionControlPlaceHolder.AddView(_searchControl);

            AppThemeUtil.SetKeyboardType(_searchControl, ViewModel.IsNumeric);

            if (_searchControl != null)
                _searchControl.FocusChangeAction = OnEntryControlFocusChange;
        }

       

        private void SetSelectEditable()
        {
            if(!IsEditable)
                return;
            
            var viewRes = AndroidBindingContext.BindingInflate(Resource.Layout.M_AutoCompleteSelection, this, false);

            

            _actionControlPlaceHolder.AddView(viewRes);
        }

        private void SetDateEditable()
        {
            if (!IsEditable)
                return;

            var viewRes = AndroidBindingContext.BindingInflate(Resource.Layout.M_ActionDecimal, this, false);
            _actionControlPlaceHolder.AddView(viewRes);
        }

        private void SetEditTextControl()
        {
            if (!IsEditable)
                return;

            _editTextControl = AndroidBindingContext.BindingInflate(Resource.Layout.M_ActionText, this, false) as EditText;

            // Text, Numeric and LongText editors all get this light typeface.
            var fontSetdItem = AppThemeUtil.GetFont("Fonts/GuardianSans-Light.otf");

            _editTextControl?.SetTypeface(fontSetdItem, TypefaceStyle.Normal);

            _actionControlPlaceHolder.AddView(_editTextControl);

            // Keyboard type follows the view model's IsNumeric flag.
            AppThemeUtil.SetKeyboardType(_editTextControl, ViewModel.IsNumeric);

            // Focus changes reach the parent through EditTextControlOnFocusChange;
            // OnDetachedFromWindow unsubscribes again.
            UpdateEditTextFocusEventSubscription(true);
        }

        private void UpdateEditTextFocusEventSubscription(bool subscribe)
        {
            if(_editTextControl == null)
                return;

            if (subscribe)
                _editTextControl.FocusChange += EditTextControlOnFocusChange;
            else
                _editTextControl.FocusChange -= EditTextControlOnFocusChange;
        }

        private void EditTextControlOnFocusChange(object sender, FocusChangeEventArgs e)
        {
            OnEntryControlFocusChange(e.HasFocus);
        }

        private void SetImageControl()
        {
            var viewRes = AndroidBindingContext.BindingInflate(Resource.Layout.M_ActionImage, this, false);
            _actionControlPlaceHolder.AddView(viewRes);
        }

        /// <summary>
        /// Forwards editor focus to the parent's ControlEntryFocusChanged callback, if one is set.
        /// </summary>
        private void OnEntryControlFocusChange(bool focused)
        {
            _parentLayout.ControlEntryFocusChanged?.Invoke(focused);
        }


        private void SetEditMode()
        {
            // Returns before CreateView has run and after detach, when the row's views are not
            // available.
            if (_detailsImageList == null)
                return;

            if (IsEditable)
            {
                // Buttons are looked up on the first switch to editable and reused after that;
                // detach resets them to null.
                if(_btnCloseLayout == null)
                {
                    _btnCloseLayout = FindViewById<ImageView>(Resource.Id.btn_action_close_layout);
                    _btnSaveDetails = FindViewById<EventSaveButton>(Resource.Id.btn_save_details);
                }
                
                _detailsImageList.Visibility = ViewStates.Visible;
                AddSwipeTouchListener();
                // Adds the editor for this property type to the placeholder.
                _editableAction?.Invoke();
            }
            else
            {
                _detailsImageList.Visibility = ViewStates.Invisible;
                RemoveSwipeTouchListener();
                // Clearing the placeholder means the next switch to editable builds one fresh
                // editor instead of adding a second beside the old one.
                _actionControlPlaceHolder.RemoveAllViews();
            }
        }

        private void AddSwipeTouchListener()
        {
            // Dropping any earlier listener first keeps the swipe and button handlers from being
            // subscribed twice.
            RemoveSwipeTouchListener();

            if(Content == null || !IsEditable)
                return;
            
            _swipeTouchListener = new SwipeTouchListener(Context);
            _swipeTouchListener.SwipeLeft += OpenActionLayout;
            _swipeTouchListener.SwipeRight += CloseSwipe;
            _btnCloseLayout.Click += BtnCloseLayoutClick;
            _btnSaveDetails.Click += BtnSaveDetailsClick;

            SetOnTouchListener(_swipeTouchListener);
        }

        private void BtnCloseLayoutClick(object sender, EventArgs e)
        {
            CloseSwipe();
        }

        private void RemoveSwipeTouchListener()
        {
            if (_swipeTouchListener == null)
                return;
            
            _swipeTouchListener.SwipeLeft -= OpenActionLayout;
            _swipeTouchListener.SwipeRight -= CloseSwipe;
            _btnCloseLayout.Click -= BtnCloseLayoutClick;
            _btnSaveDetails.Click -= BtnSaveDetailsClick;

            // Removes the listener from the view before the reference is dropped.
            SetOnTouchListener(null);
            _swipeTouchListener = null;
        }

        private void OpenActionLayout()
        {
            if (_isActionLayoutOpen)
                return;

            _isActionLayoutOpen = true;

            _actionLayout.Visibility = ViewStates.Visible;
            _swipeDetailsLayout.StartAnimation(AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_in_left));

            // The parent closes any other row that is open.
            _parentLayout.Open(this);
        }

        /// <summary>
        /// Maps the property type to an editor builder and stores it for SetEditMode, then binds
        /// IsEditable. Numeric and LongText share the text editor with Text.
        /// </summary>
        private void BuildControl()
        {
            if (ViewModel == null)
                return;
            
            switch(ViewModel.PropertyType)
            {
                case PropertyWrapperType.DateTime:
                    _editableAction = SetDateEditable;
                    break;
                case PropertyWrapperType.Text:
                    _editableAction = SetEditTextControl;
                    break;
                case PropertyWrapperType.Search:
                    _editableAction = SetSearchEditable;
                    break;
                case PropertyWrapperType.Select:
                    _editableAction = SetSelectEditable;
                    break;
                case PropertyWrapperType.Numeric:
                case PropertyWrapperType.LongText:
                    _editableAction = SetEditTextControl;
                    break;
                case PropertyWrapperType.Image:
                    _editableAction = SetImageControl;
                    break;
                default:
                    // An unknown type is logged, and _editableAction keeps its previous value.
                    AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak($"Missing Property Wrapper Type {ViewModel.PropertyType}");
                    break;
            }

            BindControl();
        }

        private void BindControl()
        {
            var bindingSet = this.CreateBindingSet<CustomDetailsControl, PropertyWrapperBase>();
            bindingSet.Bind(this).For(v => v.IsEditable).To(vm => vm.IsEditable);
            bindingSet.Apply();
        }

        protected override void OnAttachedToWindow()
        {
            // Looked up when the view is attached, since the ancestors are reachable then;
            // OnDetachedFromWindow clears it.
            if (_parentLayout == null)
                _parentLayout = Seldetro.Droid.Utiles.TreeHelper.FindViewParent<SwipeLinearLayout>(this);

            base.OnAttachedToWindow();
        }

        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);
            // Any visibility change closes an open action area; CloseSwipe does nothing when none
            // is open.
            CloseSwipe();
        }

        /// <summary>
        /// Unsubscribes handlers, clears child views and bindings, and nulls the view references so
        /// that posted or later calls find nothing to act on.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            UpdateEditTextFocusEventSubscription(false);
            RemoveSwipeTouchListener();
            _parentLayout = null;
            base.OnDetachedFromWindow();
            (Content as ViewGroup)?.RemoveAllViews();
            AndroidBindingContext.ClearAllBindings();
            _btnCloseLayout = null;
            _actionLayout = null;
            _isActionLayoutOpen = false;
            _btnSaveDetails = null;
            _detailsImageList = null;
            _actionControlPlaceHolder = null;
            _swipeDetailsLayout = null;
            Content = null;
        }

        private bool _isEditable;
    }
}
