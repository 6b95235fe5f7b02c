/*
 * Dialog fragment whose show and dismiss commit with state loss allowed, so they can run after the
 * host activity has saved its state. These Show overrides do not set IsShow the way the base ones
 * do, and Dismiss goes through DismissAllowingStateLoss rather than the base Dismiss.
 */
using Android.OS;
using Android.Support.V4.App;
using MvvmCross.Droid.Support.V4;
using MvvmCross.ViewModels;

namespace Seldetro.Droid.CustomControls.Dialogs
{
    public class StatelessDialogFragment<TVm> : BaseMvxDailogFragment<TVm>
        where TVm : MvxViewModel
    {
        public override void Show(FragmentManager manager, string tag)
        {
            var transaction = manager.BeginTransaction();
            transaction.Add(this, tag);
            transaction.CommitAllowingStateLoss();
        }

        public override int Show(FragmentTransaction transaction, string tag)
        {
            transaction.Add(this, tag);
            transaction.CommitAllowingStateLoss();
            // Returns 0, not the identifier produced by the commit.
            return 0;
        }

        public override void Dismiss()
        {
            DismissAllowingStateLoss();
        }
    }
}
