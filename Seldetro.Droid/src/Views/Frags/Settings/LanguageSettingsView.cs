/*
 * Language settings fragment that hides the action bar when a parent activity exists and inflates
 * the bindable language layout. It chooses its presentation per navigation request instead of
 * through a fixed attribute.
 */
using Android.OS;
using MvvmCross.Presenters.Attributes;
using Android.Runtime;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Seldetro.Core.ViewModels.Settings;
using Android.Views;
using Seldetro.Droid.Extensions;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.Views.Frags.Settings
{
    [Register("LanguageSettingsView")]
    public class LanguageSettingsView : BaseFragmentView<LanguageSettingsViewModel>, IMvxOverridePresentationAttribute
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBarWithoutLock(true);
            var view = this.BindingInflate(Resource.Layout.layout_language, null);
            return view;
        }

        /// <summary>
        /// The request decides the presentation through GetPresentationAttribute(true);
        /// MainSettingsView calls the same extension with false.
        /// </summary>
        public MvxBasePresentationAttribute PresentationAttribute(MvxViewModelRequest request)
        {
            return request.GetPresentationAttribute(true);
        }
    }
}
