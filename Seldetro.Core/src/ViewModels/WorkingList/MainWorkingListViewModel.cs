/*
 * Builds a container that holds up to two working-list tab view models, one for LED tasks and one
 * for the wand, each created only when login and device conditions allow it. Initialize tracks the
 * view and then calls InitTabs. InitTabs starts both children's initialization concurrently, waits
 * for both, and then sets tab bar visibility, the starting title and the completion flag. Tab
 * selection arrives through SelectedTabCommand and then updates SelectedTab and Title from the
 * child found in Tabs, so it relies on InitTabs having filled Tabs first.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.WorkingList.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.WorkingList
{
    [Versioning(ViewModelType.MainWorkingListViewModel, "1.0")]
    public class MainWorkingListViewModel : BaseViewModel<InitParams>, ITabsContainer<WorkingListType>
    {
        #region Properties

        /// <summary>
        /// Stays null unless InitTabs adds the LED tab; a later InitTabs call that skips the tab
        /// does not clear it.
        /// </summary>
        public LedWorkingListViewModel LedWorkingListViewModel { get; set; }

        public WorkingListMainViewModel WorkingListViewModel { get; set; }

        /// <summary>
        /// Null until InitTabs runs; each InitTabs call replaces it with a new dictionary.
        /// </summary>
        public Dictionary<WorkingListType, IMvxViewModel> Tabs { get; private set; }

        private WorkingListType _selectedTab;
        public WorkingListType SelectedTab
        {
            get { return _selectedTab; }
            set { SetProperty(ref _selectedTab, value); }
        }

        private bool _showTabsControl;
        public bool ShowTabsControl
        {
            get { return _showTabsControl; }
            set { SetProperty(ref _showTabsControl, value); }
        }

        private bool _initializationCompleted;

        public bool InitializationCompleted
        {
            get { return _initializationCompleted; }
            set
            {
                SetProperty(ref _initializationCompleted, value);
            }
        }

        #endregion

        #region Commands

        private MvxAsyncCommand<int> _selectedTabCommand;
        public MvxAsyncCommand<int> SelectedTabCommand
        {
            get
            {
                // Created on first read and reused afterwards.
                return _selectedTabCommand ?? (_selectedTabCommand = new MvxAsyncCommand<int>(async (tabId) =>
                {
                    // The integer from the binding is cast to WorkingListType without a range
                    // check.
                    await OnSelectedTabCommand((WorkingListType)tabId);
                }));
            }
        }

        #endregion

        #region Lifecycle

        public override async Task Initialize()
        {
            await base.Initialize();
            AppServices.AnalyticBizModelProvider.TrackView("working_list", AppServices.BizModelRepository.IsFinishingPackage);

            await InitTabs();
        }

        #endregion

        #region Public Methods

        public async Task InitTabs()
        {
            // Cleared first, so the title stays empty when no tab is added or the first tab is not
            // an IWorkingListViewModel.
            Title = string.Empty;

            Tabs = new Dictionary<WorkingListType, IMvxViewModel>();

            var wand = Mvx.IoCProvider.Resolve<IWandService>();

            // The LED tasks come first (the pager's order), while LED operation is on and the
            // user's role may have LED tasks.
            Task ledTask;
            if (AppServices.LoginService.LoginData.IsLedOperationEnabled && AppServices.BizModelRepository.IsLedTaskAvailableForUser())
            {
                LedWorkingListViewModel = new LedWorkingListViewModel();
                // Started here but not awaited, so both children initialize concurrently and are
                // awaited together below.
                ledTask = LedWorkingListViewModel.Initialize();
                Tabs.Add(WorkingListType.Led, LedWorkingListViewModel);
            }
            else
            {
                // A completed task stands in for a skipped tab, so WhenAll can take both arguments
                // unchanged.
                ledTask = Task.CompletedTask;
            }

            Task mainTask;
            // The wand tab is added only when a wand is available and the user is not view-only,
            // so Tabs can be empty.
            if (wand.IsWandAvailable && !AppServices.LoginService.IsViewOnlyUser)
            {
                WorkingListViewModel = new WorkingListMainViewModel();
                mainTask = WorkingListViewModel.Initialize();
                Tabs.Add(WorkingListType.Wand, WorkingListViewModel);
            }
            else
            {
                mainTask = Task.CompletedTask;
            }

            // If either child's Initialize throws, the exception propagates and this call does not
            // set InitializationCompleted.
            await Task.WhenAll(ledTask, mainTask);

            // The tab bar shows only with two or more tabs.
            ShowTabsControl = Tabs.Count > 1;

            if (Tabs.Any())
            {
                // Dictionary order is used as tab order, so the first entry added gives the
                // starting title.
                var firstTab = Tabs.First().Value as IWorkingListViewModel;
                if (firstTab != null)
                {
                    Title = firstTab.ViewTitle;
                }
            }

            // Set last, so observers see it only after tabs, visibility and title are in place.
            InitializationCompleted = true;
        }

        public Task OnSelectedTabCommand(WorkingListType tabId)
        {
            // Assigned before the lookup, so SelectedTab changes even when the lookup throws.
            SelectedTab = tabId;
            // Throws KeyNotFoundException for a tab id that was never added to Tabs.
            var selectedTab = Tabs[tabId] as IWorkingListViewModel;
            if (selectedTab != null)
            {
                Title = selectedTab.ViewTitle;
            }

            // The work is synchronous; the returned task only fits the async command signature.
            return Task.FromResult(0);
        }

        #endregion
    }
}
