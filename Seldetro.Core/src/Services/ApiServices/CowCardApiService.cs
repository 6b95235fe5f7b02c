/*
 * Wraps the per-animal endpoints: events, the breeding timeline, animal details and metadata, and
 * cow graph data. Each method asks the dettacher for the address tied to its own method name, with
 * ids as route values, adds query parameters where needed and returns the shared HTTP service's
 * task without awaiting it. Reads use GetAsync, mostly with a projection query that names the view
 * wanted. Writes use PostAsync, PutAsync or DeleteAsync, with the model as the body.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Timeline;

namespace Seldetro.Core.Services.ApiServices
{
    public class CowCardApiService : ICowCardApiService
    {
        private readonly AttributeDettacher<ICowCardApiService> _dettacher;
        public CowCardApiService()
        {
            // The URL source is the login service's BaseUrl, passed as a function.
            _dettacher = AttributeDettacher<ICowCardApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }
        /// <summary>
        /// Asks the server to sort by startDateTime; the leading minus is part of the value sent.
        /// </summary>
        public Task<WebResult<CowEventsResult>> GetCowEvents(int cowId) => ApiHelper.HttpServiceInstance.GetAsync<CowEventsResult>(_dettacher.GetApiData(nameof(GetCowEvents), cowId), new Dictionary<string, string>
        {
            ["sort"] = "-startDateTime"
        });
        public Task<WebResult<TimelineBreedingResult>> GetAnimalTimelineBreeding(int animalId) => ApiHelper.HttpServiceInstance.GetAsync<TimelineBreedingResult>(_dettacher.GetApiData(nameof(GetAnimalTimelineBreeding), animalId), new Dictionary<string, string>
        {
            ["projection"] = "eventsTimeline"
        });

        public Task<WebResult<CollectionResult<Models.Events.AvailableEventsModel>>> GetAvailableEvents(int cowId) => ApiHelper.HttpServiceInstance.GetAsync<CollectionResult<Models.Events.AvailableEventsModel>>(_dettacher.GetApiData(nameof(GetAvailableEvents), cowId), new Dictionary<string, string> 
        {
            ["projection"] = "availableEvents"
        });

        /// <summary>
        /// The animal id is read from the event itself, so cowEvent must not be null and its
        /// AnimalId must be set before the call.
        /// </summary>
        public Task<WebResult<CreateCowEventResult>> CreateEvent(BaseEventModel cowEvent) => ApiHelper.HttpServiceInstance.PostAsync<BaseEventModel, CreateCowEventResult>(_dettacher.GetApiData(nameof(CreateEvent), cowEvent.AnimalId), cowEvent);

        /// <summary>
        /// Unlike CreateEvent, the ids come in as arguments and are not read from the body, so they
        /// can differ from what cowEvent holds.
        /// </summary>
        public Task<WebResult<CreateCowEventResult>> EditEvent(int cowId, int eventId, BaseEventModel cowEvent) => ApiHelper.HttpServiceInstance.PutAsync<BaseEventModel, CreateCowEventResult>(_dettacher.GetApiData(nameof(EditEvent), cowId, eventId), cowEvent);

        public Task<WebResult<EmpyWebResult>> RemoveEvent(int cowId, int eventId) => ApiHelper.HttpServiceInstance.DeleteAsync<EmpyWebResult>(_dettacher.GetApiData(nameof(RemoveEvent), cowId, eventId));

        /// <summary>
        /// Builds the address from the model's AnimalId and EventId, sends the same model as the
        /// PUT body and parses the reply as a BaseEventModel.
        /// </summary>
        public Task<WebResult<BaseEventModel>> StopEvent(BaseEventModel cowEvent) => ApiHelper.HttpServiceInstance.PutAsync<BaseEventModel, BaseEventModel>(_dettacher.GetApiData(nameof(StopEvent), cowEvent.AnimalId, cowEvent.EventId), cowEvent);

        /// <summary>
        /// The caller picks T to match the metadata of eventType; the type string goes out as the
        /// type query parameter beside the metaData projection.
        /// </summary>
        public Task<WebResult<T>> GetEventMetaData<T>(int cowId, string eventType)
        {
            var query = new Dictionary<string, string>
            {
                ["projection"] = "metaData",
                ["type"] = eventType
            };
            return ApiHelper.HttpServiceInstance.GetAsync<T>(_dettacher.GetApiData(nameof(GetEventMetaData), cowId), query);
        }

        public Task<WebResult<AnimalInfoModel>> GetAnimalInfo(int entityId)
        {
            var query = new Dictionary<string, string>
            {
                ["projection"] = "animalInfo"
            };
            return ApiHelper.HttpServiceInstance.GetAsync<AnimalInfoModel>(_dettacher.GetApiData(nameof(GetAnimalInfo), entityId), query);
        }

        public Task<WebResult<AnimalDetailsResult>> GetAnimalDetails(int cowId) => ApiHelper.HttpServiceInstance.GetAsync<AnimalDetailsResult>(_dettacher.GetApiData(nameof(GetAnimalDetails), cowId));
        public Task<WebResult<Models.Details.AnimalInfoMetaDataModel>> GetAnimalDetailsMetaData(int cowId)
        {
            var query = new Dictionary<string, string>
            {
                ["projection"] = "animalInfoMetaData"
            };
            return ApiHelper.HttpServiceInstance.GetAsync<Models.Details.AnimalInfoMetaDataModel>(_dettacher.GetApiData(nameof(GetAnimalDetailsMetaData), cowId), query);
        }
        /// <summary>
        /// Passes null as the third PutAsync argument and "Result" as the fourth, whereas
        /// EditAnimalDetails passes neither.
        /// </summary>
        public Task<WebResult<Models.Details.CowDetailsModel>> EditCowDetails(int cowId, Models.Details.CowDetailsModel cowDetails) => ApiHelper.HttpServiceInstance.PutAsync<Models.Details.CowDetailsModel, Models.Details.CowDetailsModel>(_dettacher.GetApiData(nameof(EditCowDetails), cowId), cowDetails, null, "Result");
        public Task<WebResult<EmpyWebResult>> EditAnimalDetails(int animalId, Models.Requests.AnimalDetailsRequest details) => ApiHelper.HttpServiceInstance.PutAsync<Models.Requests.AnimalDetailsRequest, EmpyWebResult>(_dettacher.GetApiData(nameof(EditAnimalDetails), animalId), details);

        /// <summary>
        /// Takes no id: GetApiData is called without arguments, and the cowsMetaData projection
        /// selects the data.
        /// </summary>
        public Task<WebResult<CowsMetadata>> GetCowMetaData() => ApiHelper.HttpServiceInstance.GetAsync<CowsMetadata>(_dettacher.GetApiData(), new Dictionary<string, string>
        {
            ["projection"] = "cowsMetaData"
        });

        public Task<WebResult<MalesMetadata>> GetMalesMetaData() => ApiHelper.HttpServiceInstance.GetAsync<MalesMetadata>(_dettacher.GetApiData(), new Dictionary<string, string>
        {
            ["projection"] = "malesMetaData"
        });

        /// <summary>
        /// resolution defaults to "Hour". The helper turns resolution, series, events and days into
        /// the query, while cowId and graphId fill the route.
        /// </summary>
        public Task<WebResult<Models.Chart.CowGraphResultModel>> GetCowGraphData(int cowId, int graphId, string resolution = "Hour", string series = null, string events = null, string days = null)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<Models.Chart.CowGraphResultModel>(_dettacher.GetApiData(nameof(GetCowGraphData), cowId, graphId), ApiHelper.GetGraphDataQueryParameters(resolution, series, events, days));
        }
        /// <summary>
        /// Passes the fixed value 3 where GetCowGraphData passes graphId, and sends no series or
        /// events.
        /// </summary>
        public Task<WebResult<Models.Chart.ShiftMilk.ShiftMilkGraphResultModel>> GetCowShiftMilkGraphData(int cowId, string resolution = "Hour", string days = null)
        {
            return ApiHelper.HttpServiceInstance.GetAsync<Models.Chart.ShiftMilk.ShiftMilkGraphResultModel>(_dettacher.GetApiData(nameof(GetCowShiftMilkGraphData), cowId, 3), ApiHelper.GetGraphDataQueryParameters(resolution, null, null, days));
        }
    }
}
