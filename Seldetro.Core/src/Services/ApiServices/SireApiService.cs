/*
 * Wraps four sire-list operations (list, add, edit and remove) as calls on the shared HTTP service
 * from ApiHelper. Each method asks the instance's dettacher for request data and hands it, with
 * any body, to a GET, POST, PUT or DELETE call. The resulting task is returned without being
 * awaited.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using System.Threading.Tasks;

namespace Seldetro.Core.Services.ApiServices
{
    public class SireApiService : ISireApiService
    {
        private AttributeDettacher<ISireApiService> _dettacher;

        public SireApiService()
        {
            // The lambda reads BaseUrl from the login service each time it is invoked, so no URL
            // value is captured when the service is constructed.
            _dettacher = AttributeDettacher<ISireApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public Task<WebResult<CollectionResult<SireModel>>> GetAllSireLists()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<CollectionResult<SireModel>>(_dettacher.GetApiData(), null);
        }

        public Task<WebResult<SireModel>> AddNewSire(SireModel addSire)
        {
            return ApiHelper.HttpServiceInstance.PostAsync<SireModel, SireModel>(_dettacher.GetApiData(), addSire, "Result");

        }

        public Task<WebResult<SireModel>> EditSire(SireModel updatedSire)
        {
            // updatedSire.Id is read before any request starts, so a null updatedSire throws
            // NullReferenceException here instead of returning a task.
            return ApiHelper.HttpServiceInstance.PutAsync<SireModel, SireModel>(_dettacher.GetApiData("EditSire", updatedSire.Id), updatedSire, null, "Result");
        }

        public Task<WebResult<ErrorTypeModelResult>> RemoveSire(int sireId)
        {
            return ApiHelper.HttpServiceInstance.DeleteAsync<ErrorTypeModelResult>(_dettacher.GetApiData("RemoveSire", sireId), "Result");
        }

    }
}
