/*
 * Presents the milking menu in main_frame, reusing SecondaryMenuView for its layout, list and
 * adapter; only the view model type and presentation attributes are set here.
 */
using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Menus;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Menus
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame, true, popBackStack: MvxPopBackStack.PopUntil)]
    [Register("MilkingMenuView")]
    public class MilkingMenuView : SecondaryMenuView<MilkingMenuViewModel>
    {
    }
}
