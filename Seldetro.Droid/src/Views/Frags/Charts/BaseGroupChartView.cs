/*
 * Adds event-icon annotations and zoom handling to a chart of a group's data. The view model's
 * annotation wrappers produce icon models for a given zoom scale. Each model becomes a
 * pixel-positioned view annotation, added on the chart's UI thread, and its whole-hour time is
 * recorded in the view model's coordinate map. ChangeZoom records the scale, ZoomEnd cancels any
 * unfinished rebuild and starts a new one at that scale, and a zoom reset rebuilds at scale 1.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.ViewModels.Cards.GroupCard;
using Seldetro.Core.ViewModels.Chart;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.Views.Frags.Charts.Controls;
using Com.Syncfusion.Charts;
using MvvmCross.Binding.BindingContext;

namespace Seldetro.Droid.Views.Frags.Charts
{
    /// <summary>
    /// Chart view for a group's data, the group counterpart of BaseCowChartView. Event icons are
    /// drawn as view annotations and are rebuilt whenever a zoom gesture ends; the zoom reaches
    /// from MaxDays down to MinDays.
    /// </summary>
    public abstract class BaseGroupChartView : BaseChartView, IGraphEvents<GroupAnnotationModel>
    {
        /// <summary>
        /// Replaced on every zoom end, so only the newest annotation rebuild can run to completion.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// The last scale reported by ChangeZoom, reused when the gesture ends. It is 0 until the
        /// first change.
        /// </summary>
        private float _lastZoom;
        /// <summary>
        /// Null until the first InitAnnotations(model, events) call; only an explicit false
        /// suppresses the icons.
        /// </summary>
        private bool? _isEventsEnabled;

        protected abstract int MaxDays { get; }
        protected abstract int MinDays { get; }

        public GroupChartViewModel ChartVm => ViewModel as GroupChartViewModel;

        /// <summary>
        /// Example: MaxDays 90 and MinDays 7 give a maximum zoom of about 12.86. The float cast
        /// avoids integer division, which would give 12.
        /// </summary>
        private float MaxZoomLevel => (float)MaxDays / MinDays;

        protected override void BindViewModel()
        {
            var set = this.CreateBindingSet<BaseGroupChartView, GroupChartViewModel>();
            set.Bind(this).For(v => v.HasData).To(vm => vm.HasData);
            set.Bind(this).For(v => v.SelectedGraph).To(vm => vm.SelectedGraph);

            set.Apply();
        }

        public override SFZoomBehavior AddPanAndZoomBehavior()
        {
            var panAndZoomBehav = base.AddPanAndZoomBehavior();
            // Hides the icons while the gesture runs; ZoomEnd clears and redraws them.
            Chart.ZoomStart += (a, b) => ChartVm.IsEventsVisible = false;
            Chart.ZoomEnd += async (a, b) =>
            {
                // Cancelling before disposing stops a rebuild still running from an earlier
                // gesture. The new source belongs to this rebuild only.
                _cts.Cancel();
                _cts.Dispose();
                _cts = new CancellationTokenSource();
                Chart?.Annotations?.Clear();
                try
                {
                    await InitAnnotations(_lastZoom, _cts.Token);
                }
                catch (TaskCanceledException)
                {

                }
            };
            Chart.ResetZoom += async (a, b) =>
            {
                Chart?.Annotations?.Clear();
                // A reset rebuilds at scale 1 with no token, so a later zoom end cannot cancel
                // this rebuild.
                await InitAnnotations(1f);
            };
            panAndZoomBehav.ZoomChange = ChangeZoom;
            panAndZoomBehav.MaximumZoomLevel = MaxZoomLevel;

            return panAndZoomBehav;
        }

        public virtual void ChangeZoom(float zoomScale, float v2, ChartAxis axis)
        {
            // Only date-time axes are handled. Other axes leave _lastZoom unchanged.
            if (!(axis is DateTimeAxis dateTimeAxis))
            {
                return;
            }

            // Lets the axis recompute its date interval as the zoom level changes.
            dateTimeAxis.AutoIntervalOnZoomingEnabled = true;
            _lastZoom = zoomScale;
        }

        public async Task InitAnnotations(List<AnnotationWrapper<GroupAnnotationModel>> model, bool? events)
        {
            // Icons are turned on only for a non-empty model with events explicitly true. An empty
            // or null model, or events null or false, turns them off.
            if (model.IsNotNullOrEmpty() && events.HasValue && events.Value)
            {
                _isEventsEnabled = true;
                ClearAnnotations();
                model.ForEach(w =>
                {
                    // Each wrapper gets the chart's coordinate function and the view model's sort
                    // before the first build uses them.
                    w.SetChartFunction(ChartFunctionWrapper);
                    w.SetAnnotationSort(ChartVm.SortAnnotations<GroupAnnotationModel>);
                });
                // The first build runs at scale 1 with a default token, which is never cancelled.
                await InitAnnotations(1f, default);
            }
            else
            {
                _isEventsEnabled = false;
            }
        }

        public bool? AddAnnotationCoordinate(DateTime date, AnnotationListModel model)
        {
            // Returns null when there is no view model or coordinate map, and otherwise whether
            // the date was new. A second model for the same hour is not stored.
            return ChartVm?.AnnotationCoordinates.Value?.TryAdd(date, model);
        }

        public async Task InitAnnotations(float scale, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            if (_isEventsEnabled.HasValue && !_isEventsEnabled.Value)
            {
                return;
            }
            // Clears both the chart and the coordinate map, so entries from the previous scale do
            // not mix with this one.
            ClearAnnotations();

            var tasks = new List<Task>();
            if (ChartVm.AnnotationWrappers?.Value != null)
            {
                foreach (var wrapper in ChartVm.AnnotationWrappers.Value)
                {
                    token.ThrowIfCancellationRequested();
                    // Each wrapper's annotations are built on the thread pool. The continuation
                    // handles them one by one and posts each view to the chart's UI thread.
                    var annotationsTask = Task.Run(() => wrapper.GetAnnotations(scale, token), token).ContinueWith(result =>
                    {
                        // Example for the hour key: an X of 14:37:20 becomes 14:00:00, and
                        // milliseconds are kept.
                        result.Result.ForEach(a =>
                        {
                            // Keyed by the whole hour, so the legend's date lookup finds the
                            // events of that hour.
                            AddAnnotationCoordinate(a.MainAnnotation.X.AddMinutes(-a.MainAnnotation.X.Minute).AddSeconds(-a.MainAnnotation.X.Second), a);
                            // A list with more than one event selects the multi-event icon.
                            var viewAnnotation = GenerateViewAnnotation((GroupAnnotationModel)a.MainAnnotation, a.AnnotationList.Count > 1, token);
                            // GenerateViewAnnotation returns an annotation with no view when there
                            // is no context or the icon fails, and those annotations are skipped.
                            if (viewAnnotation.View != null)
                            {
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
            // Waits for all builds or for token.AsTask(), whichever completes first. WhenAny
            // itself does not rethrow a faulted build.
            await Task.WhenAny(Task.WhenAll(tasks), token.AsTask());
        }

        private ViewAnnotation GenerateViewAnnotation(GroupAnnotationModel annotation, bool isMultipleEventIcon, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            var viewAnnotation = new ViewAnnotation
            {
                CoordinateUnit = ChartCoordinateUnit.Pixel,
                X1 = annotation.X,
                Y1 = 0.2,
                VerticalAlignment = ChartAnnotationAlignment.Near,
            };
            // With no context, no view can be built, so an empty annotation is returned for the
            // caller to skip.
            if (Context == null)
            {
                return new ViewAnnotation();
            }

            try
            {
                var annotationIcon = new ImageView(Context);
                var iconName = isMultipleEventIcon
                    ? EventsHelper.GetMultiGroupRoutineEventIconName(annotation.EventNameEnum)
                    : EventsHelper.GetGroupRoutineEventIconName(annotation.EventNameEnum);

                annotationIcon.SetImageDrawable(AppThemeUtil.GetIcon(Context, iconName));
                annotationIcon.SetColorFilter(AppThemeUtil.GetAppColor("#FF000000"), PorterDuff.Mode.SrcIn);
                annotationIcon.LayoutParameters = new ViewGroup.LayoutParams(65, 65);

                var viewLayout = new LinearLayout(Context)
                {
                    LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent),
                };

                // The model's Alignment value is cast directly to the chart's alignment enum, so
                // both enums must use the same numbering.
                viewAnnotation.HorizontalAlignment = (ChartAnnotationAlignment)annotation.Alignment;
                viewLayout.AddView(annotationIcon);
                // Checked again before the view is attached, so a cancelled build stops after the
                // icon work.
                token.ThrowIfCancellationRequested();
                viewAnnotation.View = viewLayout;
                return viewAnnotation;
            }
            catch (Exception e)
            {
                // A failed icon is logged, and the method falls through to an empty annotation.
                LogService.LogInfoAndBreak($"Icon:{annotation.EventNameEnum} {e.Message}");
            }

            return new ViewAnnotation();
        }

        public void ClearAnnotations()
        {
            Chart?.Annotations?.Clear();
            ChartVm?.AnnotationCoordinates.Value.Clear();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _cts?.Dispose();
        }
    }
}
