/*
 * Shows a parlor's milking points split into paired points (with an assigned cow) and non-paired
 * ones. Initialize reads the parlor id and rinsing options from JSON navigation parameters. Each
 * navigation to the screen starts a load that shows the indicator, and a timer started when the
 * view appears reloads silently until it disappears. Every successful load rebuilds both
 * collections, the unfiltered paired list kept for the prevent-milking filter, and the search
 * entities. Assigning a cow subscribes once to a pairing message, which reloads the list and opens
 * the newly paired point.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.IProviders;
using Seldetro.Core.Infra.Flyout;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Parlors;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Search;
using Seldetro.Core.ViewModels.Terminal.MilkingPoint;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.ViewModels.Terminal.AllMilkingPoints
{
    [Versioning(ViewModelType.AllMilkingPointsViewModel, "1.0")]
    public class AllMilkingPointsViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Interval in milliseconds: 5000 gives one silent reload every five seconds while the view
        /// is visible.
        /// </summary>
        private const int RefreshTime = 5000;
        /// <summary>
        /// Non-null only while waiting for the pairing message after an assign navigation;
        /// unsubscribing resets it to null.
        /// </summary>
        private MvxSubscriptionToken _addMilkingPointPairMessageToken;        

        /// <summary>
        /// True for the duration of a load; it makes the refresh command unable to execute and
        /// stops a navigation-triggered load from overlapping a running one.
        /// </summary>
        private bool _isRefreshingMilkingPoints;
        /// <summary>
        /// Full paired list from the last load, kept so that switching the filter off restores
        /// points the filter hid.
        /// </summary>
        private List<PairedMilkingPointItemViewModel> _allPairedMilkingPoints = new List<PairedMilkingPointItemViewModel>();
        private List<SearchEntity> _milkingPointSearchEntities = new List<SearchEntity>();
        
        private int _nonPairedItemsCount;
        private int _pairedItemsCount;
        private bool _isPreventMilkingFilterEnabled;
        
        private bool _isRinsingEnabled;
        private MvxObservableCollection<NotPairedMilkingPointItemViewModel> _nonPairedMilkingPoints
            = new MvxObservableCollection<NotPairedMilkingPointItemViewModel>();
        
        /// <summary>
        /// Set on navigation when the paired list already holds items, and consumed by the next
        /// paired collection change.
        /// </summary>
        private bool _updatePairedPointsListAfterNavigation;
        
        private readonly INotifyUserProvider _notifyUserProvider;
        private readonly IFlyoutController _flyoutController;
        private Timer _timer;
        
        
        private AllMilkingPointsNavigationParams Parameters { get; set; }
        
        public int NonPairedItemsCount
        {
            get => _nonPairedItemsCount;
            private set => SetProperty(ref _nonPairedItemsCount, value);
        }

        public int PairedItemsCount
        {
            get => _pairedItemsCount;
            private set => SetProperty(ref _pairedItemsCount, value);
        }
        
        /// <summary>
        /// Raised from the setter and from every collection change, because a computed property has
        /// no notification of its own.
        /// </summary>
        public bool ShowNonPairedMilkingPoints => NonPairedMilkingPoints != null && NonPairedMilkingPoints.Any();
        
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;
        public MvxObservableCollection<NotPairedMilkingPointItemViewModel> NonPairedMilkingPoints
        {
            get => _nonPairedMilkingPoints;
            set
            {
                SetProperty(ref _nonPairedMilkingPoints, value);
                RaisePropertyChanged(nameof(ShowNonPairedMilkingPoints));
            }
        }

        /// <summary>
        /// Holds either all paired points or only the prevent-milking ones, depending on the filter
        /// flag.
        /// </summary>
        public MvxObservableCollection<PairedMilkingPointItemViewModel> PairedMilkingPoints { get; } = new MvxObservableCollection<PairedMilkingPointItemViewModel>();

        /// <summary>
        /// Plain property without change notification; it is assigned once in Initialize.
        /// </summary>
        public bool IsChangeRinsingVisible { get; set; }
        
        public bool IsRinsingEnabled
        {
            get => _isRinsingEnabled;
            set => SetProperty(ref _isRinsingEnabled, value);
        }

        public bool IsPreventMilkingFilterEnabled
        {
            get => _isPreventMilkingFilterEnabled;
            set => SetProperty(ref _isPreventMilkingFilterEnabled, value);
        }

        public List<SearchEntity> MilkingPointSearchEntities
        {
            get => _milkingPointSearchEntities;
            set => SetProperty(ref _milkingPointSearchEntities, value);
        }

        public MvxCommand ShowFlyoutCommand { get; private set; }
        public MvxCommand ChangeFilterStateCommand { get; private set; }
        
        private MvxAsyncCommand<PairedMilkingPointItemViewModel> _selectItemCommand;
        public MvxAsyncCommand<PairedMilkingPointItemViewModel> SelectItemCommand =>
            _selectItemCommand ?? (
                _selectItemCommand = new MvxAsyncCommand<PairedMilkingPointItemViewModel>(NavigateToMilkingPoint)
            );

        private MvxAsyncCommand<NotPairedMilkingPointItemViewModel> _assignCowCommand;
        public MvxAsyncCommand<NotPairedMilkingPointItemViewModel> AssignCowCommand =>
            _assignCowCommand ?? (
                _assignCowCommand = new MvxAsyncCommand<NotPairedMilkingPointItemViewModel>(AssignCow)
            );

        private MvxAsyncCommand _changeRinsingCommand;
        public MvxAsyncCommand ChangeRinsingCommand =>
            _changeRinsingCommand ?? (
                _changeRinsingCommand = new MvxAsyncCommand(ChangeRinsing)
            );
        
        private MvxAsyncCommand _refreshDataCommand;
        /// <summary>
        /// Timer ticks run the load on the thread pool, and can-execute is false while a load is in
        /// progress.
        /// </summary>
        private MvxAsyncCommand RefreshDataCommand =>
            _refreshDataCommand ?? (
                _refreshDataCommand = new MvxAsyncCommand(() => Task.Run(async() => await InitializeMilkingPoints()), () => !_isRefreshingMilkingPoints)
            );

        /// <summary>
        /// Callback supplied by the view; it is invoked once after a navigation, on the next paired
        /// collection change.
        /// </summary>
        public System.Action UpdatePairedPointsList { get; set; }

        private MvxAsyncCommand<SearchEntity> _selectMilkingPointFromSearchCommand;

        public MvxAsyncCommand<SearchEntity> SelectMilkingPointFromSearchCommand =>
            _selectMilkingPointFromSearchCommand ?? (
                _selectMilkingPointFromSearchCommand = new MvxAsyncCommand<SearchEntity>(SelectMilkingPointFromSearch)
            );
        
        public AllMilkingPointsViewModel(IFlyoutController flyoutController, INotifyUserProvider notifyUserProvider)
        {
            _flyoutController = flyoutController;
            _notifyUserProvider = notifyUserProvider;

            // Counts follow every collection change so bindings see them update.
            NonPairedMilkingPoints.CollectionChanged += (_,__) =>
                                                        {
                                                            NonPairedItemsCount = NonPairedMilkingPoints.Count;
                                                            RaisePropertyChanged(nameof(ShowNonPairedMilkingPoints));
                                                        };
            
            PairedMilkingPoints.CollectionChanged += (_,__) =>                                                        
                                                     {
                                                         PairedItemsCount = PairedMilkingPoints.Count;
                                                         UpdatePairedPointsListIfNeeded();
                                                     };
        }

        public override async Task Initialize()
        {
            Title = TextSource["AllMilkingPoints_Title"];
            
            await base.Initialize();
            
            ShowFlyoutCommand = new MvxCommand(() =>
                                               {
                                                   _flyoutController.ShowAlertFlyout(new FlyoutData(FlyoutDirection.Top)
                                                                                     {
                                                                                         BackgroundColor = "#2978A0",
                                                                                         TextColor       = "#FFFFFF",
                                                                                         CloseAction     = () => { },
                                                                                         CloseText       = TextSource["Flyout_Close"],
                                                                                         Title           = TextSource["AllMilkingPoints_Flyout_Title"],
                                                                                         Description     = TextSource["AllMilkingPoints_Flyout_Description"],
                                                                                         Icon            = "mobile_menu"
                                                                                     });
                                               });

            // Turning the filter on narrows the paired points currently shown, and turning it off
            // restores the full list from the last load; for example, with 5 paired points of
            // which 2 prevent milking, on shows 2 and off shows 5.
            ChangeFilterStateCommand = new MvxCommand(() =>
                                                      {
                                                          IsPreventMilkingFilterEnabled = !IsPreventMilkingFilterEnabled;
                                                          
                                                          PairedMilkingPoints.ReplaceWith(
                                                                                          (IsPreventMilkingFilterEnabled
                                                                                              ? PairedMilkingPoints.Where(i => i.PreventMilking).ToList()
                                                                                              : _allPairedMilkingPoints));
                                                      });

            // Must run before any load, because loading, assigning and rinsing all read the parlor
            // id from these parameters.
            Parameters = JsonHelper.DeSerializerResponse<AllMilkingPointsNavigationParams>(NavigationParameter.JsonParams);
            
            IsChangeRinsingVisible = Parameters.ShowChangeStationRinsingAction;
            IsRinsingEnabled = Parameters.IsStationRinsingEnabled;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // A fresh timer is created each time the view appears; ViewDisappeared disposes it.
            _timer = new Timer {Interval = RefreshTime, AutoReset = true};
            _timer.Elapsed += RefreshData;
            _timer.Enabled = true;
        }

        /// <summary>
        /// Runs on a timer thread and defers to the refresh command so its can-execute check
        /// applies.
        /// </summary>
        private void RefreshData(object sender, ElapsedEventArgs e)
        {
            RefreshDataCommand.Execute();
        }

        private async Task InitializeMilkingPoints(bool showIndicator = false)
        {
            _isRefreshingMilkingPoints = true;
            // Only navigation and the reload after a pairing pass true, so timer reloads keep the
            // indicator hidden.
            IsLoading = showIndicator;

            var milkingPointsResult = await AppServices.DataService.GetMilkingPointsList(Parameters.ParlorId);
            // When the response has no list, both flags are cleared and the collections keep their
            // previous contents.
            if (milkingPointsResult.Data?.MilkingPoints == null)
            {
                IsLoading = false;
                _isRefreshingMilkingPoints = false;
                return;
            }
                
            var list = milkingPointsResult.Data.MilkingPoints;
            // An empty list also leaves the shown collections and the search entities unchanged.
            if (list.Any())
            {
                var nonPaired = new List<MilkingPointHeaderModel>();
                var paired = new List<MilkingPointHeaderModel>();
                list.ForEach(point =>
                {
                    // A point counts as paired when its assigned cow number contains
                    // non-whitespace text; a value of only spaces goes to non-paired.
                    if (!string.IsNullOrWhiteSpace(point.AssignedCowNumber)) paired.Add(point);
                    else nonPaired.Add(point);
                });

                var nonPairedItems = nonPaired.Select(p => new NotPairedMilkingPointItemViewModel(p));
                var pairedSource = paired.Select(p => new PairedMilkingPointItemViewModel(p)).ToList();
                
                NonPairedMilkingPoints.ReplaceWith(nonPairedItems);
                // The current filter state is applied again so a reload does not undo the filter.
                PairedMilkingPoints.ReplaceWith(!IsPreventMilkingFilterEnabled ? pairedSource: pairedSource.Where(i => i.PreventMilking));

                // Stored unfiltered, so the filter toggle can restore every paired point.
                _allPairedMilkingPoints = pairedSource;

                SetMilkingPointSearchEntities(list);
            }
            
            IsLoading = false;
            _isRefreshingMilkingPoints = false;
        }

        private Task AssignCow(NotPairedMilkingPointItemViewModel item)
        {
            // Subscribing before navigating ensures the pairing screen's message is caught;
            // repeated calls keep a single subscription.
            SubscribeToNewMilkingPointPairMessage();
            return AppServices.NavigationService.NavigateToView<MilkingPointNavigationParams>(
                ViewModelType.AddMilkingPointPairViewModel,
                new MilkingPointNavigationParams
                {
                    MilkingPointId = item.Id, 
                    ParlorId = Parameters.ParlorId,
                    MilkingPointAddress = item.Address
                });
        }

        private async Task ChangeRinsing()
        {
            // Sends the opposite of the current state, and the local flag flips only after a
            // response without error.
            var result = await AppServices.DataService.AllowRinsing(Parameters.ParlorId, 
                                                                    new EnableRinsingModel {EnableRinsing = !IsRinsingEnabled});
            if (!result.HasError)
            {
                IsRinsingEnabled = !IsRinsingEnabled;
                _notifyUserProvider.ShowDone();
            }
            else
                _notifyUserProvider.ShowError(TextSource["General_Failed"],
                                              TextSource["General_InternalServerError"]);
        }

        private async Task NavigateToMilkingPoint(PairedMilkingPointItemViewModel item)
        {
            var param = new InitParamsWithType<MilkingPointNavigationParams>
                        {
                            Paramater = new MilkingPointNavigationParams { ParlorId = Parameters.ParlorId, MilkingPointId = item.Id }
                        };
            
            await AppServices.NavigationService.NavigateToView(ViewModelType.MilkingPointViewModel, param);
        }

        private async Task SelectMilkingPointFromSearch(SearchEntity searchEntity)
        {
            // Other entity types are ignored, and an id missing from the shown collections does
            // nothing, which includes paired points hidden by the filter.
            switch (searchEntity.EntityType)
            {
                case EntityTypes.NonPairedMilkingPoint:
                    var nonPairedMilkingPoint = NonPairedMilkingPoints.FirstOrDefault(x => x.Id == searchEntity.EntityId);

                    if (nonPairedMilkingPoint != null)
                        await AssignCowCommand.ExecuteAsync(nonPairedMilkingPoint);
                    break;
                case EntityTypes.PairedMilkingPoint:
                    var pairedMilkingPoint = PairedMilkingPoints.FirstOrDefault(x => x.Id == searchEntity.EntityId);

                    if (pairedMilkingPoint != null)
                        await SelectItemCommand.ExecuteAsync(pairedMilkingPoint);
                    break;
            }
        }
        
        private void SubscribeToNewMilkingPointPairMessage()
        {
            // Keeps at most one subscription at a time.
            if (_addMilkingPointPairMessageToken != null)
                return;

            _addMilkingPointPairMessageToken = AppServices.MvxMessenger.SubscribeOnMainThread<AddNewMilkingPointPairMessage>(OnAddMilkingPointPairTokenMessage);
        }

        private void UnsubscribeToNewMilkingPointPairMessage()
        {
            if (_addMilkingPointPairMessageToken == null)
                return;

            AppServices.MvxMessenger.Unsubscribe<AddNewMilkingPointPairMessage>(_addMilkingPointPairMessageToken);
            _addMilkingPointPairMessageToken = null;
        }
        
        /// <summary>
        /// Unsubscribes first, so only one message is handled; a message for another parlor is
        /// ignored but still ends the subscription.
        /// </summary>
        private async void OnAddMilkingPointPairTokenMessage(AddNewMilkingPointPairMessage message)
        {
            UnsubscribeToNewMilkingPointPairMessage();
            
            if (Parameters.ParlorId != message.ParlorId)
                return;

            // Reloads with the indicator so the new pair is among the paired points before it is
            // looked up.
            await InitializeMilkingPoints(true);

            var newMilkingPoint = PairedMilkingPoints.FirstOrDefault(x => x.Id == message.MilkingPointPairId);

            if (newMilkingPoint != null)
                await SelectItemCommand.ExecuteAsync(newMilkingPoint);
        }

        private void SetMilkingPointSearchEntities(IEnumerable<MilkingPointHeaderModel> milkingPoints)
        {      
            var milkingPointEntities = 
                milkingPoints.Select(milkingPoint => new SearchEntity
                                                      {
                                                          EntityType = string.IsNullOrWhiteSpace(milkingPoint.AssignedCowNumber)
                                                                           ? EntityTypes.NonPairedMilkingPoint
                                                                           : EntityTypes.PairedMilkingPoint,
                                                          EntityId = milkingPoint.Id,
                                                          EntityName =
                                                              new DynamicLocalizationModel($"{milkingPoint.MPNumber}")
                                                      });

            MilkingPointSearchEntities = milkingPointEntities.ToList();
        }
        
        /// <summary>
        /// Unhooks and disposes the timer so no reload runs while the view is hidden.
        /// </summary>
        public override void ViewDisappeared()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= RefreshData;
                _timer.Enabled = false;
                _timer.Dispose();
                _timer = null;
            }

            base.ViewDisappeared();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Drops any pairing subscription still waiting for its message.
            UnsubscribeToNewMilkingPointPairMessage();
        }
        
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            // The flag is set before the load starts, so the load's collection change triggers
            // UpdatePairedPointsList.
            FixBugWithIncorrectPairedPointsListHeightCalculation();
            // Runs off the calling thread; the first load after each navigation shows the
            // indicator. A load still running (the reload after a pairing) is not overlapped.
            if (!_isRefreshingMilkingPoints)
                Task.Run(() => InitializeMilkingPoints(true));
        }
        
        private void FixBugWithIncorrectPairedPointsListHeightCalculation()
        {
            if (PairedMilkingPoints == null)
                return;
            
            // Marks the update only when the paired list is non-empty and its count matches the
            // tracked count.
            if (PairedMilkingPoints.Count > 0 && PairedMilkingPoints?.Count == PairedItemsCount)
                _updatePairedPointsListAfterNavigation = true;
        }

        private void UpdatePairedPointsListIfNeeded()
        {
            if (!_updatePairedPointsListAfterNavigation)
                return;
            
            _updatePairedPointsListAfterNavigation = false;
            
            // Does nothing when the view has not set the callback.
            UpdatePairedPointsList?.Invoke();
        }
    }
}
