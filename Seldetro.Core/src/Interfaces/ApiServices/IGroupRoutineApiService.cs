/*
 * Declares calls for group routine notes and group routine events: listing, metadata, create, edit
 * and delete. Notes use two routes: the plural Notes for listing and creating, and the singular
 * Note for saving and removing one note. Event list, create, edit and delete all share GroupEvents
 * and differ only by HTTP verb, with metadata on its own route. Each call returns a WebResult.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IGroupRoutineApiService
    {
        [ApiHomePage(HomePageApi.Notes, RequestMethod.Get, true, true, false)]
        Task<WebResult<CollectionResult<GroupRoutineNoteModel>>> GetNotesList();
        
        [ApiHomePage(HomePageApi.NotesMetadata, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupRoutineNoteMetadata>> GetGroupRoutineNoteMetaData();
        
        /// <summary>
        /// Saving sends the whole note model with no separate id and receives the same model type
        /// back.
        /// </summary>
        [ApiHomePage(HomePageApi.Note, RequestMethod.Put, true, true, false)]
        Task<WebResult<GroupRoutineNoteModel>> SaveGroupRoutineNote(GroupRoutineNoteModel noteModel);

        [ApiHomePage(HomePageApi.Notes, RequestMethod.Post, true, true, false)]
        Task<WebResult<GroupRoutineNoteModel>> CreateGroupRoutineNote(GroupRoutineNoteModel noteModel);

        /// <summary>
        /// Removal returns an empty result type, unlike the event deletes below.
        /// </summary>
        [ApiHomePage(HomePageApi.Note, RequestMethod.Delete, true, true, false)]
        Task<WebResult<EmpyWebResult>> RemoveGroupRoutineNote(int noteId);
        
        [ApiHomePage(HomePageApi.GroupEvents, RequestMethod.Get, true, true, false)]
        Task<WebResult<CollectionResult<GroupRoutineEvent>>> GetGroupRoutineEventsBreeding();

        [ApiHomePage(HomePageApi.GroupEventsMetadata, RequestMethod.Get, true, true, false)]
        Task<WebResult<GroupRoutineEventsMetadata>> GetGroupRoutineEventsMetadataBreeding();

        [ApiHomePage(HomePageApi.GroupEvents, RequestMethod.Post, true, true, false)]
        Task<WebResult<SingleErrorResultModel>> CreateGroupRoutineEventBreeding(ModifyGroupRoutineEvent routineEvent);

        /// <summary>
        /// Edit and delete address the event by groupRoutineEventId while create carries no id; all
        /// three return a single error result.
        /// </summary>
        [ApiHomePage(HomePageApi.GroupEvents, RequestMethod.Put, true, true, false)]
        Task<WebResult<SingleErrorResultModel>> EditGroupRoutineEventBreeding(int groupRoutineEventId, ModifyGroupRoutineEvent routineEvent);

        [ApiHomePage(HomePageApi.GroupEvents, RequestMethod.Delete, true, true, false)]
        Task<WebResult<SingleErrorResultModel>> DeleteGroupRoutineEventBreeding(int groupRoutineEventId);
    }
}
