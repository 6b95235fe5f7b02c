/*
 * Shows the dialog tester's layout as a fragment that MvvmCross places in MainViewModel's content
 * frame and adds to the back stack. Register fixes the fragment's Java class name.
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
    /// The dialog tester of the dev tools (Settings, Dev environment), shown in MainViewModel's content frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("DialogTesterRunnerView")]
    public class DialogTesterRunnerView : BaseFragmentView<DialogTesterRunnerViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // A null parent leaves the inflated view unattached, because the fragment manager adds
            // the returned view to the content frame itself.
            return this.BindingInflate(Resource.Layout.DialogTesterRunnerView, null);
        }
    }
}
