/*
 * Creates or edits one group routine note: a title typed or picked from suggested common routines,
 * a start date and time, and a list of groups. Initialize picks New or Edit mode from whether a
 * note was passed in, loads metadata and groups, then fills the fields. Each change to the date,
 * time or title text re-runs ValidateSave, which shows or hides Apply. Apply creates or saves the
 * note through the data service, Remove opens a delete dialog whose callback removes it, and both
 * close the view on success. Closing through OnClose publishes a RefreshMessage carrying
 * _needRefresh, so the notes list knows whether to reload.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using System.Threading.Tasks;
using Seldetro.Core.Models.Enums;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Helpers;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Base;

using Seldetro.Core.Models.WorkingList.Wrappers;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;
using System.Linq.Expressions;

namespace Seldetro.Core.ViewModels.Cards.GroupCard.Notes
{
    [Versioning(ViewModelType.GroupRoutineNoteViewModel, version: "1.0")]
    public class GroupRoutineNoteViewModel : BaseViewModel<InitParamsWithType<GroupRoutineNoteModel>>
    {
        #region Ctor

        public GroupRoutineNoteViewModel()
        {
            // The search model is created here because InitSuggestionsList and InitNote write to
            // it during Initialize.
            InfoSearch = new AutoCompleteSearchModel<SelectableItemModel>(false);
        }

        #endregion Ctor

        #region Feilds

        /// <summary>
        /// Set true only after a successful create, save or delete, and false after a failed
        /// delete; OnClose publishes it, so closing without changes reports no refresh.
        /// </summary>
        private bool _needRefresh;
        private DeleteDialogViewModel _deleteDialogViewModel;
        private GroupRoutineNotesAddGroupsViewModel _groupRoutineNotesAddGroupsViewModel;
        private AutoCompleteSearchModel<SelectableItemModel> _infoSearch;
        private ViewMode _viewMode;
        private int? _id;
        private TimeSpan? _startTime;
        private DateTime? _startDate;
        private bool _showApply;
        private bool _showDeleteButton;
        private string _errorMessage;
        private ICommand _removeCommand;
        private ICommand _closeCommand;
        private ICommand _applyCommand;
        /// <summary>
        /// Length-restriction regex for a limit of 50, checked by InfoSearch.ValidateText against
        /// each typed title.
        /// </summary>
        private readonly string _pattern = RegexHelper.GetLengthRestrictionRegexExpression(50);

        #endregion Feilds

        #region Properties

        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get => _deleteDialogViewModel;
            set => SetProperty(ref _deleteDialogViewModel, value);
        }

        public GroupRoutineNoteMetadata GroupRoutineNoteMetadata { get; set; }

        public GroupRoutineNoteModel GroupRoutineNote { get; set; }

        public GroupRoutineNotesAddGroupsViewModel GroupRoutineNotesAddGroupsViewModel
        {
            get => _groupRoutineNotesAddGroupsViewModel;
            set => SetProperty(ref _groupRoutineNotesAddGroupsViewModel, value);
        }

        /// <summary>
        /// Raises the change by hand, so assigning null in OnDestroy still notifies bindings.
        /// </summary>
        public AutoCompleteSearchModel<SelectableItemModel> InfoSearch
        {
            get => _infoSearch;
            set
            {
                _infoSearch = value;
                RaisePropertyChanged(nameof(InfoSearch));
            }
        }

        public ViewMode ViewMode
        {
            get => _viewMode;
            private set => SetProperty(ref _viewMode, value);
        }

        public int? Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public TimeSpan? StartTime
        {
            get => _startTime;
            set
            {
                // Re-validating after each change means InitNote's own assignments of date and
                // time also update ShowApply.
                SetProperty(ref _startTime, value);
                ValidateSave();
            }
        }

        public DateTime? StartDate
        {
            get => _startDate;
            set
            {
                SetProperty(ref _startDate, value);
                ValidateSave();
            }
        }

        public bool ShowApply
        {
            get => _showApply;
            set => SetProperty(ref _showApply, value);
        }

        public bool ShowDeleteButton
        {
            get => _showDeleteButton;
            set => SetProperty(ref _showDeleteButton, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        #endregion Properties

        #region Commands

        public ICommand RemoveCommand
        {
            get
            {
                return _removeCommand ?? (_removeCommand = new MvxCommand(OnRemove));
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new MvxAsyncCommand(OnClose));
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                return _applyCommand ?? (_applyCommand = new MvxAsyncCommand(OnApply));
            }
        }

        #endregion Commands

        #region Public Methods

        /// <summary>
        /// Order matters. Metadata is loaded before the suggestion list, which reads
        /// CommonRoutines. The suggestions' reset comes before InitNote, so an edited note keeps
        /// its title.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            // A note handed in from the list is edited; none opens a new one.
            GroupRoutineNote = NavigationParameter?.Paramater;
            ViewMode = GroupRoutineNote == null ? ViewMode.New : ViewMode.Edit;

            await InitMetadata();

            var getGroupMetadataResult = await AppServices.DataService.GetGroups();

            // A failed or empty group fetch falls back to an empty list, so the groups section
            // starts with nothing to choose.
            var groupsMetadata = getGroupMetadataResult.HasData && !getGroupMetadataResult.HasError ? getGroupMetadataResult.Data?.Result : new List<SearchEntity>();
            // Without a navigation parameter there is no whitelist, so an empty list is passed
            // instead of null.
            var groupWhiteList = NavigationParameter == null ? new List<LightGroupModel>() : NavigationParameter.WhiteListGroups;

            InitSuggestionsList(GroupRoutineNoteMetadata?.CommonRoutines?.Select(s => new SelectableItemModel() { Id = s.Id, Value = s.Name }).ToList());            
            // Only entries whose EntityType is Group reach the groups view model; other search
            // entities are dropped.
            await InitNote(groupsMetadata.Where(i => i.EntityType == EntityTypes.Group).ToList(), groupWhiteList);
        }

        /// <summary>
        /// Apply is shown only to a user who is not view-only, with date, time and title all set.
        /// </summary>
        public void ValidateSave()
        {
            ShowApply = !IsViewOnlyUser && StartDate.HasValue && StartTime.HasValue && InfoSearch.Text.IsNotNullOrEmpty();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // After the first call InfoSearch is null, so a repeated OnDestroy returns here and
            // does nothing.
            if (InfoSearch == null)
                return;

            // Handlers are detached before Dispose so that no late event reaches ValidateSave on a
            // disposed model.
            InfoSearch.SelectedItemChanged -= InfoSearch_SelectedItemChanged;
            InfoSearch.TextChanged -= InfoSearch_TextChanged;

            InfoSearch.Dispose();
            InfoSearch = null;
        }

        #endregion Public Methods

        #region Protected Methods

        protected virtual void RaiseRefreshMessage()
        {
            // The notes list unsubscribes on any RefreshMessage and reloads only when its
            // ToRefresh flag is set.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this, _needRefresh));
        }

        #endregion Protected Methods

        #region Private Methods

        private async Task InitNote(List<SearchEntity> groupsMetadata, List<LightGroupModel> groupWhiteList)
        {
            switch (ViewMode)
            {
                case ViewMode.New:

                    // A new note starts today at the current time of day; Apply stays hidden until
                    // a title is entered, because ValidateSave also needs text.
                    GroupRoutineNote = new GroupRoutineNoteModel();
                    Title = TextSource[$"{nameof(GroupRoutineNote)}_NewNoteTitle"];
                    ShowDeleteButton = false;
                    GroupRoutineNote = new GroupRoutineNoteModel();
                    StartDate = DateTime.Today;
                    StartTime = DateTime.Now.TimeOfDay;

                    break;

                case ViewMode.Edit:
                    Title = TextSource[$"{nameof(GroupRoutineNote)}_EditNoteTitle"];
                    ShowDeleteButton = true;
                    // StartDateTime is split into its midnight date and its time of day, for
                    // example a note at 14:30 gives TimeOfDay 14:30:00; GetGroupRoutineNoteModel
                    // adds them back together.
                    Id = GroupRoutineNote.Id;
                    InfoSearch.Text = GroupRoutineNote.Name;
                    StartDate = GroupRoutineNote.StartDateTime.Date;
                    StartTime = GroupRoutineNote.StartDateTime.TimeOfDay;
                    break;

                default:
                    break;
            }

            // The child gets this view model as its owner; its groups are set only after the note
            // fields, from the filtered group list and the whitelist.
            GroupRoutineNotesAddGroupsViewModel = new GroupRoutineNotesAddGroupsViewModel(this);
            await GroupRoutineNotesAddGroupsViewModel.SetGroups(groupsMetadata, groupWhiteList);
        }

        private void InitSuggestionsList(List<SelectableItemModel> items)
        {
            InfoSearch.Reset();

            // An empty text is accepted as valid, so clearing the field is allowed; any other text
            // must match the length pattern.
            InfoSearch.ValidateText = s => string.IsNullOrEmpty(s) || Regex.IsMatch(s, _pattern);
            // Removing before adding keeps one subscription per handler, even if this method runs
            // again on the same search model.
            InfoSearch.TextChanged -= InfoSearch_TextChanged;
            InfoSearch.TextChanged += InfoSearch_TextChanged;
            InfoSearch.SelectedItemChanged -= InfoSearch_SelectedItemChanged;
            InfoSearch.SelectedItemChanged += InfoSearch_SelectedItemChanged;

            // Suggestions are matched on each item's Value, the common routine's name.
            InfoSearch.SuggestionsList = SearchHelper.GetSearchSuggestions(items, s => s.Value);
            ValidateSave();
        }

        private void InfoSearch_TextChanged(string obj)
        {
            ValidateSave();
        }

        private void InfoSearch_SelectedItemChanged(SelectItemModel<SelectableItemModel> item)
        {
            // The keyboard is hidden only when a suggestion is picked; a cleared selection (null)
            // leaves it open.
            ValidateSave();
            if (item != null)
                AppServices.ApplicationProvider.HideKeyBoard();
        }

        private void OnRemove()
        {
            // Id.GetValueOrDefault gives 0 when Id is null, as for a new note; the dialog is
            // handed DeleteGroupNote as its delete callback.
            DeleteDialogViewModel = new DeleteDialogViewModel(
                    header: TextSource[$"{nameof(GroupRoutineNote)}_DeleteNoteHeader"],
                    message: TextSource[$"{nameof(GroupRoutineNote)}_Paragraph1"],
                    id: Id.GetValueOrDefault(),
                    deleteFunc: DeleteGroupNote,
                    checkInternet: false);
        }

        private async Task DeleteGroupNote(int groupNoteId)
        {
            try
            {
                IsLoading = true;
                // The old error is cleared first, so a failure without a message leaves the field
                // empty rather than stale.
                ErrorMessage = string.Empty;

                var webResult = await AppServices.DataService.RemoveGroupRoutineNote(groupNoteId);

                if (webResult.HasError)
                {
                    // On failure the view stays open and no refresh is requested.
                    _needRefresh = false;
                    if (!string.IsNullOrEmpty(webResult.ErrorMessage))
                        ErrorMessage = ErrorHelper.SetError(webResult.ErrorMessage);
                    return;
                }

                // The flag must be set before OnClose, which publishes it.
                _needRefresh = true;
                await OnClose();
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnClose()
        {
            // The refresh message is published before closing, while this view model is still
            // alive to send it.
            RaiseRefreshMessage();
            await AppServices.NavigationService.CloseViewModel(this);
        }

        private async Task OnApply()
        {
            // Loading is set before the try, and the default case returns inside it, so finally
            // still resets IsLoading.
            IsLoading = true;
            try
            {
                WebResult<GroupRoutineNoteModel> webResult;


                switch (ViewMode)
                {
                    case ViewMode.New:
                        webResult = await CreateNewGroupRoutineNote();
                        break;

                    case ViewMode.Edit:
                        webResult = await SaveGroupRoutineNote();
                        break;

                    default:
                        return;
                }

                // Only a successful write hides the keyboard and closes; on error the message is
                // shown and the user can retry.
                if (!webResult.HasError)
                {
                    AppServices.ApplicationProvider.HideKeyBoard();
                    _needRefresh = true;
                    await OnClose();
                }
                else
                {
                    ErrorMessage = ErrorHelper.SetError(webResult.ErrorMessage);
                }
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task<WebResult<GroupRoutineNoteModel>> SaveGroupRoutineNote()
        {
            var groupRoutineNoteModel = GetGroupRoutineNoteModel();
            return await AppServices.DataService.SaveGroupRoutineNote(groupRoutineNoteModel);
        }

        private async Task<WebResult<GroupRoutineNoteModel>> CreateNewGroupRoutineNote()
        {
            var groupRoutineNoteModel = GetGroupRoutineNoteModel();
            return await AppServices.DataService.CreateGroupRoutineNote(groupRoutineNoteModel);
        }

        /// <summary>
        /// Builds the request from the current fields; a missing date or time defaults to
        /// DateTime.MinValue or zero, and a date at midnight plus 14:30 gives 14:30 that day. Id
        /// stays null for a new note, and each group keeps only its Id and Name.
        /// </summary>
        private GroupRoutineNoteModel GetGroupRoutineNoteModel()
        {
            return new GroupRoutineNoteModel
            {
                Id = Id,
                Name = InfoSearch.Text,
                StartDateTime = StartDate.GetValueOrDefault() + StartTime.GetValueOrDefault(),
                Groups = GroupRoutineNotesAddGroupsViewModel.GroupsItems.Select(i => new LightGroupModel
                {
                    Id = i.Group.Id,
                    Name = i.Group.Name
                }).ToList(),
            };
        }

        private async Task InitMetadata()
        {
            var getMetadata = await AppServices.DataService.GetGroupRoutineNoteMetaData();
            // Failed or empty metadata falls back to an empty object, so later reads of
            // CommonRoutines do not start from a null metadata.
            GroupRoutineNoteMetadata = getMetadata.HasData && !getMetadata.HasError ? getMetadata.Data : new GroupRoutineNoteMetadata();
        }

        #endregion Private Methods
    }
}
