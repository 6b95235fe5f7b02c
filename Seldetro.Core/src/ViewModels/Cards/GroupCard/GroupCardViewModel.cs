/*
 * Group card with details, chart and members tabs, each backed by a child view model that InitTabs
 * builds with this card as its parent. CreateEntityCard builds the tabs, lets the base class set
 * the entity, and loads the selected tab when an entity id is set. InitCurrentTab fetches group
 * info and about data, then removes or restores the chart tab according to login data. It then
 * resets the toolbar and refreshes only the selected tab's child. The toolbar's main command and
 * its sort/filter command are routed to the chart or members child according to SelectedTab.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Core.ViewModels.Reports.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Cards.GroupCard
{
    [Versioning(ViewModelType.GroupCardViewModel)]
    public class GroupCardViewModel : BaseEntityCardViewModel<GroupInfoModel>
    {
        /// <summary>
        /// Right toolbar icon for the card. InitCurrentTab and HideFilterView restore it, and
        /// ShowFilterView clears it.
        /// </summary>
        private const string GroupIcon = "group";

        private MvxAsyncCommand _showQuickSortCommand;

        private bool _isGraphTabVisible;
        /// <summary>
        /// Set only through the EntityApplicationPlan setter. GetEntityInfo reads it to decide
        /// whether the chart tab stays in Tabs.
        /// </summary>
        public bool IsGraphTabVisible
        {
            get => _isGraphTabVisible;
            private set
            {
                _isGraphTabVisible = value;
                RaisePropertyChanged(nameof(IsGraphTabVisible));
            }
        }

        private GroupChartViewModel _groupChartVm;
        public GroupChartViewModel GroupChartVm
        {
            get => _groupChartVm;
            set => SetProperty(ref _groupChartVm, value);
        }

        private GroupDetailsViewModel _groupDetailsVm;
        public GroupDetailsViewModel GroupDetailsVm
        {
            get => _groupDetailsVm;
            set => SetProperty(ref _groupDetailsVm, value);
        }

        private GroupMembersViewModel _groupMembersVm;
        public GroupMembersViewModel GroupMembersVm
        {
            get => _groupMembersVm;
            set => SetProperty(ref _groupMembersVm, value);
        }

        public override string EntityName => EntityInfo?.GroupName;
        public override bool IsInMemberTabs => SelectedTab == CardTabs.Members;

        /// <summary>
        /// False when there is no login data.
        /// </summary>
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        public override ApplicationPlan EntityApplicationPlan
        {
            get => base.EntityApplicationPlan;
            set
            {
                // Graph visibility is taken from login data, not from the plan value. It is
                // updated before the base setter stores the plan.
                var entityApplicationPlan = value;
                IsGraphTabVisible = AppServices.LoginService.LoginData.GroupGraphSupported;
                base.EntityApplicationPlan = entityApplicationPlan;
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public MvxAsyncCommand ShowQuickSortCommand => _showQuickSortCommand ??
                                                       (_showQuickSortCommand = new MvxAsyncCommand(NavigateToQuickSort));

        public GroupCardViewModel()
        {
            // On the chart tab the main toolbar command toggles the selected graph view. On the
            // members tab it opens the members' sort/filter mode. On details it does nothing.
            ToolbarViewModel = new CardToolbarWrapper(new MvxCommand(() =>
            {
                if (GroupChartVm != null && SelectedTab == CardTabs.Chart)
                    GroupChartVm.IsVisibleSelectedGraphView = !GroupChartVm.IsVisibleSelectedGraphView;
                else if (GroupMembersVm != null && SelectedTab == CardTabs.Members)
                    GroupMembersVm.ShowSortFilterModeCommand.Execute(null);
            }))
            {ShowSortFilterModeCommand = new MvxCommand(OnShowSortFilterMode)};
        }

        public override void SetSelectedTabAndChart()
        {
            base.SetSelectedTabAndChart();
            // Defaults to Details, so any navigation value not matched below opens that tab. For
            // example, GroupRoutineRuminationGraph opens Chart with RoutineRumination as the first
            // graph.
            CardTabs selectedTab = CardTabs.Details;
            switch (NavigationParam)
            {
                case Navigation.None:
                    // None returns early, leaving whatever tab the base call set.
                    return;
                case Navigation.GroupRoutineActivityGraph:
                    selectedTab = CardTabs.Chart;
                    // Relies on InitTabs having already created GroupChartVm.
                    GroupChartVm.InitGraphValue = GraphType.RoutineActivity;
                    break;
                case Navigation.GroupRoutineRuminationGraph:
                    selectedTab = CardTabs.Chart;
                    GroupChartVm.InitGraphValue = GraphType.RoutineRumination;
                    break;
            }

            SelectedTab = selectedTab;
        }

        public override async Task CreateEntityCard(int entityId, Navigation navigation)
        {
            // Tabs are built first so the child view models exist before the base creation and the
            // first tab load. EntityId 0 means no entity was set, so nothing is loaded.
            await InitTabs().ConfigureAwait(false);
            await base.CreateEntityCard(entityId, navigation);
            if (EntityId == 0) return;
            await InitCurrentTab().ConfigureAwait(false);
        }

        public override Task InitTabs()
        {
            // Runs on a thread pool thread. Each call replaces Tabs and all three children, and
            // resets the selection to Details.
            return Task.Run(() =>
            {
                SelectedTab = CardTabs.Details;
                Tabs = new System.Collections.Generic.Dictionary<CardTabs, IMvxViewModel>();
                GroupDetailsVm = new GroupDetailsViewModel(this);
                Tabs.AddOrUpdate(CardTabs.Details, GroupDetailsVm);

                GroupChartVm = new GroupChartViewModel(this, chartName =>
                {
                    // The chart reports its current graph name, and that name becomes the
                    // toolbar's left text.
                    ToolbarViewModel.LeftText = chartName;
                });
                Tabs.AddOrUpdate(CardTabs.Chart, GroupChartVm);


                GroupMembersVm = new GroupMembersViewModel(this);
                Tabs.AddOrUpdate(CardTabs.Members, GroupMembersVm);
            });
        }

        public override async Task GetEntityInfo()
        {
            EntityType = EntityTypes.Group;
            WebResult<GroupInfoModel> result = await AppServices.DataService.GetGroupInfo(EntityId).ConfigureAwait(false);
            var aboutData = await AppServices.DataService.GetAbout();
            // Both requests must succeed with data. Otherwise EntityInfo, Title, the plan and the
            // tab set keep their previous values.
            if (!result.HasError && result.HasData && !aboutData.HasError && aboutData.HasData)
            {
                EntityInfo = result.Data;
                Title = EntityName;
                // The plan comes from login data, not from the group. Setting it refreshes
                // IsGraphTabVisible, and IsFinishingEntity is true only for the Finishing plan.
                EntityApplicationPlan = AppServices.LoginService.LoginData.BizModeParameters.ApplicationBundle;
                IsFinishingEntity = EntityApplicationPlan == ApplicationPlan.Finishing;

                if (!IsGraphTabVisible)
                {
                    // When graphs are unsupported, the chart tab is removed. If it was selected,
                    // the selection falls back to Details, and the change is raised so the view
                    // re-reads it.
                    Tabs.RemoveIfExist(CardTabs.Chart);
                    if (SelectedTab == CardTabs.Chart)
                        SelectedTab = CardTabs.Details;

                    await RaisePropertyChanged(() => SelectedTab);
                }
                else  if (!Tabs.ContainsKey(CardTabs.Chart))
                {
                    // When graphs are supported again, the same GroupChartVm instance is put back
                    // under the Chart key.
                    Tabs.AddOrUpdate(CardTabs.Chart, GroupChartVm);
                    await RaisePropertyChanged(() => SelectedTab);   
                }
            }
        }

        public override async Task InitCurrentTab()
        {
            try
            {
                IsLoading = true;
                // The left icon is cleared before fetching. Only the Chart and Members branches
                // set it again.
                ToolbarViewModel.LeftIcon = null;

                await GetEntityInfo().ConfigureAwait(false);

                // Passes this method to RegisterForNetWorkError after the info fetch. The finally
                // block unregisters it, so it covers only the tab refresh below.
                RegisterForNetWorkError(InitCurrentTab);

                // The toolbar is reset on every load, then the right icon and the selected tab's
                // left text or icon are set. On Chart, the left text is supplied later by the
                // chart's name callback.
                ToolbarViewModel.Reset();
                ToolbarViewModel.RightIcon = GroupIcon;

                switch (SelectedTab)
                {
                    case CardTabs.Details:
                        ToolbarViewModel.LeftText = TextSource[Strings.AnimalCard_Details];
                        AppServices.AnalyticBizModelProvider.TrackView("group_details", IsFinishingEntity);
                        await GroupDetailsVm.RefreshGroupDetails().ConfigureAwait(false);
                        // The entity count is read only after the details refresh has completed.
                        ToolbarViewModel.RightText = GroupDetailsVm.NumberOfEntities;
                        break;
                    case CardTabs.Chart:
                        ToolbarViewModel.LeftIcon = "dropdown_arrow";
                        AppServices.AnalyticBizModelProvider.TrackView("group_graphs", IsFinishingEntity);
                        GroupChartVm.SetPossibleGraphTypes();
                        await GroupChartVm.RefreshChartData(true).ConfigureAwait(false);
                        break;
                    case CardTabs.Members:
                        ToolbarViewModel.LeftIcon = "filter_add";
                        ToolbarViewModel.LeftText = TextSource[Strings.EntityCard_AllAnimals];
                        AppServices.AnalyticBizModelProvider.TrackView("group_all_animals", IsFinishingEntity);
                        await GroupMembersVm.RefreshEntityMembers().ConfigureAwait(false);
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown. The finally block always clears IsLoading,
                // even after a failure.
                AppServices.LogService.HandleException(e);
            }
            finally
            {
                IsLoading = false;
                UnRegisterForNetWorkError();
            }
        }

        public void ShowFilterView()
        {
            // While the filter view is shown, the filter icon replaces the group icon on the
            // right.
            ToolbarViewModel.ShowFilterIcon = true;
            ToolbarViewModel.RightIcon = null;
        }

        public void HideFilterView()
        {
            ToolbarViewModel.ShowFilterIcon = false;
            ToolbarViewModel.RightIcon = GroupIcon;
        }

        private void OnShowSortFilterMode()
        {
            // The sort/filter command acts only on the chart tab and is ignored on the others.
            if (SelectedTab == CardTabs.Chart) GroupChartVm.OnShowSortFilterMode();
        }

        public override async Task OnSelectedTabCommand(CardTabs tabId)
        {
            try
            {
                // Every tab tap hides the filter icon, including taps that are then rejected.
                ToolbarViewModel.ShowFilterIcon = false;
                // In suspend mode the Details tab is blocked: a message is shown, and SelectedTab
                // is raised unchanged so the view returns to the current tab.
                if (AppServices.BizModelRepository.IsSuspendMode && tabId == CardTabs.Details)
                {
                    AppServices.BizModelRepository.ShowSuspendModeMessage();
                    await RaisePropertyChanged(() => SelectedTab);
                    return;
                }

                // Tapping the tab that is already selected does not reload it.
                if (SelectedTab == tabId) return;

                SelectedTab = tabId;
                await InitCurrentTab().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        public override void OnNavigateFrom()
        {
            try
            {
                base.OnNavigateFrom();
                // When the chart ignores orientation, leaving returns early. The title,
                // orientation subscription and name-change handler are kept.
                if (GroupChartVm?.IgnoreOrientation == true)
                    return;
                Title = string.Empty;
                UnSubscribOrientationChanged();
                AppServices.CacheService.EntityNameChanged -= OnEntityNameChaged;
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        public override void OnNavigateTo()
        {
            try
            {
                base.OnNavigateTo();
                SubscribOrientationChanged();
                Title = EntityName;
                // Removing the handler before adding it means repeated OnNavigateTo calls attach
                // it only once.
                AppServices.CacheService.EntityNameChanged -= OnEntityNameChaged;
                AppServices.CacheService.EntityNameChanged += OnEntityNameChaged;
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        private async Task NavigateToQuickSort()
        {
            await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
        }
    }
}
