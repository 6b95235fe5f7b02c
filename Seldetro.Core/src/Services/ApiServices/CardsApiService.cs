/*
 * Sends chart setup requests for one graph type: reading a setup, saving one and resetting it.
 * Each call gets its address from the dettacher using the method name and the graph type cast to
 * int, then hands that address to the shared HTTP service without awaiting it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Services.ApiServices
{
    public class CardsApiService : ICardsApiService
    {
        private readonly AttributeDettacher<ICardsApiService> _dettacher;
        public CardsApiService()
        {
            // The base URL is handed over as a function that returns it, not as a value read at
            // this point.
            _dettacher = AttributeDettacher<ICardsApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public Task<WebResult<T>> GetSetup<T>(GraphType graphType) where T : BaseSetupModel => ApiHelper.HttpServiceInstance.GetAsync<T>(_dettacher.GetApiData(nameof(GetSetup), (int)graphType), new Dictionary<string, string>
        {
            ["projection"] = "getsetup"
        });

        public Task<WebResult<SetupResultModel>> SetSetup(GraphType graphType, BaseSetupModel setupModel) => ApiHelper.HttpServiceInstance.PutAsync<BaseSetupModel, SetupResultModel>(_dettacher.GetApiData(nameof(SetSetup), (int)graphType), setupModel);

        /// <summary>
        /// Resets through a GET with the resetsetup projection. Unlike GetSetup, it passes "Result"
        /// as the extra argument to GetAsync.
        /// </summary>
        public Task<WebResult<T>> ResetSetup<T>(GraphType graphType) where T : BaseSetupModel
        {
            var query = new Dictionary<string, string> { ["projection"] = "resetsetup" };
            return ApiHelper.HttpServiceInstance.GetAsync<T>(_dettacher.GetApiData(nameof(ResetSetup), (int)graphType), query, "Result");
        }

        /// <summary>
        /// Sends the same projection as ResetSetup, but types the reply as object and leaves out
        /// the "Result" argument.
        /// </summary>
        public Task<WebResult<object>> ResetSetupAsObject(GraphType graphType)
        {
            var query = new Dictionary<string, string> { ["projection"] = "resetsetup" };
            return ApiHelper.HttpServiceInstance.GetAsync<object>(_dettacher.GetApiData(nameof(ResetSetupAsObject), (int)graphType), query);
        }
    }
}
