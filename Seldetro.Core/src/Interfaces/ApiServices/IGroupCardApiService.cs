/*
 * Declares GET calls for a breeding group's card (its animals, graph, info, details and group
 * metadata), each on a HomePageApi route and returning a WebResult.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IGroupCardApiService
    {
        [ApiHomePage(HomePageApi.GroupAnimals, RequestMethod.Get, true, true, false)]
        Task<WebResult<ReportResponseModel>> GetAllGroupAnimalsBreeding(int entityId, string filter, int limit, string sort);

        /// <summary>
        /// Resolution, series and events default to null and filterHealthAndDim to false, so
        /// callers may pass just the two ids.
        /// </summary>
        [ApiHomePage(HomePageApi.GroupGraph, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupGraphResultModel>> GetGroupGraphDataBreeding(int cowId, int graphId, string resolution = null, string series = null, string events = null, bool filterHealthAndDim = false);

        /// <summary>
        /// GetGroupInfo and GetGroupDetailsBreeding share the Group route and GET verb, differing
        /// only in parameters and result type.
        /// </summary>
        [ApiHomePage(HomePageApi.Group, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupInfoModel>> GetGroupInfo(int entityId);

        [ApiHomePage(HomePageApi.Group, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupCardBreedingModel>> GetGroupDetailsBreeding(int groupId, bool withAvg);

        [ApiHomePage(HomePageApi.Groups, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupsBreedingMetaDataModel>> GetGroupBreedingMetaData();
    }
}
