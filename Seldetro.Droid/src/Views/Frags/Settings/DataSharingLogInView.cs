/*
 * Data sharing login fragment with user name and password fields that animates its layout as the
 * keyboard appears and disappears. Touching either field counts as the keyboard opening: the user
 * block slides up while the header shrinks to half size and moves up. A back press from the
 * keyboard, or finishing the password with Done, reverses the animation. _isKeyboardOpen stops
 * either animation from running twice in a row. The listeners are attached in OnResume and
 * detached in OnPause and OnDestroy, and pausing also resets the flag.
 */
using Android.OS;
using MvvmCross.Presenters.Attributes;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views;
using Android.Widget;

using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;
using Seldetro.Core.ViewModels.Settings;
using Seldetro.Core.ViewModels;
using Seldetro.Core.IProviders;
using Android.Animation;
using Seldetro.Droid.CustomControls;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross;
using static Android.Widget.TextView;
using Seldetro.Core.Models.Settings;
using MvvmCross.Binding.BindingContext;
using Seldetro.Core.Interfaces;

namespace Seldetro.Droid.Views.Frags.Settings
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStack: MvxPopBackStack.PopUntil)]

    [Register("DataSharingLogInView")]
    public class DataSharingLogInView : BaseFragmentView<DataSharingLogInViewModel>, View.IOnTouchListener, CustomEditText.IBackPressedListener
    {
        private CustomEditText _txtPassword;
        private CustomEditText _txtUserName;

        /// <summary>
        /// True between the open and close animations. OnKeyBoardOpen and OnKeyBoardClose each
        /// return early unless the flag is in the opposite state.
        /// </summary>
        private bool _isKeyboardOpen = false;

        private View _userLayout = null;
        private View _headerLayout = null;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity.HideActionBarWithoutLock(true);

            var view = this.BindingInflate(Resource.Layout.fragment_datasharing_log_in, null);

            _txtUserName = view.FindViewById<CustomEditText>(Resource.Id.txtUserName);
            _txtPassword = view.FindViewById<CustomEditText>(Resource.Id.txtPassword);
            // Subscribed once here and removed in OnDestroy, unlike the touch and back listeners,
            // which follow resume and pause.
            _txtPassword.EditorAction += TxtPassword_EditorAction;
            _userLayout = view.FindViewById<LinearLayout>(Resource.Id.userLayout);
            _headerLayout = view.FindViewById<RelativeLayout>(Resource.Id.header_layout);
            return view;
        }

        public void OnImeBack(CustomEditText editText)
        {
            OnKeyBoardClose();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            OnKeyBoardOpen();
            // Returning false leaves the touch unconsumed, so the field still handles it normally.
            return false;
        }

        private void TxtPassword_EditorAction(object sender, EditorActionEventArgs e)
        {

            // Done on the password field hides the keyboard, reverses the animation and then
            // submits through ApplyCommand with no parameter.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                Mvx.IoCProvider.Resolve<IApplicationProvider>().HideKeyBoard();
                OnKeyBoardClose();
                ViewModel.ApplyCommand.Execute(null);
            }
        }

        private void OnKeyBoardOpen()
        {
            if (_isKeyboardOpen)
            {
                return;
            }

            _isKeyboardOpen = true;

            // With no header nothing animates, but the flag has already been set, so open and
            // close stay paired.
            if (_headerLayout == null)
                return;

            // The header moves up by a quarter of its measured height. Example: a header 400 px
            // tall gives headerImageHeight 100.
            int headerImageHeight = _headerLayout.MeasuredHeight / 4;
            // This is the distance the user block travels: its Y minus three quarters of the
            // header height (integer division), minus its top margin. Example: Y 500, header 400
            // and margin 20 give 500 - 300 - 20 = 180, so the block slides to -180.
            float SvY = (_userLayout.GetY() - ((_headerLayout.MeasuredHeight * 3) / 4));

            // The user block's layout parameters must be RelativeLayout parameters, or this cast
            // throws.
            int topMargin = ((RelativeLayout.LayoutParams)_userLayout.LayoutParameters).TopMargin;
            SvY -= topMargin;

            AnimatorSet animation = new AnimatorSet();
            // All four animators run together over 1000 ms. The translations start from 0, while
            // the one-value scale animators start from the current scale.
            ObjectAnimator objectAnimatorSvY = ObjectAnimator.OfFloat(_userLayout, "TranslationY", 0f, -SvY);
            objectAnimatorSvY.SetDuration(1000);
            ObjectAnimator objectAnimatorSX = ObjectAnimator.OfFloat(_headerLayout, "scaleX", 0.5f);
            objectAnimatorSX.SetDuration(1000);
            ObjectAnimator objectAnimatorSY = ObjectAnimator.OfFloat(_headerLayout, "scaleY", 0.5f);
            objectAnimatorSY.SetDuration(1000);
            ObjectAnimator objectAnimatorIY = ObjectAnimator.OfFloat(_headerLayout, "TranslationY", 0f, -(headerImageHeight));
            objectAnimatorIY.SetDuration(1000);
            animation.PlayTogether(objectAnimatorSvY, objectAnimatorSX, objectAnimatorSY, objectAnimatorIY);
            animation.Start();
        }

        private void OnKeyBoardClose()
        {
            if (!_isKeyboardOpen)
            {
                return;
            }

            _isKeyboardOpen = false;

            if (_headerLayout == null)
                return;

            AnimatorSet animation = new AnimatorSet();
            // Each target animates from its current value back to zero translation and full scale,
            // so closing also works partway through an open animation.
            ObjectAnimator objectAnimatorSvY = ObjectAnimator.OfFloat(_userLayout, "TranslationY", 0f);
            objectAnimatorSvY.SetDuration(1000);
            ObjectAnimator objectAnimatorSX = ObjectAnimator.OfFloat(_headerLayout, "scaleX", 1f);
            objectAnimatorSX.SetDuration(1000);
            ObjectAnimator objectAnimatorSY = ObjectAnimator.OfFloat(_headerLayout, "scaleY", 1f);
            objectAnimatorSY.SetDuration(1000);
            ObjectAnimator objectAnimatorIY = ObjectAnimator.OfFloat(_headerLayout, "TranslationY", 0f);
            objectAnimatorIY.SetDuration(1000);
            animation.PlayTogether(objectAnimatorSvY, objectAnimatorSX, objectAnimatorSY, objectAnimatorIY);
            animation.Start();
        }

        #region Life Cycle override methods

        public override void OnResume()
        {
            base.OnResume();
            AddKeyBoardNotification();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Clearing the flag on pause means the first touch after resuming runs the open
            // animation again.
            _isKeyboardOpen = false;
            RemoveKeyBoardNotification();
        }

        public override void OnDestroy()
        {
            _txtPassword.EditorAction -= TxtPassword_EditorAction;
            RemoveKeyBoardNotification();
            base.OnDestroy();
        }

        #endregion

        #region Setup keyboard notification
        /// <summary>
        /// Registers this fragment as the touch listener and back-press listener on both fields. It
        /// is called from OnResume, so the handlers act only while the fragment is resumed.
        /// </summary>
        private void AddKeyBoardNotification()
        {
            _txtUserName.SetOnTouchListener(this);
            _txtPassword.SetOnTouchListener(this);
            _txtUserName.SetBackPressedListener(this);
            _txtPassword.SetBackPressedListener(this);
        }

        private void RemoveKeyBoardNotification()
        {
            _txtUserName.SetOnTouchListener(null);
            _txtPassword.SetOnTouchListener(null);
            _txtUserName.SetBackPressedListener(null);
            _txtPassword.SetBackPressedListener(null);
        }
        #endregion
    }
}
