using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.Services.ApiServices
{
    /// <summary>
    /// Client for the group routine endpoints. Each method resolves its route by its own name
    /// through the dettacher, so renaming a method also changes which route it looks up.
    /// </summary>
    public class GroupRoutineApiService : IGroupRoutineApiService
    {

        /// <summary>
        /// Current Api dettacher
        /// </summary>
        private AttributeDettacher<IGroupRoutineApiService> _dettacher;

        public GroupRoutineApiService()
        {
            // The base URL is passed as a lambda, so the login service's current value is read
            // when a route is built rather than fixed when the service is constructed.
            _dettacher = AttributeDettacher<IGroupRoutineApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        #region Notes

        /// <summary>
        /// Get the notes list for group event routines
        /// </summary>
        public async Task<WebResult<CollectionResult<GroupRoutineNoteModel>>> GetNotesList()
        {
            // Unlike the metadata and save calls, no "Result" key is passed here, so the response
            // is read as a whole collection result.
            return await ApiHelper.HttpServiceInstance
                .GetAsync<CollectionResult<GroupRoutineNoteModel>>(
                    _dettacher.GetApiData(nameof(GetNotesList)));
        }

        /// <summary>
        /// Get the meta data for the group event routine notes.
        /// 
        /// </summary>
        /// <returns>Meta data for the group event routine notes.</returns>
        public virtual async Task<WebResult<GroupRoutineNoteMetadata>> GetGroupRoutineNoteMetaData()
        {
            // The projection asks the same notes route for metadata instead of the note list.
            var queryParams = new Dictionary<string, string>
            {
                {"projection", "metaData"}
            };

            // "Result" names the key the payload is read from in the response.
            return await ApiHelper.HttpServiceInstance
                .GetAsync<GroupRoutineNoteMetadata>(
                    _dettacher.GetApiData(nameof(GetGroupRoutineNoteMetaData)),
                    queryParams, "Result");
        }

        /// <summary>
        /// Save an existing group event routine note.
        /// 
        /// </summary>
        /// <param name="noteModel">The updated group event routine note.</param>
        /// <returns>The updated group event routine note.</returns>
        public async Task<WebResult<GroupRoutineNoteModel>> SaveGroupRoutineNote(GroupRoutineNoteModel noteModel)
        {
            // The note id is taken with a null-conditional, so a null model still reaches the
            // route builder, with a null id, instead of failing here.
            return await ApiHelper.HttpServiceInstance
                .PutAsync<GroupRoutineNoteModel, GroupRoutineNoteModel>(
                    _dettacher.GetApiData(nameof(SaveGroupRoutineNote), new object[] {noteModel?.Id}),
                    noteModel, null, "Result");
        }

        /// <summary>
        /// 
        /// Create a new group event routine note.
        /// 
        /// </summary>
        /// <param name="noteModel">The group event routine note to be created.</param>
        /// <returns>The newly created group event routine note.</returns>
        public async Task<WebResult<GroupRoutineNoteModel>> CreateGroupRoutineNote(GroupRoutineNoteModel noteModel)
        {
            // The created note comes back from the "Result" key, so the caller receives the
            // server's copy of it.
            return await ApiHelper.HttpServiceInstance
                .PostAsync<GroupRoutineNoteModel, GroupRoutineNoteModel>(
                    _dettacher.GetApiData(nameof(CreateGroupRoutineNote)), noteModel,
                    "Result");
        }

        /// <summary>
        /// Remove a group event routine note.
        /// 
        /// </summary>
        /// <param name="noteId">The id of the group event routine note to be removed.</param>
        /// <returns>An empty success response</returns>
        public async Task<WebResult<EmpyWebResult>> RemoveGroupRoutineNote(int noteId)
        {
            // No "Result" key is given, since the reply is read as an empty result.
            return await ApiHelper.HttpServiceInstance
                .DeleteAsync<EmpyWebResult>(
                    _dettacher.GetApiData(nameof(RemoveGroupRoutineNote), new object[]
                        {noteId}));
        }

        #endregion Notes

        #region GroupRoutineEvents

        /// <summary>
        /// Get all the group routine events.
        /// 
        /// </summary>
        /// <returns>A collection of group routine events.</returns>
        public async Task<WebResult<CollectionResult<GroupRoutineEvent>>> GetGroupRoutineEventsBreeding()
        {
            // The Breeding suffix is part of the name the route is looked up by, so it must match
            // the interface member.
            return await ApiHelper.HttpServiceInstance
                .GetAsync<CollectionResult<GroupRoutineEvent>>(
                    _dettacher.GetApiData(nameof(GetGroupRoutineEventsBreeding)));
        }

        /// <summary>
        /// Get the meta data for the group routine events.
        /// 
        /// </summary>
        /// <returns>The metar data for the group routine events.</returns>
        public async Task<WebResult<GroupRoutineEventsMetadata>> GetGroupRoutineEventsMetadataBreeding()
        {
            // Null query parameters are passed only to reach the "Result" argument.
            return await ApiHelper.HttpServiceInstance
                .GetAsync<GroupRoutineEventsMetadata>(
                    _dettacher.GetApiData(nameof(GetGroupRoutineEventsMetadataBreeding)), null, "Result");
        }

        /// <summary>
        /// Create a new group routine event.
        /// 
        /// </summary>
        /// <param name="routineEvent">the group routine event to be created</param>
        /// <returns>An empty success response or an error response.</returns>
        public async Task<WebResult<SingleErrorResultModel>> CreateGroupRoutineEventBreeding(
            ModifyGroupRoutineEvent routineEvent)
        {
            // The reply type is an error model, so a successful call can still carry a server-side
            // error in its body.
            return await ApiHelper.HttpServiceInstance
                .PostAsync<ModifyGroupRoutineEvent, SingleErrorResultModel>(
                    _dettacher.GetApiData(nameof(CreateGroupRoutineEventBreeding)), routineEvent, "Result");
        }

        /// <summary>
        /// Update an existing group routine event.
        /// 
        /// </summary>
        /// <param name="groupRoutineEventId">The id of the group routine event to be updated.</param>
        /// <param name="routineEvent">The updated group routine event.</param>
        /// <returns>An empty success response or an error response.</returns>
        public async Task<WebResult<SingleErrorResultModel>> EditGroupRoutineEventBreeding(int groupRoutineEventId,
            ModifyGroupRoutineEvent routineEvent)
        {
            // The event id goes into the route, not the body, so the body's own id is not what
            // selects the event.
            return await ApiHelper.HttpServiceInstance
                .PutAsync<ModifyGroupRoutineEvent, SingleErrorResultModel>(
                    _dettacher.GetApiData(nameof(EditGroupRoutineEventBreeding), new object[]
                        {groupRoutineEventId}), routineEvent, null, "Result");
        }

        /// <summary>
        /// Delete an existing group routine event.
        /// 
        /// </summary>
        /// <param name="groupRoutineEventId">The id of the group routine event to be deleted.</param>
        /// <returns>An empty success response or an error response.</returns>
        public async Task<WebResult<SingleErrorResultModel>> DeleteGroupRoutineEventBreeding(int groupRoutineEventId)
        {
            // Delete returns an error model read from "Result", unlike note removal, which expects
            // an empty result.
            return await ApiHelper.HttpServiceInstance
                .DeleteAsync<SingleErrorResultModel>(
                    _dettacher.GetApiData(nameof(DeleteGroupRoutineEventBreeding), new object[]
                        {groupRoutineEventId}), "Result");
        }

        #endregion GroupRoutineEvents
    }
}
