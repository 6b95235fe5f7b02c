/*
 * Inflates the pseudo-localization layout with bindings and returns it. All behaviour comes from
 * the layout's bindings to PsuedoLocalizationViewModel.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Dev;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Dev
{
    /// <summary>
    /// The pseudo-localization switch of the dev tools, shown in MainViewModel's content frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("PsuedoLocalizartionView")]
    public class PsuedoLocalizartionView : BaseFragmentView<PsuedoLocalizationViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base OnCreateView runs first, and its returned view is discarded in favour of
            // the bound layout.
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.PsuedoLocalizartionView, null);
        }
    }
}
