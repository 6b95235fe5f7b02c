/*
 * Reads the data for a breeding group card: its animals as a report, graph data, group info, group
 * details and breeding metadata. Query dictionaries either come from ApiHelper or are built here,
 * and the group id fills the route through the dettacher. Each method returns the HTTP service's
 * task without awaiting it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Services.ApiServices
{
    public class GroupCardApiService : IGroupCardApiService
    {
        private readonly AttributeDettacher<IGroupCardApiService> _dettacher;
        public GroupCardApiService()
        {
            _dettacher = AttributeDettacher<IGroupCardApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        /// <summary>
        /// The helper takes limit first, then filter and sort, which differs from this method's own
        /// parameter order.
        /// </summary>
        public Task<WebResult<ReportResponseModel>> GetAllGroupAnimalsBreeding(int entityId, string filter, int limit, string sort)=> ApiHelper.HttpServiceInstance.GetAsync<ReportResponseModel>(_dettacher.GetApiData(nameof(GetAllGroupAnimalsBreeding), entityId), ApiHelper.GetReportQueryParameters(limit, filter, sort));

        /// <summary>
        /// Unlike the cow graph call, no days value is passed, and resolution defaults to null
        /// rather than "Hour".
        /// </summary>
        public Task<WebResult<GroupGraphResultModel>> GetGroupGraphDataBreeding(int cowId, int graphId, string resolution = null, string series = null, string events = null, bool filterHealthAndDim = false)
        {
            var query = ApiHelper.GetGraphDataQueryParameters(resolution, series, events);
            // Dictionary.Add throws ArgumentException if the helper has already put a filter key
            // in the query.
            if (filterHealthAndDim)
                query.Add("filter", "healthAndDim");
            return ApiHelper.HttpServiceInstance.GetAsync<GroupGraphResultModel>(_dettacher.GetApiData(nameof(GetGroupGraphDataBreeding), cowId, graphId), query);
        }

        public Task<WebResult<GroupInfoModel>> GetGroupInfo(int entityId) => ApiHelper.HttpServiceInstance.GetAsync<GroupInfoModel>(_dettacher.GetApiData(nameof(GetGroupInfo), entityId), new Dictionary<string, string> { ["projection"] = "groupInfo" });

        public Task<WebResult<GroupCardBreedingModel>> GetGroupDetailsBreeding(int groupId, bool withAvg)
        {
            // When withAvg is false, the query stays empty and no projection is sent; when it is
            // true, the projection is includeAverages.
            var query = new Dictionary<string, string>();
            if (withAvg)
                query.Add("projection", "includeAverages");
            return ApiHelper.HttpServiceInstance.GetAsync<GroupCardBreedingModel>(_dettacher.GetApiData(nameof(GetGroupDetailsBreeding), groupId), query);
        }


        public Task<WebResult<GroupsBreedingMetaDataModel>> GetGroupBreedingMetaData() => ApiHelper.HttpServiceInstance.GetAsync<GroupsBreedingMetaDataModel>(_dettacher.GetApiData(), itemKey: "Result");

    }
}
