/*
 * Declares asynchronous create, edit, delete and search calls for animals and breeding groups;
 * each method's ApiHomePage attribute names its HomePageApi route and HTTP verb, and every call
 * returns a WebResult.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IEntityApiService
    {
        [ApiHomePage(HomePageApi.AnimalsCows, RequestMethod.Post, true, true, false)]
        Task<WebResult<ErrorModelResult>> AddFemale(NewFemaleModel cowModel);

        [ApiHomePage(HomePageApi.AnimalsMales, RequestMethod.Post, true, true, false)]
        Task<WebResult<ErrorModelResult>> AddMale(NewMaleModel model);

        /// <summary>
        /// Edit uses the singular Group route and takes only the model, so the group's identity
        /// travels inside it; create posts the same model type to the plural Groups route.
        /// </summary>
        [ApiHomePage(HomePageApi.Group, RequestMethod.Put, true, true, false)]
        Task<WebResult<GroupEditBreedingModel>> EditGroupBreeding(GroupEditBreedingModel groupDetails);

        [ApiHomePage(HomePageApi.Groups, RequestMethod.Post, true, true, false)]
        Task<WebResult<GroupEditBreedingModel>> CreateGroupBreeding(GroupEditBreedingModel groupModel);

        [ApiHomePage(HomePageApi.Group, RequestMethod.Delete, true, true, false)]
        Task<WebResult<ErrorModelResult>> RemoveGroup(int entityId);

        /// <summary>
        /// The one call here with limited logging, and the only one taking no input.
        /// </summary>
        [ApiHomePage(HomePageApi.Search, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<CollectionResult<SearchEntity>>> GetSearchEntities();
    }
}
