using Android.Runtime;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.AddEntity.Group;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.AddEntity.AddBull
{
    /// <summary>
    /// The bulls of a breeding group, one sire box a row, over the main screen's content frame;
    /// Back returns to the report underneath.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, AddToBackStack = true, PopBackStackImmediateFlag = MvxPopBackStack.Inclusive)]
    [Register("AddBullView")]
    public class AddBullView : BaseAddEntityView<AddBullViewModel>
    {
        protected override int ResId => Resource.Layout.AddBullView;
    }
}
