/*
 * Hosts a two-tab screen, Graph and Report, for expected dry-offs and calvings. Initialize reads
 * the report id from the navigation parameter, builds both tab view models in InitTabs, selects
 * the Graph tab and loads it. Later switches go through SelectedTabCommand, which loads only the
 * newly chosen tab. The chart gets a placeholder card whose members do nothing, and sharing is
 * handed to the report view model.
 */
using System;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Filters;
using System.Threading.Tasks;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Infra;
using System.Windows.Input;
using MvvmCross.Commands;
using System.Collections.Generic;
using MvvmCross.ViewModels;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels.Cards;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Core.ViewModels.ExpectedCalving.Chart;
using Seldetro.Core.Services;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.ViewModels.Reports;

namespace Seldetro.Core.ViewModels.ExpectedCalving
{
    [Versioning(ViewModelType.ExpectedCalvingViewModel)]
    public class ExpectedCalvingViewModel : BaseViewModel<InitParams>, ITabsContainer<ExpectedCalvingTabs>
    {
        private ExpectedCalvingDummyCardVm _dummyCardVm;
        private int _reportId;
        private Enums.Navigation _navigationParam;
        private ExpectedCalvingTabs _selectedTab;
        private MvxAsyncCommand<int> _selectedTabCommand;
        private ICommand _shareCommand;
        private MvxAsyncCommand _showQuickSortCommand;

        public ReportsViewModel ReportsVM { get; set; }
        public ExpectedCalvingChartViewModel ChartViewModel { get; set; }

        /// <summary>
        /// Any change of the navigation parameter sends the screen back to the Graph tab; setting
        /// the same value again does nothing.
        /// </summary>
        public Enums.Navigation NavigationParam
        {
            get => _navigationParam;
            set
            {
                if (SetProperty(ref _navigationParam, value))
                {
                    SetSelectedTab();
                }
            }
        }
        public ExpectedCalvingTabs SelectedTab
        {
            get => _selectedTab;
            set => SetProperty(ref _selectedTab, value);
        }
        public Dictionary<ExpectedCalvingTabs, IMvxViewModel> Tabs { get; private set; }

        /// <summary>
        /// False when there is no login data.
        /// </summary>
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        /// <summary>
        /// Created once, on first read; the int from the view is cast straight to
        /// ExpectedCalvingTabs.
        /// </summary>
        public MvxAsyncCommand<int> SelectedTabCommand =>
            _selectedTabCommand ?? (_selectedTabCommand = new MvxAsyncCommand<int>(async (tabId) => await OnSelectedTabCommand((ExpectedCalvingTabs)tabId)));

        public ICommand ShareCommand
        {
            get
            {
                if (_shareCommand == null)
                {
                    _shareCommand = new MvxCommand(ShareCommandExecute);
                }

                return _shareCommand;
            }
        }

        public MvxAsyncCommand ShowQuickSortCommand =>
            _showQuickSortCommand ?? (_showQuickSortCommand = new MvxAsyncCommand(NavigateToQuickSort));

        public async Task OnSelectedTabCommand(ExpectedCalvingTabs tabId)
        {
            // Choosing the tab already shown does not reload it.
            if (SelectedTab != tabId)
            {
                SelectedTab = tabId;

                await InitCurrentTab().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Loads whichever tab is selected and records an analytics event for it. Failures are
        /// logged and not rethrown, and the unregistration in finally runs in every case. InitTabs
        /// must have run first, since this uses ChartViewModel and ReportsVM.
        /// </summary>
        public async Task InitCurrentTab()
        {
            try
            {
                switch (SelectedTab)
                {
                    case ExpectedCalvingTabs.Graph:
                        // Graph types are set before the refresh, so SelectedGraph is already the
                        // expected-calving type when the data loads.
                        ChartViewModel.SetPossibleGraphTypes();
                        await ChartViewModel.RefreshChartData(true).ConfigureAwait(false);
                        AppServices.AnalyticBizModelProvider.TrackEvent("expected_calving", "expected_calving_graph_tab_click", "expected_calving_graph");
                        break;
                    case ExpectedCalvingTabs.Report:
                        await ReportsVM.Initialize();
                        AppServices.AnalyticBizModelProvider.TrackEvent("expected_calving", "expected_calving_report_tab_click", "expected_calving_report");
                        break;
                }
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                UnRegisterForNetWorkError();
            }
        }

        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            Title = TextSource["ExpectedDryOffsAndCalvingsList"];
        }

        /// <summary>
        /// Order matters: InitTabs reads _reportId and _dummyCardVm, and the tab is selected before
        /// InitCurrentTab so that the Graph tab is the one loaded.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            _reportId = NavigationParameter.EntityId;
            // a dummy card is used because the card does not need to do anything here
            _dummyCardVm = new ExpectedCalvingDummyCardVm { IsFinishingEntity = false, FromPresenter = false };

            await InitTabs();
            SetSelectedTab();
            await InitCurrentTab();

            ViewModelInitialize = true;
        }

        public Task InitTabs()
        {
            Tabs = new Dictionary<ExpectedCalvingTabs, IMvxViewModel>();

            // No toolbar callback is passed to the chart.
            ChartViewModel = new ExpectedCalvingChartViewModel(_dummyCardVm, null);

            Tabs.AddOrUpdate(ExpectedCalvingTabs.Graph, ChartViewModel);

            // The report's sort filter name copies whatever Title holds at this point.
            ReportsVM = new ReportsViewModel(true)
            {
                ReportId = _reportId,
                SortFilterModel = new SortFilterModel()
                {
                    Name = Title
                }
            };

            Tabs.AddOrUpdate(ExpectedCalvingTabs.Report, ReportsVM);

            return Task.CompletedTask;
        }

        private async Task NavigateToQuickSort()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
        }

        /// <summary>
        /// Shares through the report view model whichever tab is shown; ReportsVM is set only once
        /// InitTabs has run.
        /// </summary>
        public void ShareCommandExecute()
        {
            ReportsVM.ShareCommand.Execute(null);
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            // Clears the title on leaving; OnNavigateTo sets it again on return.
            Title = string.Empty;
        }

        private void SetSelectedTab()
        {
            SelectedTab = ExpectedCalvingTabs.Graph;
        }
    }

    /// <summary>
    /// Placeholder card handed to the chart view model: each Task method completes at once,
    /// IsInMemberTabs is always false, and EntityName has no setter, so it stays null.
    /// </summary>
    internal class ExpectedCalvingDummyCardVm : IBaseEntityCardViewModel
    {
        public CoreOrientation Orientation { get; set; }
        public bool IsFinishingEntity { get; set; }
        public int EntityId { get; set; }
        public string EntityName { get; }
        public bool IsInMemberTabs => false;
        public string Title { get; set; }
        public ApplicationPlan EntityApplicationPlan { get; set; }
        public EntityTypes EntityType { get; set; }
        public bool FromPresenter { get; set; }
        public CardToolbarWrapper ToolbarViewModel { get; set; }
        public Task CreateEntityCard(int entityId, Enums.Navigation navigationParams)
        {
            return Task.CompletedTask;
        }

        public Task GetEntityInfo()
        {
            return Task.CompletedTask;
        }

        public Task InitCurrentTab()
        {
            return Task.CompletedTask;
        }
    }
}
