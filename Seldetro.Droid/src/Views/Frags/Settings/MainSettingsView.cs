/*
 * Main settings fragment that hides the action bar when a parent activity is available and
 * inflates the bindable settings layout. Its presentation is decided per navigation request by the
 * GetPresentationAttribute extension, called with false, rather than by a fixed presentation
 * attribute.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels.Settings;
using Seldetro.Droid.Extensions;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using static MvvmCross.Platforms.Android.Binding.BindingContext.MvxBindingContextOwnerExtensions;

namespace Seldetro.Droid.Views.Frags.Settings
{
    [Register("MainSettingsView")]
    public class MainSettingsView : BaseFragmentView<MainSettingsViewModel>, IMvxOverridePresentationAttribute
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The null-conditional call skips hiding the action bar when no parent activity is
            // attached.
            ParentActivity?.HideActionBarWithoutLock(true);

            var view = this.BindingInflate(Resource.Layout.layout_settings, null);

            return view;
        }

        /// <summary>
        /// Passes false where LanguageSettingsView passes true, so the two screens get different
        /// presentations from the same request extension.
        /// </summary>
        public MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request)
        {
            return request.GetPresentationAttribute(false);
        }
    }
}
