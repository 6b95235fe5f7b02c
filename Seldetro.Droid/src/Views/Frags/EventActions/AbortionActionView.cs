/*
 * Presents the abortion action screen as a fragment in the main view model's middle side panel. It
 * only overrides ResId to name the layout resource and inherits everything else from
 * BaseAbortionActionView.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.EventActions;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.EventActions
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.middleSidePanelContainer, true)]
    [Register("AbortionActionView")]
    public class AbortionActionView :
        BaseAbortionActionView<AbortionActionViewModel>
    {
        protected override int ResId
        {
            get
            {
                return Resource.Layout.view_abortion_action;
            }
        }
    }
}
