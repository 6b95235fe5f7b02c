/*
 * Drives the cow card screen with three tabs, for events, chart and details, each backed by a view
 * model built with this card as its parent. CreateEntityCard builds the tabs and lets the base
 * store the id and navigation value, which may switch to the chart tab. It then adds a quick sort
 * menu entry when sorting is allowed and loads the selected tab. Every tab load first fetches the
 * animal info again; that info decides whether the chart tab stays in Tabs, and the tab's own data
 * and an analytics view follow. Returning from quick sort opened on the chart tab forces a full
 * chart refresh.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.BizModel;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.ViewModels.Cards.CowCard
{
    [Versioning(ViewModelType.CowCardViewModel)]
    public class CowCardViewModel : BaseEntityCardViewModel<AnimalInfoModel>
    {
       
        /// <summary>
        /// The toolbar's right button toggles the chart's graph selection view. It does nothing
        /// unless the chart tab is selected and the chart view model exists.
        /// </summary>
        public CowCardViewModel()
        {
            ToolbarViewModel = new Models.Wrappers.CardToolbarWrapper(
            rightCommand: new MvxCommand(() =>
            {
                if (CardChartVm != null && SelectedTab == CardTabs.Chart)
                {
                    CardChartVm.IsVisibleSelectedGraphView = !CardChartVm.IsVisibleSelectedGraphView;
                }
            }), rightIconColor: "#FFFFFF");
        }
        public CowEventViewModel CardEventVm { get; set; }
        public CowChartViewModel CardChartVm { get; set; }
        public CowDetailsViewModel CardDetailsVm { get; set; }

        List<SetupMenu> _setupMenus;
        public List<SetupMenu> SetupMenus
        {
            get => _setupMenus;
            set => SetProperty(ref _setupMenus, value);
        }

        MvxAsyncCommand _showQuickSortForAnimalCommand;
        public MvxAsyncCommand ShowQuickSortForAnimalCommand => _showQuickSortForAnimalCommand ?? (_showQuickSortForAnimalCommand = new MvxAsyncCommand(OnShowQuickSortForAnimal));
        /// <summary>
        /// Evaluated from the current SetupMenus on every read.
        /// </summary>
        public bool QuickSortOptionOnlyAvailableInMenu => IsQuickSortOptionOnlyAvailableInMenu();

        public override bool IsInMemberTabs => false;

        public override string EntityName => EntityInfo?.AnimalName;

        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        public override async Task CreateEntityCard(int entityId, Navigation navigation)
        {
            // Tabs are built before the base stores the navigation value, because the
            // NavigationParam setter runs SetSelectedTabAndChart, which writes to CardChartVm.
            await InitTabs().ConfigureAwait(false);
            await base.CreateEntityCard(entityId, navigation);

            // With a zero id the card stops here: no menu is built, no tab is loaded and
            // ViewModelInitialize is not set.
            if (EntityId == 0)
            {
                return;
            }

            // The quick sort entry is added only for users with sorting enabled who are not
            // view-only. Otherwise SetupMenus keeps its previous value.
            if (AppServices?.LoginService?.LoginData != null && AppServices.LoginService.LoginData.IsSortingEnabled && !IsViewOnlyUser)
            {
                SetupMenus = new List<SetupMenu>{
                    new SetupMenu
                    {
                        Title = TextSource["CowCardView_Quick_Sort"],
                        IconName = "quicksort",
                        Command = ShowQuickSortForAnimalCommand
                    }
                };
            }

            await InitCurrentTab().ConfigureAwait(false);
            ViewModelInitialize = true;
        }

        public override Task InitTabs()
        {
            // Runs on the thread pool. It resets SelectedTab to Events and replaces Tabs and all
            // three tab view models, so any earlier tab state is dropped.
            return Task.Run(() =>
            {
                //Default tab is Events
                SelectedTab = CardTabs.Events;

                Tabs = new Dictionary<CardTabs, IMvxViewModel>();

                CardEventVm = new CowEventViewModel(this);
                Tabs.AddOrUpdate(CardTabs.Events, CardEventVm);

                // The chart view model reports its current chart name through this callback, and
                // the name becomes the toolbar's left text.
                CardChartVm = new CowChartViewModel(this, (chartName) => { ToolbarViewModel.LeftText = chartName; });
                Tabs.AddOrUpdate(CardTabs.Chart, CardChartVm);

                CardDetailsVm = new CowDetailsViewModel(this);
                Tabs.AddOrUpdate(CardTabs.Details, CardDetailsVm);
            });
        }

        public override async Task GetEntityInfo()
        {
            //Get needed info
            var cowInfo = await AppServices.DataService.GetAnimalInfo(EntityId);

            // On an error or an empty result nothing is updated, and the tabs stay as they are.
            if (!cowInfo.HasError && cowInfo.HasData)
            {
                //Get entity model       
                EntityInfo = cowInfo.Data;
                Title = EntityInfo.AnimalName;

                // A missing status is passed on as its type's default value.
                ToolbarViewModel.RightIcon = ReportHelper.GetLactationStatus(EntityInfo.Status.GetValueOrDefault());

                //Get entity type
                EntityType = EntityInfo.Sex == Sex.Female ? EntityTypes.Cow : EntityTypes.Male;

                //Get application plan
                EntityApplicationPlan = AppServices.LoginService.LoginData.BizModeParameters?.ApplicationBundle ?? default(ApplicationPlan);
                // EntityApplicationPlan falls back to the enum default when the login data has no
                // biz-mode parameters, and finishing is true only for the Finishing plan.
                IsFinishingEntity = EntityApplicationPlan == ApplicationPlan.Finishing;

                // When the chart is not allowed for this plan and animal type, it is removed and a
                // selected chart falls back to Events. When it is allowed but absent, the existing
                // CardChartVm is added back. Either way a SelectedTab change is raised so the
                // pager rebuilds.
                if (AppServices.BizModelRepository.IsAnimalGraphTabVisible(EntityApplicationPlan, EntityType, AppServices.LoginService.LoginData.IsBizModel) == false)
                {
                    Tabs.RemoveIfExist(CardTabs.Chart);
                    if (SelectedTab == CardTabs.Chart)
                        SelectedTab = CardTabs.Events;  
                    else
                        await RaisePropertyChanged(() => SelectedTab); //hammering the dot pager view.
                }
                else if (!Tabs.ContainsKey(CardTabs.Chart))
                {
                    Tabs.AddOrUpdate(CardTabs.Chart, CardChartVm);
                    await RaisePropertyChanged(() => SelectedTab); //hammering the dot pager view.
                }
            }
        }

        /// <summary>
        /// Selected the specified tab
        /// </summary>
        /// <param name="tabId">Tab id.</param>
        public override async Task OnSelectedTabCommand(CardTabs tabId)
        {
            if (tabId == CardTabs.Chart)
            {
                // In suspend mode the chart cannot be opened. Raising SelectedTab without changing
                // it sends the view back to the current tab.
                if (AppServices.BizModelRepository.IsSuspendMode)
                {
                    AppServices.BizModelRepository.ShowSuspendModeMessage();
                    await RaisePropertyChanged(() => SelectedTab); //hammering the dot pager view.
                    return;
                }
            }

            // Choosing the tab that is already selected does not reload it, so its chart is kept.
            if (SelectedTab != tabId)
            {
                // Chart data is cleared only when the chart tab is opened and loaded.
                if (tabId == CardTabs.Chart) CardChartVm.ClearChartData();
                // Set before InitCurrentTab, because that method chooses what to load from
                // SelectedTab.
                SelectedTab = tabId;
                await InitCurrentTab().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Initializes the current tab
        /// </summary>
        public override async Task InitCurrentTab()
        {
            try
            {
                // IsLoading stays true for the whole load and is cleared in finally, even when
                // loading throws.
                IsLoading = true;

                ToolbarViewModel.LeftIcon = null;

                //Each time we load a tab get the good info
                await GetEntityInfo().ConfigureAwait(false);

                switch (SelectedTab)
                {
                    case CardTabs.Events:
                        ToolbarViewModel.LeftText = TextSource["AnimalCard_Events"];
                        await CardEventVm.InitEventstData();
                        AppServices.AnalyticBizModelProvider.TrackView("cow_events", IsFinishingEntity);
                        break;
                    case CardTabs.Chart:
                        // Only the dropdown icon is set here; the chart's left text comes from the
                        // callback given in InitTabs.
                        ToolbarViewModel.LeftIcon = "dropdown_arrow";
                        CardChartVm.SetPossibleGraphTypes();
                        await CardChartVm.RefreshChartData(needToForceFullRefresh: false);
                        AppServices.AnalyticBizModelProvider.TrackView("cow_graphs", IsFinishingEntity);
                        break;
                    case CardTabs.Details:
                        ToolbarViewModel.LeftText = TextSource["AnimalCard_Details"];
                        await CardDetailsVm.GetCowDetails();
                        AppServices.AnalyticBizModelProvider.TrackView("cow_details", IsFinishingEntity);
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions go to the log service and are not rethrown, so a failed load leaves
                // the card on screen.
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
                UnRegisterForNetWorkError();
            }
        }

        public override void SetSelectedTabAndChart()
        {
            base.SetSelectedTabAndChart();

            var selectedTab = CardTabs.Events; //Default to events


            // For example, CowCardHeatGraph selects Chart and presets the reproduction graph. None
            // leaves SelectedTab untouched, and any other value selects Events.
            switch (NavigationParam)
            {
                case Seldetro.Core.Enums.Navigation.None:
                    return;
                case Seldetro.Core.Enums.Navigation.CowCardHealthGraph:
                    selectedTab = CardTabs.Chart;
                    CardChartVm.InitGraphValue = Models.Chart.Enums.GraphType.HealthGraph;
                    break;
                case Seldetro.Core.Enums.Navigation.CowCardHeatGraph:
                    selectedTab = CardTabs.Chart;
                    CardChartVm.InitGraphValue = Models.Chart.Enums.GraphType.ReproductionGraph;
                    break;
            }

            SelectedTab = selectedTab;

        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();

            // Clears the title and removes the orientation and name-change handlers that
            // OnNavigateTo adds, so the two stay paired across visits.
            Title = string.Empty;
            UnSubscribOrientationChanged();

            AppServices.CacheService.EntityNameChanged -= OnEntityNameChaged;
        }

        public override async void OnNavigateTo()
        {
            base.OnNavigateTo();
            SubscribOrientationChanged();

            // EntityName is null until the animal info has loaded.
            Title = EntityName;

            await RefreshChartDataIfNeeded();

            AppServices.CacheService.EntityNameChanged += OnEntityNameChaged;
        }

        Task RefreshChartDataIfNeeded()
        {
            // A forced full refresh happens only when the chart tab is selected and the chart view
            // model is flagged as having opened a sub page, as OnShowQuickSortForAnimal does.
            if (SelectedTab != CardTabs.Chart || !CardChartVm.NavigatedToSubPage)
            {
                return Task.CompletedTask;
            }

            return CardChartVm.RefreshChartData(needToForceFullRefresh: true);
        }

        async Task OnShowQuickSortForAnimal()
        {
            // Flags the chart so that RefreshChartDataIfNeeded forces a full refresh when the user
            // comes back to this card.
            if (SelectedTab == CardTabs.Chart)
            {
                CardChartVm.NavigatedToSubPage = true;
            }

            var initParams = new InitParamsWithType<int>
            {
                Paramater = EntityId
            };

            // The quick sort screen receives the animal's id as its parameter.
            await AppServices.NavigationService.NavigateToView<InitParamsWithType<int>>(ViewModelType.QuickSortViewModel, initParams);
        }

        bool IsQuickSortOptionOnlyAvailableInMenu()
        {
            // A null or empty menu counts as true.
            if (SetupMenus.IsNullOrEmpty())
            {
                return true;
            }

            // For example, a single entry titled with the quick sort text gives true, while two
            // entries, or one entry with another title, give false.
            return SetupMenus.Count == 1 && SetupMenus.TrueForAll(q => q.Title == TextSource["CowCardView_Quick_Sort"]);
        }
    }
}
