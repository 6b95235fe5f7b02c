/*
 * Parlor and milking-point calls, each an async method returning a WebResult over its response
 * model. Each is routed by an ApiHomePage attribute naming an endpoint key and a verb, and every
 * attribute also sets handleResponseWithUserAlert and useDevicePairingAuth. Every read uses Get
 * and returns a typed model. Every write uses Put, Post or Delete and returns EmpyWebResult.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Parlors;
using Seldetro.Core.Models.Terminal.AllMilkingPoints;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.Models.Terminal.MilkingPoint;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ITerminalApiService
    {
        /// <summary>
        /// GetParlorsList is the only call here that takes no parlor or entity id.
        /// </summary>
        [ApiHomePage(HomePageApi.Parlors, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<ParlorListModel>> GetParlorsList();

        [ApiHomePage(HomePageApi.Parlor, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<MilkingPointsListModel>> GetMilkingPointsList(int entityId);

        /// <summary>
        /// ParlorMilkingPoint is shared with DisablePreventMilking. Get here reads the point and
        /// Put there writes to it, and both take parlorId and milkingPointId.
        /// </summary>
        [ApiHomePage(HomePageApi.ParlorMilkingPoint, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<MilkingPointDetails>> GetMilkingPoint(int parlorId, int milkingPointId);

        [ApiHomePage(HomePageApi.ParlorMilkingPointAssign, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> AssignCow(int parlorId, int cowId, AssignCowToMilkingPointModel model);

        [ApiHomePage(HomePageApi.ParlorAllowRinsing, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> AllowRinsing(int parlorId, EnableRinsingModel model);

        [ApiHomePage(HomePageApi.ParlorMilkingPointRotaryBackGate, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> RotaryBackGateState(int parlorId, int milkingPointId, RotaryBackGateStateModel model);

        /// <summary>
        /// EnableQuickSort and DisableQuickSort share the ParlorQuickSort key and differ by verb,
        /// Post versus Delete. The Delete also takes an animalId alongside the same QuickSortModel
        /// parameter type.
        /// </summary>
        [ApiHomePage(HomePageApi.ParlorQuickSort, RequestMethod.Post, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> EnableQuickSort(int parlorId, QuickSortModel model);

        [ApiHomePage(HomePageApi.ParlorQuickSort, RequestMethod.Delete, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> DisableQuickSort(int parlorId, int animalId, QuickSortModel model);

        /// <summary>
        /// Metadata is read from the ParlorMilkingEffectivenessMetadata key, not from the
        /// ParlorMilkingEffectiveness key its update uses.
        /// </summary>
        [ApiHomePage(HomePageApi.ParlorMilkingEffectivenessMetadata, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<MilkingEffectivenessMetaDataModel>> GetMilkingEffectivenessMetadata(int entityId);

        [ApiHomePage(HomePageApi.ParlorMilkingPoint, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> DisablePreventMilking(int parlorId, int milkingPointId);

        [ApiHomePage(HomePageApi.ParlorMilkingPointEntranceId, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> RunEntranceId(int parlorId, int milkingPointId, EntranceIdActionModel model);

        /// <summary>
        /// This method and the next two have an identical attribute and the same single entityId
        /// parameter. They differ only in the model the response is read into: MilkDataModel,
        /// CowsDataModel or AbnormalMilkingModel.
        /// </summary>
        [ApiHomePage(HomePageApi.ParlorMilkingEffectiveness, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<MilkDataModel>> GetMilkingEffectivenessMilkData(int entityId);

        [ApiHomePage(HomePageApi.ParlorMilkingEffectiveness, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<CowsDataModel>> GetMilkingEffectivenessCowsData(int entityId);

        [ApiHomePage(HomePageApi.ParlorMilkingEffectiveness, RequestMethod.Get, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<AbnormalMilkingModel>> GetMilkingEffectivenessAbnormalData(int entityId);

        /// <summary>
        /// A Put on the same ParlorMilkingEffectiveness key as the three reads, sending a separate
        /// MilkingEffectivenessMetaDataUpdateModel.
        /// </summary>
        [ApiHomePage(HomePageApi.ParlorMilkingEffectiveness, RequestMethod.Put, handleResponseWithUserAlert: true, useDevicePairingAuth: true)]
        Task<WebResult<EmpyWebResult>> SetMilkingEffectivenessMetadata(int entityId, MilkingEffectivenessMetaDataUpdateModel model);
    }
}
