/*
 * Sets up a cow chart's axes and pan-and-zoom, and draws event icons as view annotations pinned to
 * a right-hand axis. Zoom gestures drive the icons: ZoomStart hides events, ChangeZoom adjusts the
 * date axis and records the scale in _lastZoom, and ZoomEnd cancels any running build and rebuilds
 * the icons at that scale. InitAnnotations(model, events) is the data entry point; it sets
 * _isEventsEnabled, which gates later rebuilds. Each icon's annotation list is also registered in
 * the view model's AnnotationCoordinates under several hour-rounded times around the icon.
 * AddRightAxis must have run before icons are built, since each icon reads RightAxis.Name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Seldetro.Core;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.ViewModels.Cards.CowCard;
using Seldetro.Core.ViewModels.Chart;
using Seldetro.Droid.CustomControls.Charts;
using Seldetro.Droid.Infra;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags.Charts.Controls;
using Com.Syncfusion.Charts;
using FFImageLoading.Cross;
using FFImageLoading.Views;
using GifImageView.XamarinAndroid;
using Google.Android.Material.Snackbar;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Android.Views;

namespace Seldetro.Droid.Views.Frags.Charts
{
    public abstract class BaseCowChartView : BaseChartView, IGraphEvents<CowAnnotationModel>
    {
        /// <summary>
        /// Replaced on every ZoomEnd, so only the newest rebuild holds a live token.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        protected NumericalAxis RightAxis;
        /// <summary>
        /// Scale from the last ChangeZoom on a date axis, which ZoomEnd rebuilds at; stays 0 until
        /// the first such call.
        /// </summary>
        private float _lastZoom;
        /// <summary>
        /// Also the divisor that turns a zoom scale into zoomValue in InitAnnotations.
        /// </summary>
        private const float MaxZoomLevel = 60;
        /// <summary>
        /// Null until InitAnnotations(model, events) runs; only an explicit false stops the scale
        /// overload, so null still lets icons build.
        /// </summary>
        private bool? _isEventsEnabled;
        public CowChartViewModel ChartVm => ViewModel as CowChartViewModel;

        protected override void BindViewModel()
        {
            IMvxFluentBindingDescriptionSet<BaseCowChartView, CowChartViewModel> set = this.CreateBindingSet<BaseCowChartView, CowChartViewModel>();
            set.Bind(this).For(v => v.HasData).To(cvm => cvm.HasData);
            set.Bind(this).For(v => v.SelectedGraph).To(cvm => cvm.SelectedGraph);

            set.Apply();
        }
        protected override void OnSeriesAdded(ChartSeries series, SeriesNames seriesName)
        {
            // Only the activity trend series uses the right axis (0 to 1600); other series keep
            // the default vertical axis.
            if (seriesName == SeriesNames.ActivityTrend)
            {
                if (series is CustomAreaSeries areaSeries)
                {
                    areaSeries.YAxis = RightAxis;
                }
            }
        }
        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var panAndZoomBehav = base.AddPanAndZoomBehavior();
            // Initial view spans 80% of the date range, centred.
            Chart.PrimaryAxis.ZoomFactor = 0.8f;
            Chart.PrimaryAxis.ZoomPosition = 0.5f;
            // Icons are hidden while the gesture is in progress.
            Chart.ZoomStart += (a, b) => ChartVm.IsEventsVisible = false;
            Chart.ZoomEnd += async (a, b) =>
            {
                // The previous build is cancelled before its source is disposed, then a fresh
                // source gives this build its own token.
                _cts.Cancel();
                _cts.Dispose();
                _cts = new CancellationTokenSource();
                Chart?.Annotations?.Clear();
                try
                {
                    // _lastZoom was set by ChangeZoom during the gesture, so icons match the final
                    // scale.
                    await InitAnnotations(_lastZoom, _cts.Token);
                }
                catch (TaskCanceledException)
                {

                }
            };
            // Rebuilds at 0.8, the same factor set as the initial zoom, with no token, so a later
            // zoom cannot cancel it.
            Chart.ResetZoom += async (a, b) =>
            {
                Chart?.Annotations?.Clear();
                await InitAnnotations(0.8f);
            };
            // ChangeZoom runs on each zoom change; the cap of 60 also feeds InitAnnotations'
            // zoomValue.
            panAndZoomBehav.ZoomChange = ChangeZoom;
            panAndZoomBehav.MaximumZoomLevel = MaxZoomLevel;

            return panAndZoomBehav;
        }
        protected override DateTimeAxis GetHorizontalAxis()
        {
            var axis = base.GetHorizontalAxis();
            axis.Interval = 7;
            axis.ShowMajorGridLines = true;
            // Auto interval stays off until ChangeZoom turns it on, so the fixed interval of 7
            // holds at first.
            axis.AutoIntervalOnZoomingEnabled = false;
            axis.MajorGridLineStyle.StrokeColor = AppThemeUtil.GetAppColor("#EBEAEB");
            axis.MajorGridLineStyle.StrokeWidth = 1;
            return axis;
        }

        public override NumericalAxis GetVerticalAxis()
        {
            var axis = base.GetVerticalAxis();
            // Symmetric range so positive and negative values share one zero line.
            axis.Minimum = -110;
            axis.Maximum = 110;
            axis.MajorGridLineStyle.StrokeColor = AppThemeUtil.GetAppColor("#EBEAEB");
            axis.MajorGridLineStyle.StrokeWidth = 1;

            return axis;
        }

        protected void AddRightAxis()
        {
            // Guard so repeated calls never add a second right axis.
            if (RightAxis != null)
            {
                return;
            }
            // Labels and ticks sit inside the plot on the opposite side; the name is what each
            // icon's YAxisName refers to.
            RightAxis = new NumericalAxis()
            {
                Name = "RightAxis",
                LabelStyle =
                {
                    LabelsPosition = AxisElementPosition.Inside
                },
                TickPosition = AxisElementPosition.Inside,
                OpposedPosition = true,
                MajorTickStyle =
                {
                    StrokeColor = Color.Transparent
                },
                ShowMajorGridLines = false,
                Maximum = 1600,
                Minimum = 0,
                IsVertical = true,

            };
            this.Chart.Axes.Add(RightAxis);
        }

        /// <summary>
        /// Non-date axes return early, so they never change _lastZoom.
        /// </summary>
        public virtual void ChangeZoom(float zoomScale, float v2, ChartAxis axis)
        {
            if (!(axis is DateTimeAxis dateTimeAxis))
            {
                return;
            }

            // Defaults for larger scales: auto interval on, gridlines off. At scale 3 the first
            // branch restores weekly gridlines with interval 7; at scale 12 no branch matches, so
            // gridlines stay hidden and the interval is left to auto.
            dateTimeAxis.AutoIntervalOnZoomingEnabled = true;
            dateTimeAxis.ShowMajorGridLines = false;

            if (zoomScale <= 8f) {
                dateTimeAxis.ShowMajorGridLines = true;
                dateTimeAxis.Interval = 7;
            }
            else if (zoomScale <= 7f)
            {
                dateTimeAxis.Interval = 4;
            }
            else if (zoomScale <= 6f)
            {
                dateTimeAxis.Interval = 2;
            }
            else if (zoomScale <= 2f)
            {
                dateTimeAxis.Interval = 1;
            }

            // Recorded whatever branch ran, for ZoomEnd to use.
            _lastZoom = zoomScale;
        }

        public async Task InitAnnotations(List<AnnotationWrapper<CowAnnotationModel>> model, bool? events)
        {
            // Icons are built only for a non-empty model with events explicitly true; anything
            // else disables rebuilds.
            if (model.IsNotNullOrEmpty() && events.HasValue && events.Value)
            {
                _isEventsEnabled = true;
                ClearAnnotations();
                // Each wrapper gets the chart function and the view model's sort delegate before
                // GetAnnotations is called on it.
                if (ChartVm?.AnnotationWrappers?.Value.IsNotNullOrEmpty() ?? false)
                {
                    ChartVm.AnnotationWrappers.Value.ForEach(w =>
                    {
                        w.SetChartFunction(ChartFunctionWrapper);
                        w.SetAnnotationSort(ChartVm.SortAnnotations<CowAnnotationModel>);
                    });
                }
                // Built at the 0.8 starting scale with no token, so zoom cancellation cannot stop
                // it.
                await InitAnnotations(0.8f, default);
                // Resets the zoom; ResetZoom comes only from the user's reset, so the icons are not
                // rebuilt a second time.
                Zoom.Reset();
            }
            else
            {
                // Later zoom rebuilds return early until this is called again with events true.
                _isEventsEnabled = false;
            }
        }
        public bool? AddAnnotationCoordinate(DateTime date, AnnotationListModel model)
        {
            // Null when ChartVm or the map is null; otherwise the result of TryAdd.
            return ChartVm?.AnnotationCoordinates.Value?.TryAdd(date, model);
        }

        public async Task InitAnnotations(float scale, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            // Only an explicit false stops the build; null (never set) lets it run.
            if (_isEventsEnabled.HasValue && !_isEventsEnabled.Value)
            {
                return;
            }
            ClearAnnotations();
            
            var tasks = new List<Task>();
            // At scale 0.8 this is 1 - 0.8/60 ≈ 0.987; at scale 30 it is 0.5.
            var zoomValue = 1 - (scale / MaxZoomLevel);

            // Times 10, the ceiling of this is how many hours either side of an icon get
            // registered.
            var calculatedZoomIntervals = EventsHelper.GetScale(scale, zoomValue) * 10;
            if (ChartVm.AnnotationWrappers?.Value!=null)
            {
                foreach (var wrapper in ChartVm.AnnotationWrappers.Value)
                {
                    token.ThrowIfCancellationRequested();
                    // Annotations are fetched on the thread pool; the continuation registers times
                    // and builds views, and only adding to the chart is posted back.
                    var annotationsTask = Task.Run(() => wrapper.GetAnnotations(scale, token), token).ContinueWith(result =>
                    {
                        result.Result.ForEach(a =>
                        {
                            // Alignment 0 shifts the extra keys one day earlier, 1 leaves them on
                            // the day, 2 moves them one day later.
                            var direction = ((int)a.MainAnnotation.Alignment - 1);
                            // Minutes and seconds are dropped, so an event at 14:37:20 is keyed at
                            // 14:00:00.
                            this.AddAnnotationCoordinate(a.MainAnnotation.X.AddMinutes(-a.MainAnnotation.X.Minute).AddSeconds(-a.MainAnnotation.X.Second), a);
                            // With 2.3 intervals, i runs 1 to 3, adding keys 1, 2 and 3 hours
                            // either side of the shifted time, six in all; a time already taken
                            // keeps its first annotation.
                            for (int i = 1; i <= Math.Ceiling(calculatedZoomIntervals); i++)
                            {
                                this.AddAnnotationCoordinate(a.MainAnnotation.X.AddDays(direction).AddHours(-i).AddMinutes(-a.MainAnnotation.X.Minute).AddSeconds(-a.MainAnnotation.X.Second), a);
                                this.AddAnnotationCoordinate(a.MainAnnotation.X.AddDays(direction).AddHours(i).AddMinutes(-a.MainAnnotation.X.Minute).AddSeconds(-a.MainAnnotation.X.Second), a);
                            }
                            // An annotation list with more than one entry gets the multi-event
                            // icon.
                            var viewAnnotation = GenerateViewAnnotation((CowAnnotationModel)a.MainAnnotation, (a.AnnotationList.Count > 1), default);
                            // RightAxis must exist here or this line throws.
                            viewAnnotation.YAxisName = RightAxis.Name;
                            // The empty annotation returned on failure has no View, so it is
                            // skipped.
                            if (viewAnnotation.View != null)
                            {
                                // Chart changes are posted to the UI thread.
                                Chart?.Post(() =>
                                {
                                    Chart?.Annotations.Add(viewAnnotation);
                                });
                            }
                        });
                    }, token);
                    tasks.Add(annotationsTask);
                }
            }
            // Completes when all wrappers finish or the token is cancelled, so a superseded zoom
            // build returns at once.
            await Task.WhenAny(Task.WhenAll(tasks), token.AsTask());
        }

        private Com.Syncfusion.Charts.ViewAnnotation GenerateViewAnnotation(CowAnnotationModel annotation, bool isMultipleEventIcon, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            // Pixel coordinates with Y1 0.2 put the icon near the top at the event's local time.
            var viewAnnotation = new Com.Syncfusion.Charts.ViewAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                X1 = annotation.X.ToLocalTime(),
                Y1 = 0.2,
                VerticalAlignment = ChartAnnotationAlignment.Near,
            };
            // Without a Context no view can be made; the caller skips the empty result.
            if (Context == null)
            {
                return new Com.Syncfusion.Charts.ViewAnnotation();
            }

            try
            {
                ImageView annotationIcon = new ImageView(Context)
                {
                };
                var myDrawable = isMultipleEventIcon
                    ? AppThemeUtil.GetIcon(Context, EventsHelper.GetMultiIconName(annotation.EventNameEnum))
                    : AppThemeUtil.GetIcon(Context, EventsHelper.GetIconName(annotation.EventNameEnum));

                annotationIcon.SetImageDrawable(myDrawable);
                // SrcIn tints every opaque pixel of the icon with the given colour.
                annotationIcon.SetColorFilter(AppThemeUtil.GetAppColor("#FF000000"), PorterDuff.Mode.SrcIn);
                annotationIcon.LayoutParameters = new ViewGroup.LayoutParams(65, 65);

                LinearLayout viewLayout = new LinearLayout(Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
                };

                // Same Alignment value that sets the day shift of the registered times.
                viewAnnotation.HorizontalAlignment = (ChartAnnotationAlignment)annotation.Alignment;
                viewLayout.AddView(annotationIcon);
                if (isMultipleEventIcon)
                {
                    // A small bottom margin for the multi-event icon only.
                    annotationIcon.SetMargin(null, null, null, 5);
                }
                token.ThrowIfCancellationRequested();
                viewAnnotation.View = viewLayout;
                return viewAnnotation;
                
            }
            catch (Exception e)
            {
                // Failures are logged with the event name and fall through to an empty annotation.
                LogService.LogInfoAndBreak($"Icon:{annotation.EventNameEnum} {e.Message}");
            }

            return new Com.Syncfusion.Charts.ViewAnnotation();
        }
        /// <summary>
        /// Chart icons and the coordinate map are cleared together so they stay in step.
        /// </summary>
        public void ClearAnnotations()
        {
            Chart?.Annotations?.Clear();
            ChartVm?.AnnotationCoordinates.Value.Clear();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Disposed after base teardown; a ZoomEnd build still running would see a disposed
            // source.
            _cts?.Dispose();
        }
    }
}
