/*
 * Base view model for a list report shown inside an entity card. It is allowed to refresh only
 * while the parent card is on its members tab. After each load it copies its row count and filter
 * state into the parent card's toolbar. RefreshEntityMembers clears sort and filter options, marks
 * the data as needing a refresh, and reloads.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.ViewModels.Reports;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Cards
{
    [Versioning(ViewModelType.BaseEntityMemberViewModel)]
    public abstract class BaseEntityMemberViewModel : BaseReportsViewModel
    {
        protected readonly IBaseEntityCardViewModel ParentCard;
        protected BaseEntityMemberViewModel(IBaseEntityCardViewModel parentCard)
        {
            ParentCard = parentCard;
            HasSavePreferencesButton = false;
        }

        protected override bool EnableRefresh => ParentCard.IsInMemberTabs;

        public async Task RefreshEntityMembers()
        {
            // Options are cleared before the reload, so each RefreshEntityMembers call starts from
            // an empty sort and filter state.
            SortFilterModel.ClearOptions(true);
            NeedToRefesh = true;
            await RefreshData();
        }

        public override void FinishLoading()
        {
            base.FinishLoading();
            ParentCard.ToolbarViewModel.RightText = ToolbarViewModel.RowCount;
            // The parent's left icon shows filter_add only while sort or filter is enabled;
            // otherwise it is cleared to null.
            ParentCard.ToolbarViewModel.LeftIcon = SortFilterModel.EnableSortOrFilter ? "filter_add" : null;
        }

        protected override void SetTitle(string title)
        {
            if (!string.IsNullOrEmpty(title)) title = ParentCard.Title;
            base.SetTitle(title);
        }

        public override void OnRefreshMessage(bool toRefresh)
        {
            base.OnRefreshMessage(toRefresh);
            // The reload is not awaited. Its task goes to SafeFireAndForget with false, so this
            // void override returns at once.
            RefreshData().SafeFireAndForget(false);
        }
    }
}
