/*
 * Shows the list of group routine notes and opens the note editor to add or edit one. Initialize
 * fetches the notes and builds a list item for each on a worker task, replacing Notes only when
 * the fetch succeeds. Before navigating to the editor it subscribes to RefreshMessage; the first
 * message received removes that subscription and, when its flag asks for it, reloads the list by
 * calling Initialize again.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Notes;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;

namespace Seldetro.Core.ViewModels.Cards.GroupCard.Notes
{
    [Versioning(ViewModelType.NotesListViewModel, version: "1.0")]
    public class NotesListViewModel : BaseViewModel<InitParams>
    {
        #region Fields

        /// <summary>
        /// Non-null only while a note editor is open; holding the token keeps the messenger
        /// subscription alive.
        /// </summary>
        private MvxSubscriptionToken _refreshMessageToken;
        private ObservableCollection<ExpendableListItemWrapper<GroupRoutineNoteModel>> _notes = new ObservableCollection<ExpendableListItemWrapper<GroupRoutineNoteModel>>();
        private bool _isBusy;
        private bool _isAddButtonVisible;
        private ICommand _addNoteCommand;
        private ICommand _refreshCommand;

        #endregion

        #region Properties

        public ObservableCollection<ExpendableListItemWrapper<GroupRoutineNoteModel>> Notes
        {
            get => _notes;
            set
            {
                // The whole collection is replaced on each load, so the change is raised for Notes
                // itself.
                _notes = value;
                RaisePropertyChanged(nameof(Notes));
            }
        }

        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public bool IsAddButtonVisible
        {
            get => _isAddButtonVisible;
            set => SetProperty(ref _isAddButtonVisible, value);
        }

        #endregion


        #region Commands

        public ICommand AddNoteCommand
        {
            get
            {
                return _addNoteCommand ?? (_addNoteCommand = new MvxAsyncCommand(ExecuteAddNoteCommand));
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(ExecuteRefreshCommand));
            }
        }

        #endregion Commands

        #region Public Methods

        public override async Task Initialize()
        {
            IsBusy = true;

            var noteModels = await AppServices.DataService.GetGroupRoutineNotes();

            // On a failed fetch Notes keeps its previous items.
            if (noteModels.HasData && !noteModels.HasError)
            {
                var tasks = new List<Task<ExpendableListItemWrapper<GroupRoutineNoteModel>>>();
                // One conversion task per note runs concurrently; Task.WhenAll returns results in
                // the order the tasks were added, so the list keeps the service's order.
                noteModels.Data.Result.ForEach(r => tasks.Add(ConvertToNoteWrapper(r)));
                Notes = new ObservableCollection<ExpendableListItemWrapper<GroupRoutineNoteModel>>(await Task.WhenAll(tasks));
            }

            IsBusy = false;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            AppServices.ApplicationProvider.HideKeyBoard();
        }

        #endregion Public Methods

        #region Private Methods

        private Task<ExpendableListItemWrapper<GroupRoutineNoteModel>> ConvertToNoteWrapper(
            GroupRoutineNoteModel model)
        {
            return Task.Run(() =>
            {
                var itemWrapper = new ExpendableListItemWrapper<GroupRoutineNoteModel>(ExecuteNoteClickCommand)
                {
                    Item = model,
                    LeftIcon = "note",
                    ExternalTitle = model.StartDateTime.ToString("MMMM dd, yyy | HH:mm"),
                    CanExpand = model.Groups?.Count > 5,
                };

                // Both texts get the same value: the localized Group_Notes text when there are no
                // groups, otherwise the names joined with commas, for example two groups A and B
                // give "A, B".
                itemWrapper.LongText = itemWrapper.ShortText = model.Groups == null || !model.Groups.Any()
                                                               ? TextSource["Group_Notes"]
                                                               : string.Join(", ", model.Groups.Select(g => g.Name));

                itemWrapper.Name = model.Name;

                return itemWrapper;
            });
        }

        private async Task ExecuteRefreshCommand()
        {
            IsBusy = true;
            await Initialize();
            // Initialize has already cleared IsBusy by this point; this assignment repeats it.
            IsBusy = false;
        }

        private async Task ExecuteAddNoteCommand()
        {
            // Subscribing before navigation ensures the message the editor publishes when it
            // closes is received.
            RegisterRefreshMessage();
            // No parameter is passed, so the editor opens in New mode.
            await AppServices.NavigationService.NavigateToView(ViewModelType.GroupRoutineNoteViewModel);
        }

        private async Task ExecuteNoteClickCommand(GroupRoutineNoteModel model)
        {
            RegisterRefreshMessage();
            var initParams = new InitParamsWithType<GroupRoutineNoteModel>
            {
                Paramater = model
            };

            // Passing the tapped note as the parameter opens the editor in Edit mode for that
            // note.
            await AppServices.NavigationService.NavigateToView(ViewModelType.GroupRoutineNoteViewModel, initParams);
        }

        private void UnregisterRefreshMessage()
        {
            if (_refreshMessageToken == null)
                return;

            AppServices.MvxMessenger.Unsubscribe<RefreshMessage>(_refreshMessageToken);
            _refreshMessageToken = null;
        }

        private void RegisterRefreshMessage()
        {
            // Returns early when already subscribed, so repeated taps never stack subscriptions.
            if (_refreshMessageToken != null)
                return;

            _refreshMessageToken = AppServices.MvxMessenger.SubscribeOnMainThread<RefreshMessage>(RefreshMessageToken);
        }

        /// <summary>
        /// async void because the messenger takes a synchronous callback; the reload is awaited
        /// inside OnRefreshMessage.
        /// </summary>
        private async void RefreshMessageToken(RefreshMessage refreshMessage)
        {
            await OnRefreshMessage(refreshMessage.ToRefresh);
        }

        private async Task OnRefreshMessage(bool toRefresh)
        {
            // Unsubscribing first makes each subscription handle exactly one message; reloading
            // happens only when the editor reports a change.
            UnregisterRefreshMessage();

            if (toRefresh)
                await Initialize();
        }

        #endregion Private Methods
    }
}
