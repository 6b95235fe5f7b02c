/*
 * Wraps terminal operations on parlors and milking points as calls on the shared HTTP service.
 * These cover listing, cow assignment, rinsing, the rotary back gate, quick sort, entrance id,
 * prevent-milking and milking effectiveness data. Most methods pass their own name and the
 * relevant parlor, milking point, cow, animal or entity ids to the dettacher, then issue the HTTP
 * verb with any body or parameter dictionary. The three milking effectiveness reads each add a
 * projection parameter (cows, milk or abnormal) and decode into a different model.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Parlors;
using Seldetro.Core.Models.Terminal.AllMilkingPoints;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.Models.Terminal.MilkingPoint;
using System.Threading.Tasks;

namespace Seldetro.Core.Services.ApiServices
{
    public class TerminalApiService : ITerminalApiService
    {
        private AttributeDettacher<ITerminalApiService> _dettacher;

        public TerminalApiService()
        {
            // BaseUrl is read lazily through the lambda, so each invocation sees the login
            // service's current value rather than one fixed at construction.
            _dettacher = AttributeDettacher<ITerminalApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public Task<WebResult<ParlorListModel>> GetParlorsList()
        {
            return ApiHelper.HttpServiceInstance.GetAsync<ParlorListModel>(_dettacher.GetApiData());
        }

        public Task<WebResult<MilkingPointsListModel>> GetMilkingPointsList(int entityId)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<MilkingPointsListModel>(_dettacher.GetApiData("GetMilkingPointsList", entityId));
        }

        public Task<WebResult<EmpyWebResult>> AssignCow(int parlorId, int cowId, AssignCowToMilkingPointModel model)
        {
            // The two ids go to the dettacher in the order parlorId, then cowId, and the model
            // travels as the PUT body.
            return ApiHelper.HttpServiceInstance.PutAsync<AssignCowToMilkingPointModel, EmpyWebResult>(_dettacher.GetApiData("AssignCow", parlorId, cowId), model);
        }

        public Task<WebResult<EmpyWebResult>> AllowRinsing(int parlorId, EnableRinsingModel model)
        {
            // Declared with object as the body type, as in EnableQuickSort, DisableQuickSort and
            // RunEntranceId, while the other PUT calls here name the model type.
            return ApiHelper.HttpServiceInstance.PutAsync<object, EmpyWebResult>(_dettacher.GetApiData("AllowRinsing", parlorId), model);
        }

        public Task<WebResult<EmpyWebResult>> RotaryBackGateState(int parlorId, int milkingPointId, RotaryBackGateStateModel model)
        {
            // Uses the order parlorId, then milkingPointId, which GetMilkingPoint,
            // DisablePreventMilking and RunEntranceId also follow.
            return ApiHelper.HttpServiceInstance.PutAsync<RotaryBackGateStateModel, EmpyWebResult>(_dettacher.GetApiData("RotaryBackGateState", parlorId, milkingPointId), model);
        }

        public Task<WebResult<EmpyWebResult>> EnableQuickSort(int parlorId, QuickSortModel model)
        {
            return ApiHelper.HttpServiceInstance.PostAsync<object, EmpyWebResult>(_dettacher.GetApiData("EnableQuickSort", parlorId), model);
        }

        public Task<WebResult<EmpyWebResult>> DisableQuickSort(int parlorId, int animalId, QuickSortModel model)
        {
            // Unlike the DeleteAsync calls in the other services here, this DELETE sends a body:
            // the QuickSortModel goes along with the parlorId and animalId request data.
            return ApiHelper.HttpServiceInstance.DeleteAsync<object, EmpyWebResult>(_dettacher.GetApiData("DisableQuickSort", parlorId, animalId), model);
        }

        public Task<WebResult<MilkingPointDetails>> GetMilkingPoint(int parlorId, int milkingPointId)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<MilkingPointDetails>(_dettacher.GetApiData("GetMilkingPoint", parlorId, milkingPointId));
        }

        public Task<WebResult<CowsDataModel>> GetMilkingEffectivenessCowsData(int entityId)
        {
            // Sends projection=cows with the entityId-based request data. The milk and abnormal
            // reads below follow the same pattern with projection=milk and projection=abnormal.
            var dictionary = new System.Collections.Generic.Dictionary<string, string> { { "projection", "cows" } };
            return ApiHelper.HttpServiceInstance.GetAsync<CowsDataModel>(_dettacher.GetApiData("GetMilkingEffectivenessCowsData", entityId), dictionary);
        }

        public Task<WebResult<MilkingEffectivenessMetaDataModel>> GetMilkingEffectivenessMetadata(int entityId)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<MilkingEffectivenessMetaDataModel>(_dettacher.GetApiData("GetMilkingEffectivenessMetadata", entityId));
        }

        public Task<WebResult<EmpyWebResult>> DisablePreventMilking(int parlorId, int milkingPointId)
        {
            // A null body is passed, so only the method name, parlorId and milkingPointId given to
            // the dettacher distinguish this PUT.
            return ApiHelper.HttpServiceInstance.PutAsync<object, EmpyWebResult>(_dettacher.GetApiData("DisablePreventMilking", parlorId, milkingPointId), null);
        }

        public Task<WebResult<MilkDataModel>> GetMilkingEffectivenessMilkData(int entityId)
        {
            var dictionary = new System.Collections.Generic.Dictionary<string, string> { { "projection", "milk" } };
            return ApiHelper.HttpServiceInstance.GetAsync<MilkDataModel>(_dettacher.GetApiData("GetMilkingEffectivenessMilkData", entityId), dictionary);
        }

        public Task<WebResult<AbnormalMilkingModel>> GetMilkingEffectivenessAbnormalData(int entityId)
        {
            var dictionary = new System.Collections.Generic.Dictionary<string, string> { { "projection", "abnormal" } };
            return ApiHelper.HttpServiceInstance.GetAsync<AbnormalMilkingModel>(_dettacher.GetApiData("GetMilkingEffectivenessAbnormalData", entityId), dictionary);
        }

        public Task<WebResult<EmpyWebResult>> RunEntranceId(int parlorId, int milkingPointId, EntranceIdActionModel model)
        {
            return ApiHelper.HttpServiceInstance.PutAsync<object, EmpyWebResult>(_dettacher.GetApiData("RunEntranceId", parlorId, milkingPointId), model);
        }

        public Task<WebResult<EmpyWebResult>> SetMilkingEffectivenessMetadata(int entityId, MilkingEffectivenessMetaDataUpdateModel model)
        {
            // The matching read, GetMilkingEffectivenessMetadata, takes only entityId, whereas
            // this update also sends a MilkingEffectivenessMetaDataUpdateModel as the PUT body.
            return ApiHelper.HttpServiceInstance.PutAsync<MilkingEffectivenessMetaDataUpdateModel, EmpyWebResult>(_dettacher.GetApiData("SetMilkingEffectivenessMetadata", entityId), model);
        }
    }
}
