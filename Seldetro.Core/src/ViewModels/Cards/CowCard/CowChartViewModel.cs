/*
 * Drives a cow's chart card. It fetches hourly graph data, using the shift-milk endpoint for graph
 * id 3, and after each refresh rebuilds the event annotations and a flat health upper band.
 * RefreshChartDataExtension reads GraphResult as a cow result and clears the shared annotation
 * state. It then groups events into wrappers through AddEventGraph on a background task and sets
 * the alignment of wrappers that sit near either chart edge. UpDateLegendDateAndTime reads
 * AnnotationCoordinates to show the events at a hovered date and updates the matching legend
 * entry, while SetLegend filters the legend items by graph type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.ViewModels.Chart;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Services;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Newtonsoft.Json;

namespace Seldetro.Core.ViewModels.Cards.CowCard
{
    [Versioning(ViewModelType.CowChartViewModel, "1.0")]
    public class CowChartViewModel : BaseChartViewModel
    {
        public const int MaxDays = 60;
        public const int DefaultDays = 15;
        public const int HoursInDay = 24;

        /// <summary>
        /// BuildHealthUpperSeries uses HealthMaximumLeftAxis + 1, which is 111, one above the top
        /// of the left axis, as the level of its band.
        /// </summary>
        public const int HealthMaximumRightAxis = 1600;
        public const int HealthMinimumRightAxis = 0;
        public const int HealthMaximumLeftAxis = 110;
        public const int HealthMinimumLeftAxis = -110;
        public const int ShiftMilkMinimumLeftAxis = 0;
        public const int ShiftMilkMaximumLeftAxisInKg = 85;
        public const int ShiftMilkMaximumLeftAxisInLbs = 190;

        private List<ChartLegendItem> _displayLegendItems;

        public CowGraphResultModel CowGraphResult { get; set; }

        /// <summary>
        /// Starts with an empty list, so GraphEventsViewModel is never null before the first hover;
        /// a refresh replaces it with a new AnnotationListModel whose AnnotationList is not set
        /// here.
        /// </summary>
        AnnotationListModel _graphEventsViewModel = new AnnotationListModel { AnnotationList = new List<AnnotationModel>()};

        /// <summary>
        /// Keyed by exact DateTime, so UpDateLegendDateAndTime finds events only when the hovered
        /// date equals a stored key.
        /// </summary>
        public Lazy<ConcurrentDictionary<DateTime, AnnotationListModel>> AnnotationCoordinates { get; } =
            new Lazy<ConcurrentDictionary<DateTime, AnnotationListModel>>(() =>
                new ConcurrentDictionary<DateTime, AnnotationListModel>());

        /// <summary>
        /// AddEventGraph clears and fills this list from a thread-pool task, so readers must wait
        /// for that task to finish.
        /// </summary>
        public Lazy<List<AnnotationWrapper<CowAnnotationModel>>> AnnotationWrappers = new Lazy<List<AnnotationWrapper<CowAnnotationModel>>>();

        public CowChartViewModel(CowCardViewModel cowCardViewModel, Action<string> setLeftTextToolbar) : base(cowCardViewModel, setLeftTextToolbar)
        {
            DisplayLegendItems = new List<ChartLegendItem>();
        }

        public StandardGraphModel HealthUpper { get; private set; }

        public AnnotationListModel GraphEventsViewModel
        {
            get => _graphEventsViewModel;
            set => SetProperty(ref _graphEventsViewModel, value);
        }

        public List<ChartLegendItem> DisplayLegendItems
        {
            get => _displayLegendItems;
            set => SetProperty(ref _displayLegendItems, value);
        }

        public ScaleUnit? ScaleUnit =>
            AppServices.LoginService.LoginData?.ScaleUnitType;

        /// <summary>
        /// On shift-milk alert graphs, showing bars drops only the activity-trend entry, and
        /// otherwise every bar-type series is dropped; other graph types list every item. ToList
        /// always hands SetProperty a new list reference.
        /// </summary>
        public override void SetLegend(bool showBarLegend = false)
        {
            if (SelectedGraph?.GraphType is GraphType.ActivityAlertShiftMilk or GraphType.MilkingAlertShiftMilk)
            {
                if (showBarLegend)
                {
                    DisplayLegendItems = LegendItems
                        .Where(l => l.Setting.SeriesName != SeriesNames.ActivityTrend).ToList();
                    return;
                }

                DisplayLegendItems =
                    LegendItems.Where(l => l.Setting.SeriesType != SeriesTypes.Bar).ToList();
                return;
            }

            DisplayLegendItems = LegendItems.ToList();
        }

        public override async Task RefreshChartDataExtension()
        {
            // The as-cast yields null when GraphResult is not a CowGraphResultModel, and the event
            // steps below then see no events; BuildHealthUpperSeries still reads GraphResult
            // directly.
            CowGraphResult = GraphResult as CowGraphResultModel;
            await base.RefreshChartDataExtension();

            // Clears the previous refresh's hover data so stale events cannot show.
            AnnotationCoordinates?.Value?.Clear();

            AnnotationWrappers.Value.Clear();

            GraphEventsViewModel = new AnnotationListModel();
            // Events named None are dropped, and a missing series becomes an empty list.
            var validEvents = CowGraphResult?.EventsSeries
                ?.Where(e => e.Name != EventsName.None)
                .ToList() ?? new List<CowEventGraphModel>();
            var eventGraphModels = validEvents;

            if (eventGraphModels.Any())
            {
                // Set whenever valid events exist, even when the Events setup is not selected and
                // no annotations are built.
                IsEventsVisible = true;
                if (CurrentChartSetting?.ProtectedSetupModel?.Events?.IsSelected == true)
                {
                    // Awaited so the wrappers are complete before the alignment pass reads them.
                    await AddEventGraph(eventGraphModels, AnnotationWrappers.Value);

                    // The first series may be missing here. Only its first and last values bound the
                    // edge ranges.
                    var startPoint = CowGraphResult?.Series?.FirstOrDefault()?.Values.FirstOrDefault();
                    var endPoint = CowGraphResult?.Series?.FirstOrDefault()?.Values.LastOrDefault();

                    // A wrapper whose first annotation falls between the first point and three
                    // days after it gets End alignment; the early return means this start check
                    // wins over the end check. For example, with points from day 0 to day 20, an
                    // annotation on day 2 gets End, one on day 18 gets Start and one on day 10
                    // keeps its alignment.
                    AnnotationWrappers.Value.ForEach(value =>
                    {
                        if (startPoint != null)
                        {
                            if (value.ViewAnnotations[0].X.IsBetween(startPoint.Date, startPoint.Date.AddDays(3)))
                            {
                                value.ViewAnnotations[0].Alignment = AlignmentType.End;
                                return;
                            }
                        }

                        if (endPoint == null)
                        {
                            return;
                        }

                        if (value.ViewAnnotations[0].X.IsBetween(endPoint.Date.AddDays(-3), endPoint.Date))
                        {
                            value.ViewAnnotations[0].Alignment = AlignmentType.Start;
                        }
                    });
                }
            }

            BuildHealthUpperSeries();
        }

        /// <summary>
        /// Nothing happens without a young-stock health index series, and HealthUpper then keeps
        /// its previous value. Otherwise each X gets a point at 111, and null Y values in the
        /// source series are overwritten in place with that same 111.
        /// </summary>
        private void BuildHealthUpperSeries()
        {
            var healthSerie = GraphResult.Series?.FirstOrDefault(s => s.SeriesName == SeriesNames.YoungStockHealthIndex);

            if (healthSerie == null)
            {
                return;
            }

            HealthUpper = new StandardGraphModel
            {
                SeriesName = healthSerie.SeriesName,
                Values = new List<PointModel>()
            };

            foreach (var value in healthSerie.Values)
            {
                var upperValue = new PointModel { X = value.X };
                if (value.Y == null)
                {
                    value.Y = HealthMaximumLeftAxis + 1;
                }

                upperValue.Y = HealthMaximumLeftAxis + 1;
                HealthUpper.Values.Add(upperValue);
            }
        }

        /// <summary>
        /// Graph id 3 calls the shift-milk service, which never receives series or events. Both
        /// branches copy only HasError and Data into the returned result.
        /// </summary>
        public override async Task<WebResult<GraphResultModel>> GetGraphResult(int cowId,
            int graphId, string series = null, string events = null, string days = null)
        {
            WebResult<GraphResultModel> result;

            if (graphId == 3)
            {
                var shiftMilkGraphResult = await AppServices.DataService.GetCowShiftMilkGraphData(cowId, "Hour", days);
                result = new WebResult<GraphResultModel>()
                {
                    HasError = shiftMilkGraphResult.HasError,
                    Data = shiftMilkGraphResult.Data
                };
            }
            else
            {
                var cowGraphResult =
                    await AppServices.DataService.GetCowGraphData(cowId, graphId,"Hour", series, events, days);
                result = new WebResult<GraphResultModel>()
                {
                    HasError = cowGraphResult.HasError,
                    Data = cowGraphResult.Data
                };
            }

            return result;
        }

        public override void UpDateLegendDateAndTime(string val, DateTime date, SeriesNames seriesName, bool isWarning)
        {

            // "H:mm" gives a 24-hour clock, such as "Mar 5, 14:30".
            CategoryValue = AppServices.DateTimeProvider.GetDateTimeFormatted(date, "MMM d, H:mm");

            var currentLegend = LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);
            
            // Runs before the legend check, so events still appear when no legend entry matches;
            // when there is no entry for the date, the previously shown events stay.
            if (AnnotationCoordinates.Value.TryGetValue(date, out var annotationListModel))
            {
                GraphEventsViewModel = annotationListModel;
                IsEventsVisible = true;
            }

            if (currentLegend == null || currentLegend.IsEmpty)
            {
                return;
            }
            // Any value containing "nan", in any case, is shown as blank.
            currentLegend.Value = val.ToLower().Contains("nan") ? string.Empty : val;
            currentLegend.SetWarningColor(isWarning);
        }

        /// <summary>
        /// Every item must be a CowAnnotationModel or the cast fails when ToList enumerates. The
        /// result keeps the first four items ordered by EventNameEnum. Cancellation is checked only
        /// between steps.
        /// </summary>
        public List<AnnotationModel> SortAnnotations<T>(List<T> annotations, CancellationToken token = default) where T : AnnotationModel
        {
            token.ThrowIfCancellationRequested();

            var tempAnnotations = annotations.Cast<CowAnnotationModel>();

            token.ThrowIfCancellationRequested();

            var tempList = tempAnnotations.OrderBy(p => p.EventNameEnum).Take(4).ToList();

            token.ThrowIfCancellationRequested();

            return new List<AnnotationModel>(tempList);
        }


        public static Task AddEventGraph(
            List<CowEventGraphModel> graphModel, 
            List<AnnotationWrapper<CowAnnotationModel>> annotationWrappers)
        {
            // The list is cleared on the caller's thread, while the task mutates it afterwards on
            // the thread pool.
            annotationWrappers.Clear();
            return Task.Run(() =>
            {
                if (!graphModel.IsNotNullOrEmpty())
                {
                    return;
                }
                
                var currentWrapper = 0;
                // A gap of more than three whole days to the next event starts a new wrapper. For
                // example, events on days 0, 1 and 6 give the wrappers {0, 1} and {6}.
                // TimeSpan.Days truncates, so a gap of 3 days 23 hours does not split. Input is
                // expected in ascending X, because negative gaps never split.
                for (var i = 0; i < graphModel.Count; i++)
                {
                    // The index is taken before the increment, so the event closing a group joins
                    // that group and the next event goes into the new wrapper.
                    var currentWrapperTemp = currentWrapper;
                    if (i + 1 < graphModel.Count)
                    {
                        var difference = (graphModel[i + 1].X - graphModel[i].X).Days;
                        if (difference > 3)
                        {
                            currentWrapper++;
                            annotationWrappers.Add(new AnnotationWrapper<CowAnnotationModel>());
                        }
                    }
                    UpdateCurrentAnnotation(annotationWrappers, currentWrapperTemp, graphModel[i]);
                }
            });
        }

        private static void UpdateCurrentAnnotation(List<AnnotationWrapper<CowAnnotationModel>> annotationWrappers, int currentWrapper,
            CowEventGraphModel eventGraphModel)
        {
            AnnotationWrapper<CowAnnotationModel> wrapper;
            // A wrapper found at currentWrapper is reused; otherwise one is appended and read back
            // at that index, which only works when currentWrapper equals the list count.
            if (annotationWrappers.Contains(annotationWrappers.GetItemInIndex(currentWrapper)))
            {
                wrapper = annotationWrappers[currentWrapper];
            }
            else
            {
                annotationWrappers.Add(new AnnotationWrapper<CowAnnotationModel>());
                wrapper = annotationWrappers[currentWrapper];
            }
            // X is converted to local time before it is stored in the annotation.
            var annotation = new CowAnnotationModel(eventGraphModel.Name, eventGraphModel.X.ToLocalTime(), eventGraphModel.ToolTip);
            wrapper?.AddAnnotation(annotation);
        }
    }
}
