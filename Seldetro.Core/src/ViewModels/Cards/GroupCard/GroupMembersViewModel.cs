/*
 * Lists the animals of a group card. The base class drives loading, and this class supplies the
 * request: all group animals for the parent card's EntityId, with the current filter text,
 * LimitReport and sort text.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Events.MetaData;
using System.Threading.Tasks;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.ViewModels.Cards.GroupCard
{
    [Versioning(ViewModelType.GroupMembersViewModel, "1.0")]
    public class GroupMembersViewModel : BaseEntityMemberViewModel
    {
        #region Constructor
        public GroupMembersViewModel(IBaseEntityCardViewModel parentCard) : base(parentCard)
        {
        }
        #endregion

        protected override Task<WebResult<ReportResponseModel>> ApiCall()
        {
            return AppServices.DataService.GetAllGroupAnimalsBreeding(ParentCard.EntityId, 
                                                                      SortFilterModel.FilterText, 
                                                                      LimitReport, 
                                                                      SortFilterModel.SortText);
        }

        /// <summary>
        /// Sort changes are not saved: an empty, already completed WebResult is returned without
        /// any server call.
        /// </summary>
        protected override Task<WebResult<ReportSortSavingModel>> UpdateSortingApiCall()
        {
            return Task.FromResult(new WebResult<ReportSortSavingModel>());
        }
    }
}
