using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Cards.GroupCard.Notes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard.Notes
{
    /// <summary>
    /// The form that adds or edits a group routine note, its groups picked in the included
    /// routine_notes_add_group; its delete asks for confirmation in a dialog.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("GroupRoutineNoteView")]
    public class GroupRoutineNoteView : DialogHostFragmentView<GroupRoutineNoteViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.GroupRoutineNoteView, null);

            var set = this.CreateBindingSet<GroupRoutineNoteView, GroupRoutineNoteViewModel>();
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.DeleteDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
