/*
 * Login form that binds validity flags for user name, password and farm id to coloured indicator
 * views and animates the layout while the keyboard is in use. Touching any field runs an open
 * animation that shrinks and raises the logo and moves the form up; pressing back in a field runs
 * the reverse. _isKeyboardOpen keeps the two animations alternating. Listeners are attached in
 * OnResume and removed in OnPause, and the click handlers added in OnCreateView are removed in
 * OnDestroy. Done on the farm id field runs the login command, and a long press on the logo opens
 * settings.
 */
using Android.Animation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Account;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;

namespace Seldetro.Droid.Views.Frags.Account
{
    [MvxFragmentPresentation(typeof(StartViewModel), Resource.Id.content_frame, false)]
    public class LoginView : BaseFragmentView<LoginViewModel>, View.IOnTouchListener, CustomEditText.IBackPressedListener
    {
        /// <summary>
        /// Milliseconds used for every open and close animator.
        /// </summary>
        private const int KeyboardAnimationDuration = 1000;
        private View _rootView;
        private ViewGroup _mainLayout;
        private bool _isFarmIdValid;
        /// <summary>
        /// Records that the open animation was started last. OnPause resets it without animating.
        /// </summary>
        private bool _isKeyboardOpen;
        private bool _isPasswordValid;
        private bool _isUserNameValid;
        private ImageView _iconLayout;
        private CustomEditText _txtFarmId;
        private CustomEditText _txtPassword;
        private CustomEditText _txtUserName;
        private View _userLayout;
        private View _validationFarmId;
        private View _validationPassword;
        private View _validationUserName;
        private CustomSpinner _chkProxyUrl;
        private CustomSpinner _chkLoglevel;
        private ImageView _directIpSettingsIcon;
        private Button _loginBtn;

        public bool IsUserNameValid
        {
            get
            {
                return _isUserNameValid;
            }
            set
            {
                _isUserNameValid = value;
                // Recolours the indicator bar. Bindings can call this during Apply, so the
                // validation views are found before BindViewModel.
                SetValidationState(IsUserNameValid, _validationUserName);
            }
        }

        public bool IsPasswordValid
        {
            get
            {
                return _isPasswordValid;
            }
            set
            {
                _isPasswordValid = value;
                SetValidationState(IsPasswordValid, _validationPassword);
            }
        }

        public bool IsFarmIdValid
        {
            get
            {
                return _isFarmIdValid;
            }
            set
            {
                _isFarmIdValid = value;
                SetValidationState(IsFarmIdValid, _validationFarmId);
            }
        }

        public void OnImeBack(CustomEditText editText)
        {
            OnKeyBoardClose();
        }

        /// <summary>
        /// Returning false leaves the touch unconsumed, so the field still gets focus and the
        /// keyboard. Each touch only requests the open animation, which its own guard limits to
        /// once.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            OnKeyBoardOpen();
            return false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.frag_login, null);
            _mainLayout = _rootView.FindViewById<ViewGroup>(Resource.Id.mainLayout);
            _mainLayout?.SetBackgroundResource(Resource.Drawable.back_login);

            _validationUserName = _rootView.FindViewById<View>(Resource.Id.validationUserName);
            _validationPassword = _rootView.FindViewById<View>(Resource.Id.validationPassword);
            _validationFarmId = _rootView.FindViewById<View>(Resource.Id.validationFarmId);

            _txtUserName = _rootView.FindViewById<CustomEditText>(Resource.Id.txtUserName);
            _txtPassword = _rootView.FindViewById<CustomEditText>(Resource.Id.txtPassword);
            _txtPassword.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
            _txtFarmId = _rootView.FindViewById<CustomEditText>(Resource.Id.txtFarmId);

            _iconLayout = _rootView.FindViewById<ImageView>(Resource.Id.imgLogo);
            _userLayout = _rootView.FindViewById<View>(Resource.Id.user_layout);

            // Done on the last field is handled by _txtFarmId_EditorAction, which runs the login
            // command.
            _txtFarmId.ImeOptions = ImeAction.Done;
            _chkProxyUrl = _rootView.FindViewById<CustomSpinner>(Resource.Id.chkProxyUrl);
            _chkLoglevel = _rootView.FindViewById<CustomSpinner>(Resource.Id.chkLoglevel);

            _iconLayout.LongClick += _iconLayout_LongClick;
            _directIpSettingsIcon = _rootView.FindViewById<ImageView>(Resource.Id.directIpSettingsIcon);
            _loginBtn = _rootView.FindViewById<Button>(Resource.Id.loginBtn);
            _loginBtn.Click += LoginButton_Click;

            BindViewModel();
            return _rootView;
        }

        /// <summary>
        /// Disabled on tap to stop repeated taps while the view model's login runs; it decides when the form is usable again.
        /// </summary>
        private void LoginButton_Click(object sender, EventArgs e)
        {
            // Only updates the enabled state and executes nothing: when ViewDisEnabled is true the
            // button is disabled. OnResume re-enables it.
            _loginBtn.Enabled = !ViewModel.ViewDisEnabled;
        }

        private void _iconLayout_LongClick(object sender, View.LongClickEventArgs e)
        {
            ViewModel.ShowSettingsCommand.Execute(null);
        }

        /// <summary>
        /// Registered in OnResume and removed in OnPause and OnDestroy, so fields only react while
        /// the fragment is resumed.
        /// </summary>
        private void AddKeyboardNotification()
        {
            _txtUserName.SetOnTouchListener(this);
            _txtPassword.SetOnTouchListener(this);
            _txtFarmId.SetOnTouchListener(this);

            _txtUserName.SetBackPressedListener(this);
            _txtPassword.SetBackPressedListener(this);
            _txtFarmId.SetBackPressedListener(this);

            // Paired with the removal in RemoveKeyboardNotification. Without it, each resume would
            // add another handler and one Done would run login several times.
            _txtFarmId.EditorAction += _txtFarmId_EditorAction;
        }

        private void _txtFarmId_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Other IME actions are ignored.
            if (e.ActionId == ImeAction.Done)
            {
                ViewModel.LoginCommand.Execute(null);
            }
        }

        private void RemoveKeyboardNotification()
        {
            _txtUserName.SetOnTouchListener(null);
            _txtPassword.SetOnTouchListener(null);
            _txtFarmId.SetOnTouchListener(null);

            _txtUserName.SetBackPressedListener(null);
            _txtPassword.SetBackPressedListener(null);
            _txtFarmId.SetBackPressedListener(null);

            _txtFarmId.EditorAction -= _txtFarmId_EditorAction;
        }

        private void OnKeyBoardOpen()
        {
            if (_isKeyboardOpen)
            {
                return;
            }
            // The flag is set before the null check, so a missing logo still counts as open and
            // close stays symmetric.
            _isKeyboardOpen = true;
            if (_iconLayout == null)
            {
                return;
            }

            // Both divisions are on integers. With a logo 200 high, move is 50, and with the form
            // at Y 600 and a top margin of 40, the form moves up 600 − 150 − 40 = 410.
            int move = (_iconLayout.MeasuredHeight / 4);
            float userLayoutMoveUp = (_userLayout.GetY() - (_iconLayout.MeasuredHeight * 3) / 4);
            // Assumes the form sits in a RelativeLayout; other layout params would make this cast
            // null.
            int topMargin = (_userLayout.LayoutParameters as RelativeLayout.LayoutParams).TopMargin;
            userLayoutMoveUp -= topMargin;

            var set = new AnimatorSet();

            // Starts explicitly from 0, while the scale animators give only an end value and start
            // from the current scale.
            var userAnimation = ObjectAnimator.OfFloat(_userLayout, "TranslationY", 0, -userLayoutMoveUp);
            userAnimation.SetDuration(KeyboardAnimationDuration);

            var scaleIconAnimationX = ObjectAnimator.OfFloat(_iconLayout, "scaleX", 0.5f);
            scaleIconAnimationX.SetDuration(KeyboardAnimationDuration);

            var scaleIconAnimationY = ObjectAnimator.OfFloat(_iconLayout, "scaleY", 0.5f);
            scaleIconAnimationY.SetDuration(KeyboardAnimationDuration);

            var moveIconAnimation = ObjectAnimator.OfFloat(_iconLayout, "TranslationY", 0, -move);
            moveIconAnimation.SetDuration(KeyboardAnimationDuration);

            set.PlayTogether(userAnimation, scaleIconAnimationX, scaleIconAnimationY, moveIconAnimation);
            set.Start();
        }

        private void OnKeyBoardClose()
        {
            if (!_isKeyboardOpen)
            {
                return;
            }
            _isKeyboardOpen = false;
            if (_iconLayout == null)
            {
                return;
            }


            var set = new AnimatorSet();

            // Single-value animators start from wherever the open animation left each property,
            // even if it is still running, and return to translation 0 and scale 1.
            var setDefaultPositionUserAnimation = ObjectAnimator.OfFloat(_userLayout, "TranslationY", 0);
            setDefaultPositionUserAnimation.SetDuration(KeyboardAnimationDuration);

            var setDefaultScaleAnimationX = ObjectAnimator.OfFloat(_iconLayout, "scaleX", 1f);
            setDefaultScaleAnimationX.SetDuration(KeyboardAnimationDuration);

            var setDefaultScaleAnimationY = ObjectAnimator.OfFloat(_iconLayout, "scaleY", 1f);
            setDefaultScaleAnimationY.SetDuration(KeyboardAnimationDuration);

            var setDefaultPositionIconAnimation = ObjectAnimator.OfFloat(_iconLayout, "TranslationY", 0);
            setDefaultPositionIconAnimation.SetDuration(KeyboardAnimationDuration);

            set.PlayTogether(setDefaultPositionUserAnimation, setDefaultScaleAnimationX, setDefaultScaleAnimationY, setDefaultPositionIconAnimation);
            set.Start();
        }


        private void BindViewModel()
        {
            var set = this.CreateBindingSet<LoginView, LoginViewModel>();

            set.Bind(this).For(v => v.IsUserNameValid).To(cvm => cvm.IsUserNameValid);
            set.Bind(this).For(v => v.IsPasswordValid).To(cvm => cvm.IsPasswordValid);
            set.Bind(this).For(v => v.IsFarmIdValid).To(cvm => cvm.IsFarmIdValid);
            // The direct IP icon's click runs the view-model command directly.
            set.Bind(_directIpSettingsIcon).For(x => x.BindClick()).To(vm => vm.ShowDirectIpSettingsCommand);
            set.Apply();
        }

        private void SetValidationState(bool isValid, View validationView)
        {
            // The first colour marks a valid field, the second an invalid one.
            Color color = isValid ? AppThemeUtil.GetAppColor("#93C83D") : AppThemeUtil.GetAppColor("#E42420");
            validationView.SetBackgroundColor(color);
        }

        public override void OnResume()
        {
            base.OnResume();
            _loginBtn.Enabled = true;
            AddKeyboardNotification();
            // Null-conditional because the view model may not be attached yet when the fragment
            // resumes.
            ViewModel?.CheckIfCompatibilityInstallationEnded();
        }

        public override void OnPause()
        {
            base.OnPause();
            _isKeyboardOpen = false;
            RemoveKeyboardNotification();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveKeyboardNotification();
            // Removes the handlers attached in OnCreateView so the views no longer call into this
            // fragment.
            _iconLayout.LongClick -= _iconLayout_LongClick;
            _loginBtn.Click -= LoginButton_Click;

        }

    }
}
