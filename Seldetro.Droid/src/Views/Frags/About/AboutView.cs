/*
 * Shows the about screen with the action bar hidden, laying out its plan list and showing or
 * hiding a suspension notice and a third-party section from bound view-model flags. OnCreateView
 * inflates the layout and looks up the views before applying bindings, because the bound property
 * setters write to those views as soon as the values arrive. SetSuspendedMode builds a two-font
 * message from translated texts. OnResume hides the action bar again and OnPause shows it, so
 * other screens get it back.
 */
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Converters;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.About;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.About
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AboutView")]
    public class AboutView : BaseFragmentView<AboutViewModel>
    {
        private View _rootView;
        private bool _isAppPlansListVertical;
        private bool _isSuspended;
        private LinearLayout _applicationPlanLayout;
        private TextView _txtSuspended;
        private bool _isThirdPartyNeeded;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

			ParentActivity.HideActionBar(true);
			// The layout and both view fields must be set before BindViewModel, since Apply pushes
			// current values into the setters, which use them.
			_rootView = this.BindingInflate(Resource.Layout.frag_about, null);
			_applicationPlanLayout = _rootView.FindViewById<LinearLayout>(Resource.Id.applicationPlanLayout);
			_txtSuspended = _rootView.FindViewById<TextView>(Resource.Id.txtSuspended);
            BindViewModel();
            return _rootView;
        }

        private void BindViewModel()
        {
            MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<AboutView, AboutViewModel> set = this.CreateBindingSet<AboutView, AboutViewModel>();
            set.Bind(this).For(v => v.IsSuspended).To(vm => vm.IsSuspended);
            set.Bind(this).For(v => v.IsThirdPartyNeeded).To(vm => vm.IsThirdPartyNeeded);
			set.Bind(this).For(v => v.IsAppPlansListVertical).To(vm => vm.IsAppPlansListVertical);
			set.Apply();
        }

		public bool IsAppPlansListVertical
		{
			get
			{
				return _isAppPlansListVertical;
			}
			set
			{
				_isAppPlansListVertical = value;
				// true gives a vertical list, false a horizontal one; needs OnCreateView to have
				// run.
				_applicationPlanLayout.Orientation = _isAppPlansListVertical ? Orientation.Vertical : Orientation.Horizontal;
			}
		}

		public bool IsSuspended
        {
            get
            {
                return _isSuspended;
            }
            set
            {
                _isSuspended = value;
                SetSuspendedMode();
            }
        }

        public bool IsThirdPartyNeeded
        {
            get { return _isThirdPartyNeeded; }
            set
            {
                // Looked up on each set instead of cached, so _rootView must already be inflated.
                var _thirdPartyLayout = _rootView.FindViewById<LinearLayout>(Resource.Id.thirdPartyLayout);
                _isThirdPartyNeeded = value;
                _thirdPartyLayout.Visibility = _isThirdPartyNeeded ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void SetSuspendedMode()
        {
            // Returns without change when the notice view is missing from the layout.
            if (_txtSuspended == null)
            {
                return;
            }

            if (!_isSuspended)
            {
                _txtSuspended.Visibility = Android.Views.ViewStates.Gone;
                // Clearing the text as well means a later suspension rebuilds the message from
                // current translations.
                _txtSuspended.Text = null;
                return;
            }

            string bolderMessage = TextSourceValueConverter.Instance.GetTranslation("AboutView_SuspendedTitle");
            string regularMessage = TextSourceValueConverter.Instance.GetTranslation("AboutView_SuspendedMessage");
            // Title and message are joined by one space. With a 9-character title, the bold span
            // covers 0 to 9 and the thin span covers 9 to the end, space included.
            SpannableStringBuilder text = new SpannableStringBuilder(bolderMessage + " " + regularMessage);


            Android.Graphics.Typeface bolderFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "Fonts/GuardianSans-Bold.otf");
            Android.Graphics.Typeface regularFont = Android.Graphics.Typeface.CreateFromAsset(Android.App.Application.Context.Assets, "Fonts/GuardianSans-Thin.otf");
            text.SetSpan(new CustomTypefaceSpan(bolderFont), 0, bolderMessage.Length, SpanTypes.ExclusiveExclusive);
            text.SetSpan(new CustomTypefaceSpan(regularFont), bolderMessage.Length, text.Length(), SpanTypes.ExclusiveExclusive);

            _txtSuspended.Visibility = Android.Views.ViewStates.Visible;
            _txtSuspended.TextFormatted = text;

        }

        public override void OnResume()
        {
            base.OnResume();
            ParentActivity.HideActionBar(true);
        }

        public override void OnPause()
        {
            base.OnPause();
            ParentActivity.HideActionBar(false);
        }


    }
}
