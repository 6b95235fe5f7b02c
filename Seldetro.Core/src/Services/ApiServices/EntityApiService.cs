/*
 * Creates, edits and removes animals and breeding groups, and lists search entities. Each call
 * forwards its model or id to the shared HTTP service at an address built by the dettacher.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;

namespace Seldetro.Core.Services.ApiServices
{
    public class EntityApiService : IEntityApiService
    {
        private readonly AttributeDettacher<IEntityApiService> _dettacher;
        public EntityApiService()
        {
            _dettacher = AttributeDettacher<IEntityApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public Task<WebResult<ErrorModelResult>> AddFemale(NewFemaleModel cowModel) => ApiHelper.HttpServiceInstance.PostAsync<NewFemaleModel, ErrorModelResult>(_dettacher.GetApiData(), cowModel);

        /// <summary>
        /// Passes "Result" to PostAsync, which AddFemale does not, although both return
        /// ErrorModelResult.
        /// </summary>
        public Task<WebResult<ErrorModelResult>> AddMale(NewMaleModel model) => ApiHelper.HttpServiceInstance.PostAsync<NewMaleModel, ErrorModelResult>(_dettacher.GetApiData(), model, "Result");

        public Task<WebResult<GroupEditBreedingModel>> CreateGroupBreeding(GroupEditBreedingModel groupModel) => ApiHelper.HttpServiceInstance.PostAsync<GroupEditBreedingModel, GroupEditBreedingModel>(_dettacher.GetApiData(), groupModel);

        /// <summary>
        /// The DELETE carries no body; the group is identified only by entityId in the route.
        /// </summary>
        public Task<WebResult<ErrorModelResult>> RemoveGroup(int entityId) => ApiHelper.HttpServiceInstance.DeleteAsync<ErrorModelResult>(_dettacher.GetApiData(nameof(RemoveGroup), entityId), "Result");


        /// <summary>
        /// Because of groupDetails?.Id, a null model passes a null id to GetApiData instead of
        /// throwing at this line.
        /// </summary>
        public Task<WebResult<GroupEditBreedingModel>> EditGroupBreeding(GroupEditBreedingModel groupDetails) => ApiHelper.HttpServiceInstance.PutAsync<GroupEditBreedingModel, GroupEditBreedingModel>(_dettacher.GetApiData(nameof(EditGroupBreeding), groupDetails?.Id), groupDetails);

        /// <summary>
        /// Takes no arguments; the SearchEntity items come back wrapped in a CollectionResult.
        /// </summary>
        public Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities() => ApiHelper.HttpServiceInstance.GetAsync<CollectionResult<SearchEntity>>(_dettacher.GetApiData());
    }
}
