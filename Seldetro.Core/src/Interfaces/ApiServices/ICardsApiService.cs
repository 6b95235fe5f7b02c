/*
 * Declares the asynchronous graph setup calls, keyed by GraphType. Each call is tagged through
 * ApiHomePage with the Graph API group and an HTTP verb, and each returns its model inside a
 * WebResult wrapper.
 */
namespace Seldetro.Core.Interfaces.ApiServices
{
    using System.Threading.Tasks;
    using Seldetro.Core.Attributes;
    using Seldetro.Core.Enums;
    using Seldetro.Core.Models.Chart.Enums;
    using Seldetro.Core.Models.Chart.Setup;
    using Seldetro.Core.Models.Infra;

    public interface ICardsApiService
    {
        [ApiHomePage(HomePageApi.Graph, RequestMethod.Get, true, true)]
        Task<WebResult<T>> GetSetup<T>(GraphType graphType)
            where T : BaseSetupModel;

        [ApiHomePage(HomePageApi.Graph, RequestMethod.Put, true, true)]
        Task<WebResult<SetupResultModel>> SetSetup(GraphType graphType, BaseSetupModel setupModel);

        /// <summary>
        /// Resetting is declared as a GET under the same Graph group, not as a PUT like SetSetup.
        /// </summary>
        [ApiHomePage(HomePageApi.Graph, RequestMethod.Get, true, true)]
        Task<WebResult<T>> ResetSetup<T>(GraphType graphType)
            where T : BaseSetupModel;

        /// <summary>
        /// This is the non-generic counterpart of ResetSetup, for callers that do not know the
        /// concrete setup model type at compile time; the payload comes back untyped.
        /// </summary>
        [ApiHomePage(HomePageApi.Graph, RequestMethod.Get, true, true)]
        Task<WebResult<object>> ResetSetupAsObject(GraphType graphType);
    }
}
