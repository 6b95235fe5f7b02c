using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Cards.GroupCard.Notes;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard.Notes
{
    /// <summary>
    /// The farm's group routine notes, shown in MainViewModel's content frame from the group
    /// list; a row opens its edit form.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("NotesListView")]
    public class NotesListView : BaseFragmentView<NotesListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.NotesListView, null);
        }
    }
}
