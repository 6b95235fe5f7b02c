/*
 * Activity for entering a direct IP address in two edit fields, reflecting the view model's
 * validation and dialog state. OnCreate sets the content view, looks up the toolbar, fields and
 * error container, then binds three view model properties onto this activity's properties, whose
 * setters update the UI. Format validity enables the toolbar's right button, the nullable
 * validation result shows or hides the error container, and a new dialog view model replaces any
 * dialog already shown. On every start, focus goes to the first field if it is empty, otherwise to
 * the second.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Models.Settings;
using Seldetro.Core.ViewModels.Settings;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomControls.Toolbar;
using Seldetro.Droid.Extensions;
using Seldetro.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding;
using Seldetro.Core.Interfaces;
using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;
using Seldetro.Core.Helpers;
using static Android.Views.View;

namespace Seldetro.Droid.Views.Frags.Settings
{
    /// <summary>
    /// AdjustResize resizes the layout when the soft keyboard opens, and SingleTop reuses an
    /// instance that is already at the top of the task.
    /// </summary>
    [Activity(WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class DirectIpSettingsView : MvxAppCompatActivity<DirectIpSettingsViewModel>
    {
        private SettingsToolbar _settingsToolbar;
        private LinearLayout _validationErrorContainer;

        private CustomEditText _ipAddressNetworkPartOneEditText;
        private CustomEditText _ipAddressHostPartTwoEditText;

        /// <summary>
        /// The dialog currently shown for CurrentDialogViewModel, kept so that the next one can
        /// dismiss it.
        /// </summary>
        private MvxDialogFragment _currentDialog;

        private bool _directIpFormatValid;
        private bool? _directIpValid;

        private IDialogViewModel _currentDialogViewModel;

        public bool DirectIpFormatValid
        {
            get => _directIpFormatValid;
            set
            {
                _directIpFormatValid = value;
                _settingsToolbar.RightButtonAvailable = _directIpFormatValid;
            }
        }

        public bool? DirectIpValid
        {
            get => _directIpValid;
            set
            {
                _directIpValid = value;
                ChangeValidationState(_directIpValid);
            }
        }

        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set
            {
                _currentDialogViewModel = value;

                // A null dialog view model leaves any open dialog in place; only a non-null value
                // replaces it.
                if (_currentDialogViewModel is null) return;

                _currentDialog?.Dismiss();

                _currentDialog = ViewFactory.CreateaDialogView(_currentDialogViewModel);
                // ViewFactory may return null, in which case nothing is shown. The dialog's
                // ToString() serves as its fragment tag.
                _currentDialog?.Show(SupportFragmentManager.BeginTransaction(), _currentDialog.ToString());
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_direct_ip);

            // Views must be looked up before binding, because the bound setters dereference
            // _settingsToolbar and _validationErrorContainer as soon as values arrive.
            SetupViews();
            BindViewModel();
        }

        protected override void OnStart()
        {
            base.OnStart();

            FocusOnEmptyEntry();
        }

        private void SetupViews()
        {
            _settingsToolbar = FindViewById<SettingsToolbar>(Resource.Id.settings_toolbar);
            _ipAddressNetworkPartOneEditText = FindViewById<CustomEditText>(Resource.Id.ip_address_network_part_one_edit_text);
            _ipAddressHostPartTwoEditText = FindViewById<CustomEditText>(Resource.Id.ip_address_host_part_two_edit_text);

            _validationErrorContainer = FindViewById<LinearLayout>(Resource.Id.validation_error_container);
        }

        private void BindViewModel()
        {
            MvxFluentBindingDescriptionSet<DirectIpSettingsView, DirectIpSettingsViewModel> set = this.CreateBindingSet<DirectIpSettingsView, DirectIpSettingsViewModel>();

            set.Bind(this).For(v => v.DirectIpFormatValid).To(vm => vm.DirectIpFormatValid);
            set.Bind(this).For(v => v.DirectIpValid).To(vm => vm.DirectIpValid);
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);

            set.Apply();
        }

        private void ChangeValidationState(bool? valid)
        {
            // Both null and true hide the error container, and only false shows it. Invisible
            // keeps the container's space in the layout.
            if (valid is null)
                _validationErrorContainer.Visibility = ViewStates.Invisible;
            else
                _validationErrorContainer.Visibility = valid.Value ? ViewStates.Invisible : ViewStates.Visible;
        }

        private void FocusOnEmptyEntry()
        {
            // Example: if the first field is empty, focus goes there; once it has text, focus
            // moves to the second field whatever that field holds.
            if (string.IsNullOrEmpty(_ipAddressNetworkPartOneEditText.Text))
            {
                _ipAddressNetworkPartOneEditText.RequestFocus();
            }
            else
            {
                _ipAddressHostPartTwoEditText.RequestFocus();
            }
        }
    }
}
