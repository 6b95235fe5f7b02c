/*
 * Shows the settings layout as a fragment placed in StartViewModel's content frame and added to
 * the back stack. Register fixes its Java class name.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Settings;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Settings
{
    /// <summary>
    /// The hidden settings, shown over Login in StartViewModel's content frame; back returns to
    /// Login.
    /// </summary>
    [MvxFragmentPresentation(typeof(StartViewModel), Resource.Id.content_frame, true)]
    [Register("SettingsView")]
    public class SettingsView : BaseFragmentView<SettingsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate ties the layout's bindings to SettingsViewModel; the view gets no
            // parent here, because the fragment manager places it.
            return this.BindingInflate(Resource.Layout.SettingsView, null);
        }
    }
}
