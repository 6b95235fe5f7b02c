/*
 * Declares list, add, edit and remove calls for sires, all on the Bulls route and told apart only
 * by HTTP verb.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ISireApiService
    {
        [ApiHomePage(HomePageApi.Bulls, RequestMethod.Get, true, true, false)]
        Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists();

        [ApiHomePage(HomePageApi.Bulls, RequestMethod.Post, true, true, false)]
        Task<WebResult<SireModel>> AddNewSire(SireModel addSire);

        [ApiHomePage(HomePageApi.Bulls, RequestMethod.Put, true, true, false)]
        Task<WebResult<SireModel>> EditSire(SireModel updatedSire);

        /// <summary>
        /// Removal takes just the id and returns an error-type result, whereas add and edit send
        /// and return a full SireModel.
        /// </summary>
        [ApiHomePage(HomePageApi.Bulls, RequestMethod.Delete, true, true, false)]
        Task<WebResult<ErrorTypeModelResult>> RemoveSire(int sireId);
    }
}
