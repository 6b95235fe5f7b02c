/*
 * Keeps the fetched working lists in an observable collection and drives the list screen from it.
 * Initialize sets the title and does the first fetch. Every later fetch, whether from
 * ViewAppeared, the refresh command or a finished delete, goes through FetchWorkingLists, which
 * replaces the whole collection and then recomputes IsListEmpty. The create, edit and delete
 * commands do nothing for view-only users. Removal takes two steps: OnRemove only sets
 * DeleteDialogViewModel, handing it DeleteWorkingList as the callback that the dialog later runs
 * with the list's id.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using Seldetro.Core.ViewModels.WorkingList.Interfaces;
using MvvmCross.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.WorkingList
{
    /// <summary>
    /// The wand's working lists tab: lists the farm's working lists, opens one to edit, creates
    /// new ones and deletes them after a confirmation.
    /// </summary>
    [Versioning(ViewModelType.WorkingListMainViewModel, "1.0")]
    public class WorkingListMainViewModel : BaseViewModel<InitParams>, IWorkingListViewModel
    {
        #region Fields

        /// <summary>
        /// Cleared by OnRefresh once its fetch has ended; nothing in this class sets it to true.
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// Recomputed after every fetch. It is also true when a first fetch threw before any
        /// collection was assigned.
        /// </summary>
        private bool _isListEmpty;
        /// <summary>
        /// Stays null until the first fetch assigns it; ViewAppeared relies on that null to skip
        /// fetching while Initialize has not yet filled it.
        /// </summary>
        private ObservableCollection<WorkingListApiModel> _workingLists;
        private DeleteDialogViewModel _deleteDialogViewModel;
        private ICommand _newWorkingListCommand;
        private ICommand _refreshCommand;
        private ICommand _selectWorkingListCommand;
        private ICommand _removeWorkingListCommand;

        #endregion

        #region Properties

        public string ViewTitle { get; private set; }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        public bool IsListEmpty
        {
            get { return _isListEmpty; }
            set { SetProperty(ref _isListEmpty, value); }
        }

        public ObservableCollection<WorkingListApiModel> WorkingLists
        {
            get { return _workingLists; }
            set { SetProperty(ref _workingLists, value); }
        }

        /// <summary>
        /// Setting it shows the delete confirmation.
        /// </summary>
        public DeleteDialogViewModel DeleteDialogViewModel
        {
            get { return _deleteDialogViewModel; }
            set { SetProperty(ref _deleteDialogViewModel, value); }
        }

        #region Commands

        /// <summary>
        /// Each command is created on first get and then cached in its field, so every binding
        /// receives the same instance.
        /// </summary>
        public ICommand NewWorkingListCommand => _newWorkingListCommand ?? (_newWorkingListCommand = new MvxAsyncCommand(OnNewWorkingList));

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(OnRefresh));

        public ICommand SelectWorkingListCommand => _selectWorkingListCommand ?? (_selectWorkingListCommand = new MvxAsyncCommand<WorkingListApiModel>(OnWorkingListSelected));

        /// <summary>
        /// Synchronous because it only opens the confirmation; the delete itself runs later, from
        /// the dialog's callback.
        /// </summary>
        public ICommand RemoveWorkingListCommand => _removeWorkingListCommand ?? (_removeWorkingListCommand = new MvxCommand<WorkingListApiModel>(OnRemove));

        #endregion

        #endregion

        #region Lifecycle

        /// <summary>
        /// Back from creating or editing a list, the lists are fetched again.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            // A null collection means Initialize's first fetch is still the one filling the list,
            // so no second fetch is started alongside it.
            if (WorkingLists != null)
            {
                await FetchWorkingLists();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // ViewViewTitle and the base Title both get the localized text for the
            // WorkingList_Title key.
            ViewTitle = TextSource["WorkingList_Title"];
            Title = ViewTitle;

            await FetchWorkingLists();
        }

        #endregion

        #region Private Methods

        private async Task FetchWorkingLists()
        {
            try
            {
                IsLoading = true;

                // A failed call, or one without data, gives an empty collection rather than
                // keeping the old one, so the screen shows no lists instead of stale ones.
                var result = await AppServices.DataService.GetWorkingLists();
                WorkingLists = result.SucessWithData
                    ? new ObservableCollection<WorkingListApiModel>(result.Data)
                    : new ObservableCollection<WorkingListApiModel>();
            }
            catch (Exception ex)
            {
                // An exception leaves WorkingLists as it was: null on the first load, otherwise
                // the previous lists.
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                // Runs on success and failure alike; for example, a fetch returning zero lists and
                // a first fetch that threw both set IsListEmpty to true.
                IsListEmpty = WorkingLists == null || !WorkingLists.Any();
                IsLoading = false;
            }
        }

        private async Task OnRefresh()
        {
            await FetchWorkingLists();
            // The fetch is awaited first, so the indicator stays until the lists are replaced.
            // FetchWorkingLists catches its own exceptions, so this line is always reached.
            IsRefreshing = false;
        }

        private async Task OnNewWorkingList()
        {
            // View-only users cannot create lists; the command just returns.
            if (IsViewOnlyUser)
            {
                return;
            }

            await AppServices.NavigationService.NavigateToView(ViewModelType.WorkingListCreateViewModel);
        }

        private async Task OnWorkingListSelected(WorkingListApiModel workingList)
        {
            if (workingList == null || IsViewOnlyUser)
            {
                return;
            }

            // The same create view opens, given the selected list as its parameter so that it
            // edits that list.
            await AppServices.NavigationService.NavigateToView(ViewModelType.WorkingListCreateViewModel, workingList);
        }

        private void OnRemove(WorkingListApiModel workingList)
        {
            if (workingList == null || IsViewOnlyUser)
            {
                return;
            }

            // Setting the property shows the dialog. The list's id and DeleteWorkingList travel
            // with it, so the delete happens only if the dialog calls back.
            DeleteDialogViewModel = new DeleteDialogViewModel(WorkingListType.Wand, workingList.Id, DeleteWorkingList);
        }

        private async Task DeleteWorkingList(int workingListId)
        {
            try
            {
                IsLoading = true;
                var result = await AppServices.DataService.DeleteWorkingList(workingListId);
                // On an error the user sees a generic failure and the lists are not fetched again,
                // so the row stays on screen.
                if (result.HasError)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], TextSource["General_InternalServerError"]);
                    return;
                }

                // The nested fetch sets IsLoading and clears it in its own finally; the outer
                // finally below clears it once more.
                await FetchWorkingLists();
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        #endregion
    }
}
