/*
 * Drives a report screen: a derived class supplies the fetch call, and this base turns the
 * response into row view models, colours their cells, fills the toolbar with a title, a row count
 * or aggregation, and icons, and wires per-row swipe actions to event screens. RefreshData is the
 * central path, reached from OnNavigateTo, pull-to-refresh, clearing sort/filter and some row
 * actions. It calls ApiCall only while NeedToRefesh is set, and clears the flag before the call.
 * The sort/filter state lives in a shared repository entry keyed by the concrete type name, so the
 * filter and sort screens edit the same entry. Before leaving for another screen the code
 * subscribes to RefreshMessage, and the first message received sets NeedToRefesh and ends the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Messages;
using Seldetro.Core.Models;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.Requests;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Core.ViewModels.Reports.Dialogs;
using MvvmCross.Commands;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.Reports
{
    [Versioning(ViewModelType.BaseReportsViewModel, "1.0")]
    public abstract class BaseReportsViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Column key that gets special treatment in two places: SetReportRowColor colours its
        /// cells with the breeding helper, and BuildDataRow attaches a BreedingWindowWrapper to any
        /// row holding a cell with this key.
        /// </summary>
        private const string BreedingWindowsKeyColumnName = "TimeToInseminationCalculation";
        /// <summary>
        /// Non-null exactly while a RefreshMessage subscription is active; RegisterRefreshMessage
        /// checks it so repeated calls never stack subscriptions.
        /// </summary>
        private MvvmCross.Plugin.Messenger.MvxSubscriptionToken _refreshMessageToken;
        /// <summary>
        /// Row count captured by SetupToolbar only while this is empty, the model has a default
        /// filter and no filter is active; once set it becomes the denominator of the "count/total"
        /// toolbar text.
        /// </summary>
        private string DefaultRowTotalFilter;

        #region Commands

        /// <summary>
        /// Backing field for SecondarySortCommand, which toggles InsemFilter rather than sorting.
        /// </summary>
        private ICommand _sortCommand;
        private ICommand _showSortFilterModeCommand;
        private ICommand _navigateToFilterView;
        private ICommand _navigateToSortView;
        private ICommand _clearSortFilterCommand;
        private ICommand _refreshCommand;
        private ICommand _turnOnLedCommand;

        #endregion Commands

        #region Props

        private ToolbarWrapper _toolbarViewModel;
        /// <summary>
        /// Starts as an empty list so ChangeDisplayType and row lookups have something to enumerate
        /// before the first fetch; OnDestroy sets it to null.
        /// </summary>
        private List<ReportRowViewModel> _reportItems = new List<ReportRowViewModel>();

        private List<SetupMenu> _setupMenus;
        private List<SetupMenu> _ledSetupMenus;
        private ApplicationPackage _currentItem;
        /// <summary>
        /// Defaults to true until InitSpecialAction copies Meta.IsAllowOverrideSorting; the value
        /// is forwarded to the sort screen.
        /// </summary>
        private bool _hasSavePreferencesButton = true;
        private ReportInsemFilter _insemFilter;

        /// <summary>
        /// Passed with every analytics event and card navigation so they can tell the finishing
        /// package from the others.
        /// </summary>
        public bool IsFinishingEntity => CurrentItem == ApplicationPackage.Finishing;

        public bool HasSavePreferencesButton
        {
            get => _hasSavePreferencesButton;
            set => SetProperty(ref _hasSavePreferencesButton, value);
        }

        protected int LimitReport => 1000;

        public FilterModel CurrentFilter { get; set; }

        /// <summary>
        /// Runtime type name of the concrete report, so each report class has its own entry in the
        /// shared SortFilterCollection, and instances of the same class share that entry.
        /// </summary>
        protected string Key => GetType().Name;

        /// <summary>
        /// Gate for the network fetch in RefreshData: the fetch runs only when this is true, and it
        /// is reset to false just before ApiCall. The constructor, RefreshMessage, pull-to-refresh
        /// and some actions set it again.
        /// </summary>
        public bool NeedToRefesh { get; set; }
        /// <summary>
        /// Cleared at the start of every RefreshData and refilled from Meta.ReportTime only in
        /// SetupToolbar, which runs after InitSpecialAction; InitSpecialAction reads it when
        /// deciding whether to include default sort and filter.
        /// </summary>
        public string PastReportTime { get; set; }
        public string ReportName { get; set; }
        /// <summary>
        /// Starts as Short; ChangeDisplayType changes it, and BuildDataRow stamps it on every new
        /// row.
        /// </summary>
        public ReportType ReportDisplayType { get; protected set; }
        /// <summary>
        /// Last successful response. Its Rows are set to null after the row view models are built,
        /// while Meta, Columns, Coloring, RowActions and Navigation stay for later lookups by
        /// toolbar, actions and navigation code.
        /// </summary>
        protected Models.Reports.ReportResponseModel ReportResponse { get; set; }

        public ToolbarWrapper ToolbarViewModel
        {
            get => _toolbarViewModel;
            set => SetProperty(ref _toolbarViewModel, value);
        }

        protected string FilterColumnName { get; set; }
        /// <summary>
        /// Set true in the constructor and cleared after the first successful response; nothing
        /// else in this class reads it.
        /// </summary>
        protected bool UseDefualtFilter { get; set; }
        /// <summary>
        /// Always replaced with a new list rather than mutated, so SetProperty sees a different
        /// reference and raises the change.
        /// </summary>
        public virtual List<ReportRowViewModel> ReportItems { get => _reportItems; set => SetProperty(ref _reportItems, value); }
        public List<SetupMenu> SetupMenus
        {
            get => _setupMenus;
            set => SetProperty(ref _setupMenus, value);
        }

        public List<SetupMenu> LedSetupMenus
        {
            get => _ledSetupMenus;
            set => SetProperty(ref _ledSetupMenus, value);
        }

        public ApplicationPackage CurrentItem
        {
            get => _currentItem;
            set => SetProperty(ref _currentItem, value);
        }

        /// <summary>
        /// The setter reads ToolbarViewModel after storing the value, so the toolbar must exist
        /// before any assignment, and a null value cannot be assigned without an exception.
        /// </summary>
        public ReportInsemFilter InsemFilter
        {
            get { return _insemFilter; }
            set
            {
                SetProperty(ref _insemFilter, value);
                InsemFilter.ButtonState = ToolbarViewModel.SetSortEnabled;
            }
        }

        /// <summary>
        /// Each read goes back to the shared repository: AddOrGet returns the entry stored under
        /// Key (empty string if Key were null) and re-attaches the toolbar's filter-enabled state.
        /// Writes store the value under the same key, filling ButtonState only when it is missing,
        /// and raise the change. Several reads in one method therefore all hit the repository.
        /// </summary>
        public SortFilterModel SortFilterModel
        {
            get
            {
                var item = AppServices.AppRepository.SortFilterCollection.AddOrGet(Key ?? string.Empty);
                item.ButtonState = ToolbarViewModel.SetFilterEnabled;
                return item;
            }
            set
            {
                if (value.ButtonState == null)
                {
                    value.ButtonState = ToolbarViewModel.SetFilterEnabled;
                }
                AppServices.AppRepository.SortFilterCollection.AddOrUpdate(Key ?? string.Empty, value);
                RaisePropertyChanged(() => SortFilterModel);
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged; Refresh sets it
        /// false in its finally block to end the pull-to-refresh indicator.
        /// </summary>
        public virtual bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        /// <summary>
        /// Each row action sets this to true before acting; because the notification is raised even
        /// when the value is already true, every action produces a change event.
        /// </summary>
        public virtual bool CloseSwipe
        {
            get => _closeSwipe;
            set
            {
                _closeSwipe = value;
                RaisePropertyChanged(nameof(CloseSwipe));
            }
        }

        /// <summary>
        /// Filled by rows through the callback passed in BuildDataRow and cleared in
        /// OnNavigateFrom.
        /// </summary>
        public BreedingWindowDialogViewModel BreedingWindowDialogViewModel
        {
            get => _breedingWindowDialogViewModel;
            set => SetProperty(ref _breedingWindowDialogViewModel, value);
        }

        #endregion Props

        #region Abstract Methods

        /// <summary>
        /// Supplied by each concrete report; called only from RefreshData, and only while
        /// NeedToRefesh is set.
        /// </summary>
        protected abstract Task<WebResult<Models.Reports.ReportResponseModel>> ApiCall();
        /// <summary>
        /// Reached through the SavePreferences delegate that NavigateToSortView hands to the sort
        /// screen.
        /// </summary>
        protected abstract Task<WebResult<ReportSortSavingModel>> UpdateSortingApiCall();

        #endregion Abstract Methods

        /// <summary>
        /// ToolbarViewModel must be assigned before InsemFilter, because the InsemFilter setter
        /// reads ToolbarViewModel.SetSortEnabled. Both commands are created lazily by their getters
        /// when passed here.
        /// </summary>
        protected BaseReportsViewModel()
        {
            ToolbarViewModel = new ToolbarWrapper(ShowSortFilterModeCommand, SecondarySortCommand);
            InsemFilter = new ReportInsemFilter();
            NeedToRefesh = true;
            ReportDisplayType = ReportType.Short;
            UseDefualtFilter = true;
        }

        /// <summary>
        /// Collects the NavigationId of each current row that has one, as strings in row order, and
        /// opens the LED screen with them and the given report id. Rows without an id are skipped,
        /// and an empty list still navigates.
        /// </summary>
        public async Task TurnOnLed(int reportID)
        {
            var listOfids = new List<string>();
            foreach (var reportItem in ReportItems)
            {
                if (reportItem.NavigationId.HasValue)
                {
                    listOfids.Add(reportItem.NavigationId.Value.ToString());
                }
            }
            var initParamasWithtype = new InitParamsWithType<TurnOnLedModel>
            {
                Paramater = new TurnOnLedModel
                {
                    AnimalIdsList = listOfids,
                    ReportId = reportID
                }
            };

            await AppServices.NavigationService.NavigateToView(ViewModelType.TurnOnLedViewModel, initParamasWithtype);
        }

        /// <summary>
        /// Toolbar's secondary action: each execution flips InsemFilter.IsSelected, which
        /// SetCountOrAggregation reads to show a filtered "count/total" figure.
        /// </summary>
        private ICommand SecondarySortCommand
        {
            get
            {
                if (_sortCommand == null)
                {
                    _sortCommand = new MvxCommand(() =>
                    {
                        InsemFilter.IsSelected = !InsemFilter.IsSelected;
                    });
                }
                return _sortCommand;
            }
        }

        /// <summary>
        /// Closing always works, while opening needs EnableSortOrFilter. For example, visible=true
        /// closes to false; visible=false with EnableSortOrFilter=false stays false.
        /// </summary>
        public ICommand ShowSortFilterModeCommand
        {
            get
            {
                if (_showSortFilterModeCommand == null)
                {
                    _showSortFilterModeCommand = new MvxCommand(() =>
                    {
                        SortFilterModel.IsVisible = !SortFilterModel.IsVisible && SortFilterModel.EnableSortOrFilter;
                    });
                }
                return _showSortFilterModeCommand;
            }
        }

        /// <summary>
        /// Subscribes before navigating so the filter screen's RefreshMessage can set NeedToRefesh
        /// for the next OnNavigateTo. Passing Key lets that screen reach the same repository entry.
        /// </summary>
        public ICommand NavigateToFilterView
        {
            get => _navigateToFilterView
                   ?? (_navigateToFilterView = new MvxAsyncCommand(async () =>
                   {
                       RegisterRefreshMessage();
                       SortFilterModel.IsVisible = false;
                       var toolbarParams = new ActionEventToolbarParams { HasMenu = false, HasSavePreferencesButton = false, Key = Key };
                       await AppServices.NavigationService.NavigateToView(ViewModelType.FiltersViewModel, new InitParamsWithType<ActionEventToolbarParams>
                       {
                           StringValue = TextSource["EventActionView_ReportFiltering"],
                           Paramater = toolbarParams
                       });
                   }));
        }

        /// <summary>
        /// Same flow as the filter command, but it also hands over the save-preferences flag and
        /// the SavePreferences delegate so the sort screen can persist sorting through
        /// UpdateSortingApiCall.
        /// </summary>
        public ICommand NavigateToSortView
        {
            get => _navigateToSortView
                   ?? (_navigateToSortView = new MvxAsyncCommand(async () =>
                   {
                       RegisterRefreshMessage();
                       SortFilterModel.IsVisible = false;
                       var toolbarParams = new ActionEventToolbarParams()
                       {
                           HasMenu = false,
                           HasSavePreferencesButton = HasSavePreferencesButton,
                           Key = Key,
                           SavePreferences = SavePreferences
                       };
                       await AppServices.NavigationService.NavigateToView(ViewModelType.SortViewModel, new InitParamsWithType<ActionEventToolbarParams>
                       {
                           StringValue = TextSource["EventActionView_ReportSorting"],
                           Paramater = toolbarParams
                       });
                   }));
        }

        /// <summary>
        /// Clears the stored options, forces a fresh fetch and reloads at once; any exception is
        /// logged instead of escaping the command.
        /// </summary>
        public ICommand ClearSortFilterCommand
        {
            get => _clearSortFilterCommand
                   ?? (_clearSortFilterCommand = new MvxAsyncCommand(async () =>
                   {
                       try
                       {
                           SortFilterModel.ClearOptions(false);
                           NeedToRefesh = true;
                           await RefreshData();
                       }
                       catch (Exception exception)
                       {
                           AppServices.LogService.HandleException(exception);
                       }

                   }));
        }

        /// <summary>
        /// Pull-to-refresh entry; see Refresh.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand
                                          ?? (_refreshCommand = new MvxAsyncCommand(Refresh));
        /// <summary>
        /// Bound with the report id as its parameter.
        /// </summary>
        public ICommand TurnOnLedCommand => _turnOnLedCommand
                                            ?? (_turnOnLedCommand = new MvxAsyncCommand<int>(TurnOnLed));

        /// <summary>
        /// Forces a fetch and, in finally, always turns off the refresh indicator, even if
        /// RefreshData throws.
        /// </summary>
        private async Task Refresh()
        {
            try
            {
                NeedToRefesh = true;
                await RefreshData();
            }
            finally
            {
                IsRefreshing = false;
            }
        }

        /// <summary>
        /// Derived reports can return false to stop OnNavigateTo from loading automatically.
        /// </summary>
        protected virtual bool EnableRefresh => true;

        /// <summary>
        /// Sequence: apply any filter passed in navigation, fetch and rebuild rows if NeedToRefesh,
        /// set the title and sort/filter options, then configure the toolbar. Everything after the
        /// fetch runs even when no fetch happened, using the previous ReportResponse. Exceptions
        /// are logged, and the finally block always ends loading and removes the network-error
        /// retry.
        /// </summary>
        protected virtual async Task RefreshData()
        {
            // Registers this method as the retry target for network errors; the registration is
            // removed in finally.
            RegisterForNetWorkError(RefreshData);
            try
            {
                IsLoading = true;

                // A filter passed as JSON in the navigation parameter is applied once; clearing
                // JsonParams keeps later refreshes from re-applying it over user changes.
                if (!string.IsNullOrEmpty(NavigationParameter?.JsonParams))
                {
                    CurrentFilter = NavigationParameter.JsonParams.DeSerializerResponse<FilterModel>();
                    NavigationParameter.JsonParams = null;
                }

                if (CurrentFilter != null)
                {
                    // Replaces the stored filter option with the same Key, or adds it, so the
                    // filter is part of the state used by InitSpecialAction and the toolbar.
                    SortFilterModel.FilterOptions.AddOrUpdate(CurrentFilter, i => i.Key == CurrentFilter.Key);
                }

                PastReportTime = null;
                if (NeedToRefesh)
                {
                    NeedToRefesh = false;
                    // ConfigureAwait(false) means the rest of this method may continue off the
                    // original synchronization context.
                    var response = await ApiCall().ConfigureAwait(false);

                    // On failure ReportResponse keeps the previous response. That response's Rows
                    // were cleared after the last build, so InitReportItems then produces an empty
                    // list.
                    if (response.SucessWithData)
                    {
                        ReportResponse = response.Data;
                        if (UseDefualtFilter)
                        {
                            UseDefualtFilter = false;
                        }
                    }
                    await InitReportItems();
                }

                // Clears the title first; InitSpecialAction sets it again from the report name
                // when Meta is present.
                SetTitle(null);

                InitSpecialAction();

                // The report's meta decides whether the sort and filter controls are shown at all.
                if (ReportResponse.Meta.ShowFilterAndSorting)
                {
                    SetupToolbar();
                }
                else
                {
                    SetToolbarWithoutFilter();
                }
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                // FinishLoading is a hook for derived classes; it runs before IsLoading drops to
                // false.
                FinishLoading();
                UnRegisterForNetWorkError();
                IsLoading = false;
            }
        }

        /// <summary>
        /// Builds rows on a thread-pool task, in the server's row order. It applies colours, then
        /// sets the raw Rows to null and publishes the list. With a null response or no rows,
        /// ReportItems becomes an empty list.
        /// </summary>
        private Task InitReportItems()
        {
            return Task.Run(() =>
            {
                var fullReport = new List<ReportRowViewModel>();
                if (ReportResponse != null && ReportResponse.Rows.IsNotNullOrEmpty())
                {
                    for (var i = 0; i < ReportResponse.Rows.Count; i++)
                    {
                        var row = BuildDataRow(ReportResponse.Rows[i]);
                        fullReport.Add(row);
                    }
                    SetReportRowColor(fullReport);

                    ReportResponse.Rows = null;
                }

                ReportItems = fullReport;
            });
        }

        /// <summary>
        /// Collects (cell, colour) pairs from up to three sources and then writes each colour to
        /// its cell; pairs with a null cell are ignored. For example, if Coloring holds row 3 with
        /// key "A" colour X and row 3 with no key colour Y, cell A of row 3 first gets X and then
        /// Y, because whole-row pairs are appended later and applied later.
        /// </summary>
        private void SetReportRowColor(IEnumerable<ReportRowViewModel> fullReport)
        {
            if (ReportResponse == null)
                return;
            var listOfReportCellDataContext = new List<Tuple<ReportCellDataContext, string>>();
            if (ReportResponse.Coloring != null)
            {
                // Cross-joins colour entries with rows on RowNumber and resolves the cell by
                // ColumnKey; entries with an empty or unknown key yield a null cell here and are
                // skipped when applied.
                listOfReportCellDataContext = ReportResponse.Coloring
                                               .SelectMany(color => fullReport,
                                                           (color, row) => new { color, row })
                                               .Where(a => a.color.RowNumber == a.row.RowNumber)
                                               .Select(a => new
                                               {
                                                   a.color,
                                                   cell = a.color.ColumnKey.IsNullOrEmpty() || !a.row.DisplayCells.ContainsKey(a.color.ColumnKey) ? null : a.row.DisplayCells[a.color.ColumnKey]
                                               })
                                               .Select(a => new Tuple<ReportCellDataContext, string>(a.cell, a.color.ColorType)).ToList();

                if (ReportResponse.Coloring.Any(colorModel => string.IsNullOrEmpty(colorModel.ColumnKey)))
                {
                    // Entries without a ColumnKey paint every cell of their row. ToDictionary
                    // throws if two such entries share a RowNumber, and that exception surfaces
                    // through RefreshData's catch.
                    var rowsToPaint = ReportResponse.Coloring.Where(colorModel => string.IsNullOrEmpty(colorModel.ColumnKey)).ToDictionary(row => row.RowNumber, row => row.ColorType);
                    var rowColors = fullReport.Where(row => rowsToPaint.ContainsKey(row.RowNumber));

                    foreach (var row in rowColors)
                    {
                        foreach (var cell in row.DisplayCells)
                        {
                            listOfReportCellDataContext.Add(new Tuple<ReportCellDataContext, string>(cell.Value,
                                                                                                     rowsToPaint[
                                                                                                         row.RowNumber]));
                        }
                    }
                }
            }

            // When the report has the breeding-window column, the list is rebuilt from that column
            // alone, dropping every pair collected from Coloring. Each row's breeding cell is
            // coloured from its data value by the breeding helper.
            if (ReportResponse.Columns.Any(c => c.Key == BreedingWindowsKeyColumnName))
            {
                listOfReportCellDataContext = fullReport.Select(row => new
                {
                    row,
                    cell = row.DisplayCells.ContainsKey(BreedingWindowsKeyColumnName) ? row.DisplayCells[BreedingWindowsKeyColumnName] : null
                }).Select(a => new Tuple<ReportCellDataContext, string>(a.cell, a.cell == null ? null : Seldetro.Core.Helpers.ReportHelper.GetCellColorBreeding(a.cell.Data.Value))).ToList();
            }

            if (!listOfReportCellDataContext.IsNotNullOrEmpty())
            {
                return;
            }
            foreach (var item in listOfReportCellDataContext)
            {
                if (item.Item1 != null)
                {
                    item.Item1.ColorName = item.Item2;
                }
            }
        }

        /// <summary>
        /// Stores the type for rows built later, pushes it to existing rows, then reassigns a copy
        /// of the list so bindings see a new reference. With no rows only the stored value changes.
        /// </summary>
        public void ChangeDisplayType(ReportType displayType)
        {
            ReportDisplayType = displayType;

            if (!ReportItems.IsNotNullOrEmpty())
                return;

            foreach (var item in ReportItems)
            {
                item.ReportDisplayType = displayType;
            }
            ReportItems = new List<ReportRowViewModel>(ReportItems);
        }

        /// <summary>
        /// Runs after every RefreshData, with or without a fetch; it does nothing without meta. The
        /// stored SortFilterModel is replaced when its Name differs from the localized report
        /// title, so a report with another title starts with fresh options. Options are built only
        /// once per model, from visible columns only; DisplayType 0 and hidden columns are
        /// excluded.
        /// </summary>
        protected virtual void InitSpecialAction()
        {
            if (ReportResponse?.Meta == null)
                return;

            HasSavePreferencesButton = ReportResponse.Meta.IsAllowOverrideSorting;

            SetTitle(TextSource[ReportResponse.Meta.ReportName]);

            if (SortFilterModel == null || string.IsNullOrWhiteSpace(SortFilterModel.Name) || SortFilterModel.Name != Title)
                SortFilterModel = new SortFilterModel { Name = Title };

            var columns = ReportResponse.Columns.Where(c => c.DisplayType != 0 && c.Type != ReportColumnType.Hidden && c.Type != ReportColumnType.HiddenRef).ToList();
            if (!SortFilterModel.IsInitialized)
            {
                // True when PastReportTime is empty or no sort options exist yet, which makes
                // BuildOptions include the defaults.
                var includeDefaultSortAndFilter =
                    string.IsNullOrEmpty(PastReportTime)
                    || !SortFilterModel.SortOptions.Any();
                SortFilterModel.BuildOptions(columns, CurrentFilter, includeDefaultSortAndFilter,
                                             ReportResponse.Meta.FilterValues);
                // The navigation filter is consumed by BuildOptions and cleared so a later call
                // cannot apply it again.
                CurrentFilter = null;
            }
        }

        #region DataRow Helpers

        /// <summary>
        /// Each key/value pair of the raw row is matched to its column by key. SetTypeData and
        /// SetMetaData may move the value into a row property and clear needCreatCell, so such
        /// values never show as cells. Because each cell's ColumnKey equals its source dictionary
        /// key, DisplayCells cannot receive a duplicate key.
        /// </summary>
        private ReportRowViewModel BuildDataRow(Dictionary<string, object> rowResponse)
        {
            // The callback lets the row publish its breeding-window dialog model to this view
            // model.
            var row = new ReportRowViewModel(bwd => BreedingWindowDialogViewModel = bwd);
            var cells = new List<ReportCellDataContext>();
            foreach (var item in rowResponse)
            {
                var column = ReportResponse.Columns.FirstOrDefault(c => c.Key == item.Key);
                var needCreatCell = true;
                SetTypeData(row, column, item.Value, ref needCreatCell);
                SetMetaData(row, column, item.Value, ref needCreatCell);
                if (needCreatCell)
                {
                    // A column width of 0 becomes 1.
                    var cell = new ReportCellDataContext
                    {
                        Data = item,
                        Width = column.Width != 0 ? column.Width : 1,
                        ReportDisplayType = column.DisplayType,
                        ColumnType = column.Type,
                        ColumnNameKey = column.Name,
                        ColumnKey = column.Key,
                        MobileMetaType = column.MobileMetaType
                    };
                    cell.SetData();
                    cells.Add(cell);
                }
            }

            // BadgeType was filled by SetMetaData while the cells were processed, so the badge can
            // only be resolved after the loop.
            row.Badge = Seldetro.Core.Helpers.ReportHelper.GetBadge(row.BadgeType);
            row.DisplayCells = cells.ToDictionary(v => v.ColumnKey, v => v);
            // Taps start NavigationAction without awaiting it; SafeFireAndForget handles the
            // task's result.
            row.NavigationAction = r => NavigationAction(r).SafeFireAndForget();
            row.ReportDisplayType = ReportDisplayType;

            var actionList = GetRowActonList(row);

            // A null list leaves the row's ActionItems as it was.
            if (actionList != null)
                row.ActionItems = actionList;

            var breedingWindowCell = cells.FirstOrDefault(c => c.ColumnKey == BreedingWindowsKeyColumnName);
            if (breedingWindowCell != null)
            {
                float? indicatorValue = null;
                // DisplayValue is parsed as a float in the current culture; for example "12" gives
                // 12, while a non-numeric text leaves CurrentValue null and the bar shows no
                // current value.
                if (float.TryParse(breedingWindowCell.DisplayValue, out var i))
                    indicatorValue = i;
                row.BreedingWindow = new BreedingWindowWrapper(
                    new RangeInfoWrapper(-4, 1, "#DF9226"),
                    new RangeInfoWrapper(1, 8, "#FFCC08"),
                    new RangeInfoWrapper(8, 23, "#B6D458"),
                    new RangeInfoWrapper(23, 26, "#FFCC08"))
                {
                    GraphType = KpiGraphType.Bar,
                    CurrentValue = indicatorValue
                };
            }

            return row;
        }

        /// <summary>
        /// Handles columns whose values are not shown. Hidden values are consumed, and only the one
        /// keyed RowNumber is kept as the row number; HiddenRef values from the five listed keys
        /// become NavigationId, with a later matching column overwriting an earlier one. Action
        /// columns make no cell; other types keep the flag set.
        /// </summary>
        private void SetTypeData(ReportRowViewModel rowModel, ReportColumnModel column, object value, ref bool needToCreatCell)
        {
            switch (column.Type)
            {
                case ReportColumnType.Hidden:
                    // The value is parsed from its string form; for example a boxed 42L becomes
                    // 42, while "abc" leaves RowNumber untouched.
                    if (value != null && int.TryParse(value.ToString(), out var result))
                    {
                        if (column.Key == "RowNumber")
                            rowModel.RowNumber = result;
                    }
                    needToCreatCell = false;
                    break;

                case ReportColumnType.HiddenRef:
                    if ((column.Key == "CowDatabaseIDCalculation"
                         || column.Key == "HiddenRef"
                         || column.Key == "GroupDatabaseIDCalculation"
                         || column.Key == "BranchDatabaseIDCalculation"
                         || column.Key == "TagCowDatabaseIDCalculation")
                        && value != null && int.TryParse(value.ToString(), out var resultNavigation))
                        rowModel.NavigationId = resultNavigation;
                    needToCreatCell = false;
                    break;

                case ReportColumnType.BreedingWindow:
                case ReportColumnType.AnimalsToInspectReasons:
                    break;
                case ReportColumnType.Action:
                    needToCreatCell = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Columns without a MobileMetaType keep their cell. Each handled meta type stores the
        /// value on the row and hides the cell even when parsing fails or the value is null,
        /// because every case breaks to the final assignment. Only an unlisted type returns early
        /// and keeps the cell.
        /// </summary>
        private void SetMetaData(ReportRowViewModel rowModel, ReportColumnModel column, object value, ref bool needToCreatCell)
        {
            if (!column.MobileMetaType.HasValue)
                return;

            switch (column.MobileMetaType)
            {
                case MobileColumnMetaType.LactationStatus:
                    // The enum is parsed from the value's string form; on failure the status and
                    // icon stay unset.
                    if (value != null && Enum.TryParse(value.ToString(), out LactationStatuses lacNumber))
                    {
                        rowModel.LactationStatuses = lacNumber;
                        rowModel.LactationIcon = Seldetro.Core.Helpers.ReportHelper.GetLactationStatus(lacNumber);
                    }
                    break;

                case MobileColumnMetaType.Badge:
                    var badgeType = BadgeType.None;
                    // The switch is on the column Name, not its Key. Only the two listed names can
                    // yield DNB, and only for a boxed true; any other name is logged and the badge
                    // stays None.
                    switch (column.Name)
                    {
                        case "AnimalDNBCalculation":
                        case "DoNotBreedCalculation":
                            if (value is bool boo && boo)
                            {
                                badgeType = BadgeType.DNB;
                            }
                            break;
                        default:
                            AppServices.LogService.LogInfoAndBreak($"Unexpected BadgeType Columns. Column name = '{column.Name}'");
                            break;
                    }
                    rowModel.BadgeType = badgeType;
                    break;

                case MobileColumnMetaType.ReportMinorKey:
                    if (value == null) break;
                    // Doubles are rounded half away from zero before display; for example 2.5
                    // shows "3" and -2.5 shows "-3". Other values use ToString.
                    rowModel.GroupName = value is double d ? $"{Math.Round(d, MidpointRounding.AwayFromZero)}" : value.ToString();
                    break;

                case MobileColumnMetaType.ReportKey:
                    if (value == null) break;
                    // Only String, Long and DynamicLocalization column types set DisplayTitle;
                    // other types leave it empty while still hiding the cell.
                    switch (column.Type)
                    {
                        case ReportColumnType.String:
                        case ReportColumnType.Long:
                            rowModel.DisplayTitle = value.ToString();
                            break;

                        case ReportColumnType.DynamicLocalization:
                            rowModel.DisplayTitle = Seldetro.Core.Helpers.ReportHelper.GetLocalizationName(value?.ToString()).Value;
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    return;
            }
            needToCreatCell = false;
        }

        /// <summary>
        /// Returns null, so the row keeps its existing actions, when the row has no NavigationId,
        /// there is no response or no row actions, or no entry matches this RowNumber. Each action
        /// type maps to an icon and handler. Disable, Enable and unknown types leave the icon
        /// empty, so the final check drops them.
        /// </summary>
        private List<ReportActionItem> GetRowActonList(ReportRowViewModel rowModel)
        {
            if (!rowModel.NavigationId.HasValue || ReportResponse == null || ReportResponse.RowActions.IsNullOrEmpty())
                return null;

            var rowActions = ReportResponse.RowActions.FirstOrDefault(r => r.RowNumber == rowModel.RowNumber);

            if (rowActions == null)
                return null;

            var list = new List<ReportActionItem>();

            foreach (var action in rowActions.Actions)
            {
                var navigationAction = new ReportActionItem
                {
                    RowNumber = rowModel.RowNumber,
                    EntityId = rowModel.NavigationId.Value,
                    AdditionalInfo = action.AdditionalInfo
                };

                switch (action.Type)
                {
                    case ReportActionEnum.Breed:
                        navigationAction.IconName = "breeding";
                        navigationAction.OnRowAction = OpenBreedingAction;
                        break;

                    case ReportActionEnum.DoNotBreedOn:
                        navigationAction.IconName = "do_not_breed";
                        navigationAction.OnRowAction = OpenDoNotBreedAction;
                        break;

                    case ReportActionEnum.DoNotBreedOff:
                        navigationAction.IconName = "allow_breeding";
                        navigationAction.OnRowAction = DoNotBreedActionOff;
                        break;

                    case ReportActionEnum.SendToSortingGate:
                        navigationAction.IconName = "quicksort";
                        navigationAction.OnRowAction = OpenQuickSort;
                        break;

                    case ReportActionEnum.Cull:
                        navigationAction.IconName = "culling";
                        navigationAction.OnRowAction = OpenCullingAction;
                        break;

                    case ReportActionEnum.Abortion:
                        navigationAction.IconName = "abortion";
                        navigationAction.OnRowAction = OpenAbortionAction;
                        break;

                    case ReportActionEnum.AssignRenrevelTag:
                        navigationAction.IconName = "tag_assign";
                        navigationAction.OnRowAction = OpenAssingedRenrevelAction;
                        break;

                    case ReportActionEnum.RemoveCulling:
                        navigationAction.IconName = "unculled";
                        navigationAction.OnRowAction = RemoveFromCulled;
                        break;

                    case ReportActionEnum.Remove:
                        navigationAction.IconName = "remove";
                        navigationAction.OnRowAction = RemoveEntity;
                        break;

                    case ReportActionEnum.Edit:
                        navigationAction.IconName = "edit";
                        navigationAction.OnRowAction = EditGroupAction;
                        break;

                    case ReportActionEnum.AddBull:
                        navigationAction.IconName = "male";
                        navigationAction.OnRowAction = AddBullAction;
                        break;

                    case ReportActionEnum.ChangeGroup:
                        navigationAction.IconName = "group";
                        navigationAction.OnRowAction = ChangeGroupAction;
                        break;

                    // Dnb and DoNotBreedOn open the same screen with the same icon.
                    case ReportActionEnum.Dnb:
                        navigationAction.IconName = "do_not_breed";
                        navigationAction.OnRowAction = OpenDoNotBreedAction;
                        break;

                    case ReportActionEnum.Sort:
                        navigationAction.IconName = "sorting";
                        navigationAction.OnRowAction = OpenSortAnimalAction;
                        break;

                    case ReportActionEnum.NegativePregnancyCheck:
                        navigationAction.IconName = "preg_check_result_negative";
                        navigationAction.OnRowAction = OpenNegativePregnancyCheckAction;
                        break;

                    case ReportActionEnum.PositivePregnancyCheck:
                        navigationAction.IconName = "preg_check_result_positive";
                        navigationAction.OnRowAction = OpenPositivePregnancyCheckAction;
                        break;

                    case ReportActionEnum.Disable:
                        break;

                    case ReportActionEnum.Enable:
                        break;

                    default:
                        AppServices.LogService.LogInfoAndBreak($"Missing Report Action Enum: {action.Type}");
                        break;
                }
                // An item is kept only with both an icon and a handler.
                if (!string.IsNullOrEmpty(navigationAction.IconName) && navigationAction.OnRowAction != null)
                {
                    list.Add(navigationAction);
                }
            }

            return list;
        }

        #endregion DataRow Helpers

        /// <summary>
        /// Keeps the view model title and toolbar title equal; derived reports may override it.
        /// </summary>
        protected virtual void SetTitle(string title)
        {
            Title = title;
            ToolbarViewModel.Title = title;
        }

        /// <summary>
        /// Shows sort and filter and clears the count. hasFilter is read before the meta check, and
        /// without meta the method returns with RowCount left null.
        /// </summary>
        private void SetupToolbar()
        {
            ToolbarViewModel.IsSortAndFilterVisible = true;
            ToolbarViewModel.RowCount = null;

            var hasFilter = SortFilterModel.GetHasFilter();

            if (ReportResponse?.Meta == null)
                return;

            PastReportTime = ReportResponse.Meta.ReportTime?.ToString();
            SetToolbarIcon();
            // Captured only once: when the model has a default filter and no filter is active, the
            // current count is stored and later used as the "total" side of filtered counts.
            if (SortFilterModel.HasFilterDefault && !hasFilter
                                                 && string.IsNullOrEmpty(DefaultRowTotalFilter))
            {
                DefaultRowTotalFilter = ReportResponse.Meta.RowCount.ToString();
            }
            SetCountOrAggregation();
        }

        private void SetToolbarWithoutFilter()
        {
            ToolbarViewModel.IsSortAndFilterVisible = false;
            SetToolbarIcon();

            SetCountOrAggregation();
        }

        /// <summary>
        /// Without aggregation, an active filter or a selected InsemFilter shows "count/total",
        /// using DefaultRowTotalFilter when set and RowTotal otherwise; for example 12 rows of 80
        /// gives "12/80", or "12/50" with a stored 50. Otherwise it shows the plain count. With
        /// aggregation it shows the value as N0 right-aligned in nine characters plus the unit; a
        /// null aggregation shows 0.
        /// </summary>
        private void SetCountOrAggregation()
        {
            var hasFilter = SortFilterModel.GetHasFilter();
            if (!ReportResponse.Meta.WithAggregation)
            {
                ToolbarViewModel.IsAggregationVisible = false;
                if (hasFilter || (InsemFilter != null && InsemFilter.IsSelected))
                {
                    ToolbarViewModel.RowCount = !string.IsNullOrEmpty(DefaultRowTotalFilter) ? $"{ReportResponse.Meta.RowCount}/{DefaultRowTotalFilter}" : $"{ReportResponse.Meta.RowCount}/{ReportResponse.Meta.RowTotal}";
                    return;
                }
                ToolbarViewModel.RowCount = ReportResponse?.Meta.RowCount.ToString();
            }
            else
            {
                ToolbarViewModel.IsAggregationVisible = true;
                ToolbarViewModel.RowCount = $"{$"{ReportResponse?.Meta.Aggregation ?? 0,9:N0}"} {ReportResponse?.Meta.Unit}";
            }
        }

        /// <summary>
        /// The right icon depends on the report key type and the filter icon is fixed. A sort icon
        /// is chosen only when InsemFilter is visible and the lower-cased report name is one of the
        /// three listed; otherwise SortIcon keeps its previous value.
        /// </summary>
        private void SetToolbarIcon()
        {
            ToolbarViewModel.IconName = Seldetro.Core.Helpers.ReportHelper.GetToolbarRightIcon(ReportResponse.Meta.ReportKeyType);
            ToolbarViewModel.FilterIcon = "filter_add";
            if (!InsemFilter.IsVisible)
                return;
            switch (ReportResponse.Meta.ReportName.ToLower())
            {
                case "animalsinheat":
                    ToolbarViewModel.SortIcon = "breeding";
                    break;

                case "feedingefficiency":
                    ToolbarViewModel.SortIcon = "farm";
                    break;

                case "animaldistress":
                    ToolbarViewModel.SortIcon = "distress";
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// At most one subscription is held; the handler runs on the main thread.
        /// </summary>
        private void RegisterRefreshMessage()
        {
            if (_refreshMessageToken != null)
                return;

            _refreshMessageToken =
                AppServices.MvxMessenger.SubscribeOnMainThread<RefreshMessage>(r => OnRefreshMessage(r.ToRefresh));
        }

        private void UnregisterRefreshMessage()
        {
            if (_refreshMessageToken == null)
                return;

            AppServices.MvxMessenger.Unsubscribe<RefreshMessage>(_refreshMessageToken);
            _refreshMessageToken = null;
        }

        /// <summary>
        /// One-shot: the first message ends the subscription and decides whether the next
        /// RefreshData fetches. Derived reports can override it.
        /// </summary>
        public virtual void OnRefreshMessage(bool toRefresh)
        {
            UnregisterRefreshMessage();
            NeedToRefesh = toRefresh;
        }

        #region Report Actions

        /// <summary>
        /// Builds a ReplaceTag event model in the tag category, names it after the row with the
        /// same RowNumber, and sends it as JSON to the tag screen. The subscription is made first
        /// so the result can request a refresh.
        /// </summary>
        private async Task OpenAssingedRenrevelAction(ReportActionItem item)
        {
            CloseSwipe = true;

            var eventActionModel = EventsHelper.GetEventActionModel(new AvailableEventsModel()
            {
                Category = EventsCategories.TagManagement,
                IsEnabled = true,
                IsVisible = true,
                Type = EventType.ReplaceTag
            });

            var pick = ReportItems.FirstOrDefault(r => r.RowNumber == item.RowNumber);
            eventActionModel.EntityName = pick?.DisplayTitle;
            eventActionModel.EntityId = item.EntityId;

            var initParams = new InitParamsWithType<ClientNavigation>
            {
                JsonParams = JsonConvert.SerializeObject(eventActionModel),
                Paramater = ClientNavigation.ReportsEvents
            };
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "change_tag", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.AssignRenrevelTagActionViewModel, initParams);
        }

        /// <summary>
        /// Stops the prevent-insemination event with an end time one minute before now. When
        /// AdditionalInfo is present, its event id and start time identify the event. Errors are
        /// shown to the user; success subscribes for a refresh and shows a done notice. The
        /// analytics event is tracked after either result, but not when an exception is thrown.
        /// </summary>
        private async Task DoNotBreedActionOff(ReportActionItem item)
        {
            try
            {
                IsLoading = true;

                CloseSwipe = true;

                var model = new DoNotBreedEventModel
                {
                    AnimalId = item.EntityId,
                    EndDate = DateTime.Now.AddMinutes(-1),
                    Type = EventType.PreventInsemination
                };

                if (item.AdditionalInfo.IsNotNull())
                {
                    model.EventId = item.AdditionalInfo.EventId;
                    model.StartDateTime = item.AdditionalInfo.EventStartDateTime;
                }

                var request = await AppServices.DataService.StopEvent(model);
                if (request.HasError || request.Data == null)
                {
                    ErrorHelper.ShowCowError(request.ErrorMessage, TextSource["General_ErrorTitle"]);
                }
                else
                {
                    RegisterRefreshMessage();
                    AppServices.NotifyUserProvider.ShowDone();
                }
                AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "do_not_breed_off", IsFinishingEntity);
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Unlike the navigating actions, success reloads immediately by forcing a fetch instead of
        /// waiting for a RefreshMessage.
        /// </summary>
        private async Task RemoveFromCulled(ReportActionItem item)
        {
            try
            {
                IsLoading = true;
                CloseSwipe = true;
                var request = await AppServices.DataService.RemoveAnimalFromCulled(new IsCulledRequests(item.EntityId, false));
                if (!request.SucessWithData)
                {
                    ErrorHelper.ShowErrorModel(request, "General_ErrorTitle", null, null, null);
                }
                else
                {
                    NeedToRefesh = true;
                    await RefreshData();
                }
                AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "cancel_culling", IsFinishingEntity);
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Only group reports are handled. For any other key type the request stays null, so the
        /// error dialog is shown with the general title and the method returns without reloading.
        /// </summary>
        private async Task RemoveEntity(ReportActionItem item)
        {
            try
            {
                IsLoading = true;
                CloseSwipe = true;
                WebResult<ErrorModelResult> request = null;
                string errorTitle = "General_ErrorTitle";
                if (ReportResponse.Meta.ReportKeyType == ReportKeyType.Group)
                {
                    AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "remove_group", IsFinishingEntity);
                    request = await AppServices.DataService.RemoveGroup(item.EntityId);
                    errorTitle = "BullError_DeleteGroupFailed";
                }
                else
                {
                    AppServices.LogService.LogInfoAndBreak($"Missing Report Key Type {ReportResponse.Meta.ReportKeyType} , For RemoveEntity");
                }

                if (request == null || request.HasError)
                {
                    ErrorHelper.ShowErrorModel(request, errorTitle, "GuardianSans-Medium", "GuardianSans-Light",
                                               "caution");
                    return;
                }
                NeedToRefesh = true;
                await RefreshData();
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Navigating actions follow one pattern: close the swipe, build event arguments for the
        /// row, subscribe for a refresh, track analytics, then open the event screen.
        /// </summary>
        private async Task OpenBreedingAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.Insemination);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "breeding", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.BreedingActionViewModel, navigationParams);
        }

        private async Task OpenDoNotBreedAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.PreventInsemination);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "do_not_breed_on", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.DoNotBreedActionViewModel, navigationParams);
        }

        private async Task OpenAbortionAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.Abortion);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "abortion", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.AbortionActionViewModel, navigationParams);
        }

        /// <summary>
        /// Thin wrappers so each pregnancy-check action type gets its own handler delegate.
        /// </summary>
        private Task OpenNegativePregnancyCheckAction(ReportActionItem item)
        {
            return OpenPregnancyCheck(item, false);
        }

        private Task OpenPositivePregnancyCheckAction(ReportActionItem item)
        {
            return OpenPregnancyCheck(item, true);
        }

        /// <summary>
        /// One flag selects the event type, the analytics label and the target screen together.
        /// </summary>
        private async Task OpenPregnancyCheck(ReportActionItem item, bool positive)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, positive ? EventType.PositivePregnancyTest : EventType.NegativePregnancyTest);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", positive ? "positive_pregnancy_check" : "negative_pregnancy_check", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(
                                                               positive ? ViewModelType.PositivePregnancyTestActionViewModel : ViewModelType.NegativePregnancyTestActionViewModel, navigationParams);
        }

        /// <summary>
        /// Sends only the entity id, without an event model.
        /// </summary>
        private async Task OpenQuickSort(ReportActionItem item)
        {
            CloseSwipe = true;
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "sort_gate", IsFinishingEntity);

            var initParamas = new InitParamsWithType<int>
            {
                Paramater = item.EntityId
            };
            await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel, initParamas);
        }

        private async Task OpenSortAnimalAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.SortAnimal);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "sort", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.SortAnimalActionViewModel, navigationParams);
        }

        private async Task OpenCullingAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.Culling);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "cull", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.CullingActionViewModel, navigationParams);
        }

        /// <summary>
        /// Opens the same entity screen as AddBullAction, passing the group entity type instead of
        /// male.
        /// </summary>
        private async Task EditGroupAction(ReportActionItem item)
        {
            CloseSwipe = true;
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "edit", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.AddBullViewModel, new AddEntityModelArgs(item.EntityId, EntityTypes.Group, IsFinishingEntity));
        }

        private async Task AddBullAction(ReportActionItem item)
        {
            CloseSwipe = true;
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "add_bull", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.AddBullViewModel, new AddEntityModelArgs(item.EntityId, EntityTypes.Male, IsFinishingEntity));
        }

        private async Task ChangeGroupAction(ReportActionItem item)
        {
            CloseSwipe = true;
            var navigationParams = GetArgsForAction(EventsCategories.ReproductionAndGeneral, item, EventType.ChangeGroup);
            RegisterRefreshMessage();
            AppServices.AnalyticBizModelProvider.TrackEvent("report_list_action_click", "change_group", IsFinishingEntity);
            await AppServices.NavigationService.NavigateToView(ViewModelType.ChangeGroupActionViewModel, navigationParams);
        }
        #endregion Report Actions

        /// <summary>
        /// Ignored while loading, so a second tap during a navigation does nothing. It is also
        /// ignored for rows without a NavigationId and for tag reports whose navigation is None.
        /// Because &amp;&amp; binds tighter than ||, that pair is tested as one condition. Tag
        /// reports open the cow card; cow, group and male reports open the cards presenter. The
        /// refresh subscription is made after the navigation call returns.
        /// </summary>
        protected async Task NavigationAction(ReportRowViewModel row)
        {
            if ((IsLoading
                 || ReportResponse?.Meta?.Navigation == Navigation.None && ReportResponse.Meta.ReportKeyType == ReportKeyType.Tag)
                || row?.NavigationId == null)
                return;

            IsLoading = true;

            AppServices.AnalyticBizModelProvider.TrackEvent("report_navigate_to_entity",
                                                            ReportResponse.Meta.ReportKeyType.ToString(), IsFinishingEntity);

            try
            {
                switch (ReportResponse.Meta.ReportKeyType)
                {
                    case ReportKeyType.Tag:
                        var initParams = new InitParams
                        {
                            EntityId = row.NavigationId.Value,
                            StringValue = ReportResponse.Meta.ReportName
                        };
                        // The title is cleared before leaving; RefreshData sets it again on
                        // return.
                        Title = "";
                        await AppServices.NavigationService.NavigateToView(ViewModelType.CowCardViewModel, initParams);
                        break;

                    case ReportKeyType.Cow:
                    case ReportKeyType.Group:
                    case ReportKeyType.Male:
                        var navigationParams = GetNavigationParams(row);
                        if (navigationParams == null)
                            break;
                        Title = "";
                        await AppServices.NavigationService.NavigateToView(ViewModelType.CardsPresenterViewModel, navigationParams);
                        break;

                    default:
                        AppServices.LogService.LogInfoAndBreak($"Missing Report Key Type {ReportResponse.Meta.ReportKeyType}, For NavigationAction Click");
                        break;
                }
                RegisterRefreshMessage();
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Returns null when the row has no NavigationId. Entitys is a deferred query over the
        /// current list, so it is evaluated when the receiver enumerates it. The report-wide
        /// navigation is used unless it is missing or SpecialField; in that case the row's own
        /// navigation entry, matched by RowNumber, is used when present.
        /// </summary>
        private CardPresnterArgs GetNavigationParams(ReportRowViewModel row)
        {
            CardPresnterArgs cardPresnterArgs = null;
            if (row.NavigationId.HasValue)
            {
                cardPresnterArgs = new CardPresnterArgs
                {
                    EntityId = row.NavigationId.Value,
                    KeyType = ReportResponse.Meta.ReportKeyType,
                    ReportName = ReportResponse.Meta.ReportName,
                    Entitys =
                        ReportItems.Where(item => item.NavigationId.HasValue).Select(
                                           item =>
                                               new NavigationAnimalModel
                                               {
                                                   EntityId = item.NavigationId.Value,
                                                   EntityName = item.DisplayTitle
                                               }),
                    OperationType = CurrentItem == ApplicationPackage.Finishing ? BeefOperationType.BeefFinishing : BeefOperationType.BeefBreeding
                };
                if (ReportResponse.Meta.Navigation.HasValue
                    && ReportResponse.Meta.Navigation != Navigation.SpecialField)
                {
                    cardPresnterArgs.NavigationParams = ReportResponse.Meta.Navigation.Value;
                }
                else
                {
                    var navigation = ReportResponse.Navigation?.FirstOrDefault(r => r.RowNumber == row.RowNumber);
                    if (navigation?.Navigation != null)
                    {
                        cardPresnterArgs.NavigationParams = navigation.Navigation.Value;
                    }
                }
            }
            return cardPresnterArgs;
        }

        /// <summary>
        /// Every time the view appears a reload starts without being awaited; it hits the network
        /// only if NeedToRefesh was set.
        /// </summary>
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            if (EnableRefresh)
            {
                RefreshData().SafeFireAndForget();
            }
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            BreedingWindowDialogViewModel = null;
        }

        public virtual void FinishLoading()
        {
        }

        /// <summary>
        /// Removes this report's shared sort/filter entry, ends any subscription, drops the data
        /// and sets NeedToRefesh so a reused instance fetches again.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            AppServices.AppRepository.SortFilterCollection.RemoveIfExist(Key);
            UnregisterRefreshMessage();
            ReportResponse = null;
            _reportItems = null;
            NeedToRefesh = true;
        }

        /// <summary>
        /// Passed as a delegate to the sort screen so it can save sorting through the derived
        /// UpdateSortingApiCall.
        /// </summary>
        private Task<WebResult<ReportSortSavingModel>> SavePreferences()
        {
            return UpdateSortingApiCall();
        }

        /// <summary>
        /// Builds the event model the action screens read from JsonParams, naming the entity after
        /// the row with the same RowNumber (null if none matches). Paramater is set only when the
        /// navigation is not None; every caller here uses the default ReportsEvents.
        /// </summary>
        private InitParamsWithType<ClientNavigation> GetArgsForAction(EventsCategories eventCat, ReportActionItem item, EventType eventType, ClientNavigation navigation = ClientNavigation.ReportsEvents)
        {
            var eventActionModel = EventsHelper.GetEventActionModel(new AvailableEventsModel()
            {
                Category = eventCat,
                IsEnabled = true,
                IsVisible = true,
                Type = eventType
            });

            var pick = ReportItems.FirstOrDefault(r => r.RowNumber == item.RowNumber);
            eventActionModel.EntityName = pick?.DisplayTitle;
            eventActionModel.EntityId = item.EntityId;
            var params4 = new InitParamsWithType<ClientNavigation>
            {
                JsonParams = JsonConvert.SerializeObject(eventActionModel)
            };
            if (navigation != ClientNavigation.None)
            {
                params4.Paramater = navigation;
            }

            return params4;
        }

        /// <summary>
        /// Backing fields for IsRefreshing, CloseSwipe and BreedingWindowDialogViewModel.
        /// </summary>
        private bool _isRefreshing;
        private bool _closeSwipe;
        private BreedingWindowDialogViewModel _breedingWindowDialogViewModel;
    }
}
