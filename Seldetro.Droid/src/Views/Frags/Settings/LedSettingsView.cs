/*
 * LED settings fragment shown in the main view model's content_frame. It hides the action bar and
 * inflates the bindable LED layout, whose controls bind to LedSettingsViewModel.
 */
using Android.OS;
using MvvmCross.Presenters.Attributes;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Settings;
using Seldetro.Droid.Extensions;
using Android.Views;

namespace Seldetro.Droid.Views.Frags.Settings
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStack: MvxPopBackStack.PopUntil)]

    [Register("LedSettingsView")]
    public class LedSettingsView : BaseFragmentView<LedSettingsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Unlike the language and main settings views, this call has no null check, so
            // ParentActivity must already be set when the view is created.
            ParentActivity.HideActionBarWithoutLock(true);

            var view = this.BindingInflate(Resource.Layout.layout_led, null);

            return view;
        }
    }
}
