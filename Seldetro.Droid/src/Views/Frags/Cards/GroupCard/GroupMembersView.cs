using Seldetro.Core.ViewModels.Cards.GroupCard;

namespace Seldetro.Droid.Views.Frags.Cards.GroupCard
{
    /// <summary>
    /// Members page of the group card: the group's animals as a single report.
    /// </summary>
    public class GroupMembersView : BaseReportSingleFragment<GroupMembersViewModel>
    {
        protected override int ResId => Resource.Layout.GroupMembersView;
    }
}
