/*
 * Drives a group card's chart: it fetches group graph data through the group card API service,
 * then, after each refresh, sets consistency state and an event-grouping rule by graph type and
 * rebuilds annotation groups from the sorted event series. Order matters inside
 * RefreshChartDataExtension: CowGraphResult and _generalPredicate are set before
 * InitializeAnnotationsIfExist runs, because AddEventGraph reads both. Legend updates then look up
 * the touched date in AnnotationCoordinates to show its events. Toggling AddHealthAndDimChecked
 * starts a refresh that changes the last flag GetGraphResult sends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.Chart;

namespace Seldetro.Core.ViewModels.Cards.GroupCard
{
    [Versioning(ViewModelType.GroupChartViewModel, "1.0")]
    public class GroupChartViewModel : BaseChartViewModel
    {
        #region Fields
        /// <summary>
        /// Chosen per graph type in RefreshChartDataExtension and invoked by AddEventGraph, so a
        /// refresh must set it before events are grouped.
        /// </summary>
        private Func<DateTime, DateTime, bool> _generalPredicate;
        /// <summary>
        /// True when an event lies more than 5 days after a group's first event. Events on day 1
        /// and day 7 differ by 6 days and split. Day 1 and day 6 differ by 5, which is not above 5,
        /// so they stay together.
        /// </summary>
        private readonly Func<DateTime, DateTime, bool> _dayResolutionPredicate = (d1, d2) => (d1 - d2).TotalDays > 5;
        /// <summary>
        /// Hour-based counterpart used by every non-consistency graph type. Exactly 5 hours apart
        /// still shares a group.
        /// </summary>
        private readonly Func<DateTime, DateTime, bool> _hourResolutionPredicate = (d1, d2) => (d1 - d2).TotalHours > 5;

        private GroupCardViewModel _parentGroupCard;
        private bool _showFilterView;
        private bool _addHealthAndDimChecked;

        /// <summary>
        /// Starts with an empty list so bindings see a non-null list before any date's annotations
        /// are shown.
        /// </summary>
        private AnnotationListModel _graphEventsViewModel = new AnnotationListModel
        {
            AnnotationList = new List<AnnotationModel>()
        };
        #endregion

        #region Constructors
        public GroupChartViewModel(GroupCardViewModel parentCard, Action<string> setLeftTextToolbar) : base(parentCard, setLeftTextToolbar)
        {
            _parentGroupCard = parentCard;
        }
        #endregion

        #region Properties

        public GroupCardViewModel ParentGroupCard
        {
            get => _parentGroupCard;
            set => SetProperty(ref _parentGroupCard, value);
        }
        public bool ShowFilterView
        {
            get => _showFilterView;
            set => SetProperty(ref _showFilterView, value);
        }

        /// <summary>
        /// whether or not health events should be included in the events graph of group's consistency graph 
        /// </summary>
        public bool AddHealthAndDimChecked
        {
            get => _addHealthAndDimChecked;
            set
            {
                SetProperty(ref _addHealthAndDimChecked, value);
                // Stores the value first, then launches a refresh without awaiting it.
                // GetGraphResult reads this flag during that refresh.
                OnHealthAndDimFilterChanged().SafeFireAndForget(true);
            }
        }
        public int EventMultiplicationFactor { get; set; }
        public StandardGraphModel ConsistencyLastDaysSeries { get; private set; }
        public GroupGraphResultModel CowGraphResult { get; set; }

        public bool IsConsistency { get; set; }

        /// <summary>
        /// this is a dictionary of annotations to view.
        /// the key represents the corresponding cowChart's X (date) value
        /// so when user long press the left side of the graph we prepare all our annotations for the date nearest to the 
        /// long press and show them with a delay so when the user move backword or forward 1 day (generally 1 px) we 
        /// we don't have any lag of loading annotationChart
        /// </summary>
        public Lazy<ConcurrentDictionary<DateTime, AnnotationListModel>> AnnotationCoordinates { get; } = new Lazy<ConcurrentDictionary<DateTime, AnnotationListModel>>(() => new ConcurrentDictionary<DateTime, AnnotationListModel>());

        /// <summary>
        /// Holds one wrapper per group of nearby events, built by AddEventGraph and emptied on
        /// every refresh.
        /// </summary>
        public Lazy<List<AnnotationWrapper<GroupAnnotationModel>>> AnnotationWrappers = new Lazy<List<AnnotationWrapper<GroupAnnotationModel>>>();

        public AnnotationListModel GraphEventsViewModel
        {
            get => _graphEventsViewModel;
            set => SetProperty(ref _graphEventsViewModel, value);
        }
        #endregion

        /// <summary>
        /// Closes the filter view before switching graphs.
        /// </summary>
        public override Task SetChartType(ChartTypeItem graphType)
        {
            ShowFilterView = false;
            return base.SetChartType(graphType);
        }

        public override async Task<WebResult<GraphResultModel>> GetGraphResult(int cowId, int graphId, string series = null, string events = null, string days = null)
        {
            // The last flag is true only for the routine rumination consistency graph with the
            // health-and-DIM box unchecked. Every other case passes false. The cast requires
            // DataService to implement IGroupCardApiService.
            var graphResult = await
                ((IGroupCardApiService)AppServices.DataService)
                .GetGroupGraphDataBreeding(cowId, graphId, 
                    null, series, events,
                    SelectedGraph.GraphType == GraphType.RoutineRuminationConsistency && !AddHealthAndDimChecked); //literal consistency graph
            // Only HasError and Data are carried over from the group result.
            return new WebResult<GraphResultModel>
            {
                HasError = graphResult.HasError,
                Data = graphResult.Data
            };
        }

        public override async Task RefreshChartDataExtension()
        {
            // The as-cast yields null for a non-group result. Event grouping is then skipped by
            // the null-conditional check in InitializeAnnotationsIfExist.
            CowGraphResult = GraphResult as GroupGraphResultModel;

            await base.RefreshChartDataExtension();

            // Hidden on every refresh. It is shown again below only for the routine rumination
            // consistency graph.
            _parentGroupCard.HideFilterView();

            switch (SelectedGraph.GraphType)
            {
                case GraphType.DailyHeatStress:
                case GraphType.FinishingGroupDailyHeatStressGraph:
                    IsConsistency = true;
                    _generalPredicate = _dayResolutionPredicate;
                    break;
                case GraphType.RoutineRuminationConsistency:
                case GraphType.FinishingGroupConsistencyGraph:
                    // Both consistency graph types fill the consistency info and build a flat
                    // reference series.
                    ConsistencyInfo.SetInfo(GraphResult.ConsistencySeverity, GraphResult.LastDaysAverage, GraphResult.LastDaysConsistency);
                    ConsistencyLastDaysSeries = new StandardGraphModel
                    {
                        Values = new List<PointModel>(),
                        SeriesName = SeriesNames.X,
                    };
                  // Runs for i = 7 down to 0, adding 8 points. Only Y is set, each to
                  // LastDaysAverage, so the series is a horizontal line.
                  for (int i = 7; i >= 0; i--)
                  {
                      ConsistencyLastDaysSeries.Values.Add(new PointModel
                      { Y = GraphResult.LastDaysAverage});
                  }
                    IsConsistency = true;
                    _generalPredicate = _dayResolutionPredicate;
                    break;
                default:
                    // Every other graph type clears the consistency severity and groups events by
                    // hours instead of days.
                    EventMultiplicationFactor = 5;
                    ConsistencyInfo.ConsistencySeverity = null;
                    IsConsistency = false;
                    _generalPredicate = _hourResolutionPredicate;
                    break;
            }

            if (SelectedGraph.GraphType == GraphType.RoutineRuminationConsistency)
            {
                _parentGroupCard.ShowFilterView();
            }

      // Must follow the switch so _generalPredicate matches the new graph type.
      await InitializeAnnotationsIfExist();
        }

        /// <summary>
        /// this method will sort the annotations based on the pre defined priority list
        /// </summary>
        public List<AnnotationModel> SortAnnotations<T>(List<T> annotations, CancellationToken token = default) where T : AnnotationModel
        {
            token.ThrowIfCancellationRequested();

            //sort them based on priority list
            var groupAnnotations = annotations.Cast<GroupAnnotationModel>();

            token.ThrowIfCancellationRequested();

            // Enum order serves as priority: the lowest EventNameEnum comes first and at most 4
            // are kept, so 6 annotations give 4. Cast is evaluated here and throws if any item is
            // not a GroupAnnotationModel.
            var sortedAnnotations = groupAnnotations.OrderBy(p => p.EventNameEnum).Take(4).ToList();

            token.ThrowIfCancellationRequested();

            return new List<AnnotationModel>(sortedAnnotations);
        }


        public override void UpDateLegendDateAndTime(string val, DateTime date, SeriesNames seriesName, bool isWarning)
        {
            // Base legend update runs first, then the events for the same date are shown.
            base.UpDateLegendDateAndTime(val, date, seriesName, isWarning);
            //show annotations in here
            ShowAnnotations(date);
        }

        public override void UpdateLegendConsistency(string val, DateTime date, SeriesNames seriesName, bool isWarning)
        {
            base.UpdateLegendConsistency(val, date, seriesName, isWarning);
            //show annotations in here
            ShowAnnotations(date);
        }
        /// <summary>
        /// Flips the filter view each call.
        /// </summary>
        public void OnShowSortFilterMode()
        {
            ShowFilterView = !ShowFilterView;
        }

        /// <summary>
        /// Shows events only when the date is an exact key. With no match, the previous events and
        /// IsEventsVisible are left unchanged.
        /// </summary>
        private void ShowAnnotations(DateTime date)
        {
            if (AnnotationCoordinates.Value.Keys.Contains(date))
            {
                GraphEventsViewModel = AnnotationCoordinates.Value[date];
                IsEventsVisible = true;
            }
        }





        /// <summary>
        /// Clears both collections so annotations from the previous graph do not carry over. Events
        /// stay hidden until a legend update shows a date.
        /// </summary>
        private async Task InitializeAnnotationsIfExist()
        {
            //clear backing fields
            AnnotationCoordinates?.Value?.Clear();
            AnnotationWrappers.Value.Clear();

            //events
            if (CowGraphResult?.EventsSeries?.Count > 0)
            {

                IsEventsVisible = false;

                // Sorting by X is required because AddEventGraph compares each event only with the
                // current group's first event. Unsorted input would open extra groups.
                var eventGraphModels = CowGraphResult.EventsSeries.OrderBy(i => i.X).ToList();

                // The sorted list is written back so later readers see the same order.
                CowGraphResult.EventsSeries = eventGraphModels;

                await AddEventGraph(CowGraphResult.EventsSeries,  AnnotationWrappers.Value);
            }
        }



        /// <summary>
        /// Runs on the thread pool and mutates the list it is given. With the day rule, events on
        /// days 1, 3 and 8 group as follows. Day 1 creates wrapper 0. Day 3 is 2 days after day 1,
        /// so it joins wrapper 0. Day 8 is 7 days after day 1, so it opens wrapper 1.
        /// </summary>
        public Task AddEventGraph(List<GroupEventGraphModel> graphModel, List<AnnotationWrapper<GroupAnnotationModel>> annotationWrappers)
        {
            return Task.Run(() =>
            {
                if (graphModel.IsNullOrEmpty())
                {
                    return;
                }
                var currentWrapper = 0;
                foreach (var eventGraph in graphModel)
                {
                    var currentWrapperTemp = currentWrapper;
                    if (annotationWrappers.Any())
                    {
                        // Wrappers are only ever appended, so currentWrapper indexes the newest
                        // group. It is compared against that group's first annotation, so a group
                        // spans at most one predicate window from its first event.
                        var currenWrapperDate = annotationWrappers.ElementAt(currentWrapper)?.ViewAnnotations?.FirstOrDefault()?.X;
                        if (currenWrapperDate != null && _generalPredicate(eventGraph.X, currenWrapperDate.Value))
                        {
                            currentWrapper++;
                            currentWrapperTemp = currentWrapper;
                            annotationWrappers.Add(new AnnotationWrapper<GroupAnnotationModel>());
                        }
                    }
                    UpdateCurrentAnnotation(annotationWrappers, currentWrapperTemp, eventGraph);
                }
            });
        }

        private void UpdateCurrentAnnotation(IList<AnnotationWrapper<GroupAnnotationModel>> annotationWrappers, int currentWrapper, GroupEventGraphModel eventGraphModel)
        {
            AnnotationWrapper<GroupAnnotationModel> wrapper;
            // When no wrapper exists at the index, one is appended and read back at
            // currentWrapper. This relies on the index equalling the list count, as it does for
            // the first event of an emptied list.
            if (annotationWrappers.Contains(annotationWrappers.GetItemInIndex(currentWrapper, true)))
            {
                wrapper = annotationWrappers[currentWrapper];
            }
            else
            {
                annotationWrappers.Add(new AnnotationWrapper<GroupAnnotationModel>());
                wrapper = annotationWrappers[currentWrapper];
            }

            // Note events keep their tooltip. Other event types are built without one.
            var annotationModel = eventGraphModel.Name == GroupRoutineEventType.Note ? 
                new GroupAnnotationModel(eventGraphModel.Name, eventGraphModel.X, eventGraphModel.Tooltip) : 
                new GroupAnnotationModel(eventGraphModel.Name, eventGraphModel.X);
            wrapper?.AddAnnotation(annotationModel);
        }

        private async Task OnHealthAndDimFilterChanged()
        {
            // Closes the filter view before reloading, so the refreshed request reflects the new
            // checkbox state.
            ShowFilterView = false;
            await RefreshChartData(true);
        }
    }
}
