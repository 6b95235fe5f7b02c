/*
 * Contract for a view model that shows one entity as a card. It holds the entity's id, name,
 * title, type, plan, orientation, a finishing flag and a toolbar wrapper. Three asynchronous steps
 * are declared: building the card from an id and navigation parameters, loading the entity's info,
 * and setting up the current tab.
 */
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.Wrappers;

namespace Seldetro.Core.ViewModels.Cards
{
    public interface IBaseEntityCardViewModel
    {
        CoreOrientation Orientation { get; set; }

        /// <summary>
        /// Indicates that the current entity is FinishingEntity
        /// </summary>
        bool IsFinishingEntity { get; set; }

        int EntityId { get; set; }

        string EntityName { get; }

        bool IsInMemberTabs { get; }

        string Title { get; set; }

        ApplicationPlan EntityApplicationPlan { get; set; }

        EntityTypes EntityType { get; set; }

        bool FromPresenter { get; set; }

        CardToolbarWrapper ToolbarViewModel { get; set; }

        Task CreateEntityCard(int entityId, Enums.Navigation navigationParams);

        Task GetEntityInfo();

        Task InitCurrentTab();
    }
}
