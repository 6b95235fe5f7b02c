/*
 * Declares the asynchronous calls behind a single animal's card. These cover reading, creating,
 * editing, stopping and removing its events, reading and editing its details and metadata, and
 * fetching its graph data. Each method carries an ApiHomePage attribute that names the API group
 * and HTTP verb. Every result comes back inside a WebResult, so callers check that wrapper instead
 * of receiving raw models.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Details;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Timeline;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ICowCardApiService
    {
        [ApiHomePage(HomePageApi.AnimalEvents, RequestMethod.Get, true, true)]
        Task<WebResult<CowEventsResult>> GetCowEvents(int cowId);

        /// <summary>
        /// The breeding timeline is read under the AnimalDetails group, not the AnimalEvents group
        /// used by the event listing calls.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Get, true, true)]
        Task<WebResult<TimelineBreedingResult>> GetAnimalTimelineBreeding(int animalId);

        [ApiHomePage(HomePageApi.AnimalEvents, RequestMethod.Get, true, true)]
        Task<WebResult<CollectionResult<AvailableEventsModel>>> GetAvailableEvents(int cowId);

        /// <summary>
        /// Creation takes only the event model, with no separate cow id.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalEvent, RequestMethod.Post, true, true)]
        Task<WebResult<CreateCowEventResult>> CreateEvent(BaseEventModel cowEvent);

        /// <summary>
        /// Editing addresses the event by both cow id and event id while also sending the full
        /// event model.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalEvent, RequestMethod.Put, true, true)]
        Task<WebResult<CreateCowEventResult>> EditEvent(int cowId, int eventId, BaseEventModel cowEvent);

        /// <summary>
        /// Deletion returns EmpyWebResult, so success is read from the WebResult wrapper alone,
        /// with no payload.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalEvent, RequestMethod.Delete, true, true)]
        Task<WebResult<EmpyWebResult>> RemoveEvent(int cowId, int eventId);

        /// <summary>
        /// Stopping is a PUT under the same AnimalEvent group as editing. It takes no ids and
        /// returns the event model instead of a CreateCowEventResult.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalEvent, RequestMethod.Put, true, true)]
        Task<WebResult<BaseEventModel>> StopEvent(BaseEventModel cowEvent);

        /// <summary>
        /// The caller picks the result type T to match the eventType string; nothing in the
        /// signature ties the two together.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalEvents, RequestMethod.Get, true, true)]
        Task<WebResult<T>> GetEventMetaData<T>(int cowId, string eventType);

        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Get, true, true)]
        Task<WebResult<AnimalInfoModel>> GetAnimalInfo(int entityId);

        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Get, true, true)]
        Task<WebResult<AnimalDetailsResult>> GetAnimalDetails(int cowId);

        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Get, true, true)]
        Task<WebResult<AnimalInfoMetaDataModel>> GetAnimalDetailsMetaData(int cowId);

        /// <summary>
        /// Cow details are sent and returned as CowDetailsModel. EditAnimalDetails below instead
        /// sends an AnimalDetailsRequest and returns no payload.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Put, true, true)]
        Task<WebResult<CowDetailsModel>> EditCowDetails(int cowId, CowDetailsModel cowDetails);

        [ApiHomePage(HomePageApi.AnimalDetails, RequestMethod.Put, true, true)]
        Task<WebResult<EmpyWebResult>> EditAnimalDetails(int animalId, AnimalDetailsRequest details);

        [ApiHomePage(HomePageApi.Animals, RequestMethod.Get, true, true)]
        Task<WebResult<CowsMetadata>> GetCowMetaData();

        [ApiHomePage(HomePageApi.Animals, RequestMethod.Get, true, true)]
        Task<WebResult<MalesMetadata>> GetMalesMetaData();

        /// <summary>
        /// Resolution defaults to "Hour" and the series, events and days filters default to null.
        /// The attribute gives these calls the LimitedLog special logging type.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalGraph, RequestMethod.Get, true, true,SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<CowGraphResultModel>> GetCowGraphData(int cowId, int graphId, string resolution = "Hour", string series = null, string events = null, string days = null);

        /// <summary>
        /// This shift-milk variant takes no graphId and no series or events filters, only
        /// resolution and days.
        /// </summary>
        [ApiHomePage(HomePageApi.AnimalGraph, RequestMethod.Get, true, true,SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<ShiftMilkGraphResultModel>> GetCowShiftMilkGraphData(int cowId, string resolution = "Hour", string days = null);
    }
}
