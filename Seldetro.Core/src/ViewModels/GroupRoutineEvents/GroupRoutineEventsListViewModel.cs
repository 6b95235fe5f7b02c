using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.GroupEvents;
using Seldetro.Core.Models.GroupEvents.Wrappers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Core.ViewModels.Settings;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.GroupRoutineEvents
{
    /// <summary>
    /// Lists routine group events and opens the create/edit form. Metadata is loaded once and
    /// handed to the form on each navigation.
    /// </summary>
    [Versioning(ViewModelType.GroupRoutineEventsListViewModel, "1.0")]
    public class GroupRoutineEventsListViewModel : BaseViewModel<InitParams>, ISettingsSetup
    {
        #region Fields

        private GroupRoutineEventsMetadata _metadataModel;
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        private ObservableCollection<GroupRoutineEventWrapper> _items;

        private bool _isRefreshing, _isListEmpty;
        private bool _isReadOnly;

        private ICommand _newItemCommand;
        private ICommand _editItemCommand;
        private ICommand _refreshCommand;

        #endregion

        #region Properties
        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => _settingsToolBarViewModel;
            set => SetProperty(ref _settingsToolBarViewModel, value);
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ObservableCollection<GroupRoutineEventWrapper> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is refreshing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is refreshing; otherwise, <c>false</c>.
        /// </value>
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                // Assigned and raised directly without an equality check, so the view is notified
                // even when the value is unchanged.
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is list empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is list empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsListEmpty
        {
            get => _isListEmpty;
            set
            {
                SetProperty(ref _isListEmpty, value);
                // ShowAddNewItemButton derives from IsListEmpty and must be raised with it.
                RaisePropertyChanged(nameof(ShowAddNewItemButton));
            }
        }

        /// <summary>
        /// Gets a value indicating whether [Should add new item] show.
        /// Only show if there are some items on the list
        /// And the user is not in view-only mode
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Should add new item] show; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAddNewItemButton => !IsListEmpty && !IsViewOnlyUser;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        #endregion

        #region Commands

        public ICommand NewItemCommand => _newItemCommand ?? (_newItemCommand = new MvxAsyncCommand(OnNewItem));
        public ICommand EditItemCommand => _editItemCommand ?? (_editItemCommand = new MvxAsyncCommand<GroupRoutineEventWrapper>(OnEditItem));
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(OnRefreshList));

        #endregion

        #region Public Methods

        public override async Task Initialize()
        {
            await base.Initialize();
            SettingsToolBarViewModel = new SettingsToolbarWrapper(this, NavigationParameter.StringValue, false, null);
        }

        /// <summary>
        /// Views the appeared.
        /// Check the view-only mode once again, and refresh the data
        /// </summary>
        public async override void ViewAppeared()
        {
            base.ViewAppeared();
            // Read again on each appearance so a permission change takes effect when the user
            // returns to the list.
            IsReadOnly = IsViewOnlyUser;
            // Reloads on every appearance, which also shows changes made in the create form after
            // it closes.
            await OnRefreshList();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the data and loads it to the view.
        /// </summary>
        private async Task OnRefreshList()
        {
            try
            {
                IsLoading = true;
                List<Task> jobs = new List<Task>();
                // Metadata is fetched only until a fetch succeeds; a failed fetch is retried on
                // the next refresh.
                if (_metadataModel == null)
                {
                    // Both loads run in parallel on the thread pool, so the Items setter may fire
                    // property change off the UI thread.
                    jobs.Add(Task.Run(async () =>
                    {
                        var result = await AppServices.DataService.GetGroupRoutineEventsMetadataBreeding();
                        if (result.SucessWithData)
                        {
                            _metadataModel = result.Data;
                        }
                    }));
                }

                jobs.Add(Task.Run(async () =>
                {
                    var result = await AppServices.DataService.GetGroupRoutineEventsBreeding();
                    List<GroupRoutineEventWrapper> access = new List<GroupRoutineEventWrapper>();
                    if (result.SucessWithData)
                    {
                        foreach (GroupRoutineEvent routineEvent in result.Data.Result)
                        {
                            access.Add(new GroupRoutineEventWrapper(routineEvent));
                        }
                    }

                    // Items is replaced even on failure, so a failed load shows an empty list
                    // rather than the old one.
                    Items = new ObservableCollection<GroupRoutineEventWrapper>(access);
                }));

                await Task.WhenAll(jobs);
            }
            catch (Exception ex)
            {
                // An error in either load is logged and swallowed; the list still settles into an
                // empty or loaded state.
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                // Computed in finally so the empty state is correct after a failure too.
                IsListEmpty = Items.IsNullOrEmpty();
                IsRefreshing = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Navigang to the new item view
        /// </summary>
        private async Task OnNewItem()
        {
            if (IsReadOnly) return;
            // Metadata may still be null if its load failed; the form then shows no event types or
            // groups and cannot apply.
            await AppServices.NavigationService.NavigateToView<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>(ViewModelType.GroupRoutineEventsCreateViewModel, (null, _metadataModel));
        }

        /// <summary>
        /// Navigate to the edit item view
        /// </summary>
        /// <param name="eventWrapper">The group routine event</param>
        private async Task OnEditItem(GroupRoutineEventWrapper eventWrapper)
        {
            // Editing is blocked for read-only users here, so the form opens only for users who
            // may change it.
            if (IsReadOnly) return;
            await AppServices.NavigationService.NavigateToView<(GroupRoutineEventWrapper, GroupRoutineEventsMetadata)>(ViewModelType.GroupRoutineEventsCreateViewModel, (eventWrapper, _metadataModel));
        }

        #endregion
    }
}
