/*
 * Groups time-stamped chart annotations into clusters that sit close together on the chart, and
 * returns each cluster as a sorted list. Annotations are first added to one wrapper's list.
 * GetAnnotations then runs on a worker thread. There, FilterEvents maps each neighbouring pair
 * through the platform's chart function and starts a new child wrapper whenever their distance
 * passes a threshold. TranslateToViewAnnotations then asks each child for its annotations through
 * the sorting function. If the sorter, or the chart function for the branch taken, is missing, the
 * result is an empty list.
 */
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.IProviders;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using Seldetro.Core.Models.Chart;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.Chart
{
    [Versioning(ViewModelType.AnnotationWrapper, "1.0")]
    public class AnnotationWrapper<T> where T : AnnotationModel, new()
    {

        /// <summary>
        /// Turns a group's annotations into the list handed out by GetAnnotation; child wrappers
        /// created in FilterEvents receive this same sorter.
        /// </summary>
        private Func<List<T>, CancellationToken, List<AnnotationModel>> _sortingFunc;
        /// <summary>
        /// Chart functions take true and an OLE Automation date and return a chart coordinate. The
        /// float one serves Android; the double one, set through the other SetChartFunction
        /// overload, serves the other branch.
        /// </summary>
        private Func<bool, double, float> _chartFunction;
        private Func<bool, double, double> _chartFunctionIos;

        private List<T> _viewAnnotations;
        public List<T> ViewAnnotations
        {
            get
            {
                lock (_lock)
                {
                    return _viewAnnotations;
                }
            }
        }

        public AnnotationWrapper(Func<bool, double, float> chartFunction, Func<List<T>, CancellationToken, List<AnnotationModel>> SortingFunc) : this()
        {
            _chartFunction = chartFunction;
            _sortingFunc = SortingFunc;
        }

        /// <summary>
        /// Split rule for the non-Android branch: with the interval below 1, positions more than 45
        /// apart start a new group, otherwise only gaps above 1000 do. E.g. interval 0.5 with
        /// positions 100 and 160: 60 &gt; 45, so they split.
        /// </summary>
        Func<double, double, float, bool> iosPredicate = new Func<double, double, float, bool>((i, i1, factor) =>
        {
            return factor < 1 ? Math.Abs(i - i1) > 45 : Math.Abs(i - i1) > 1000;
        });

        /// <summary>
        /// Android split rule: an interval above 1 uses a threshold of 55, otherwise 600. E.g.
        /// interval 1 with positions 0 and 300: 300 is not above 600, so they stay together.
        /// </summary>
        Func<float, float, float, bool> androidPredicate = new Func<float, float, float, bool>((i, i1, interval) =>
        {
            return interval > 1 ? Math.Abs(i - i1) > 55 : Math.Abs(i - i1) > 600;
        });

        private readonly object _lock = new object();

        public AnnotationWrapper()
        {
            this._viewAnnotations = new List<T>();
        }

        public void SetAnnotationSort(Func<List<T>, CancellationToken, List<AnnotationModel>> sortFunc)
        {
            _sortingFunc = sortFunc;
        }

        public void SetChartFunction(Func<bool, double, float> chart)
        {
            _chartFunction = chart;
        }

        public void SetChartFunction(Func<bool, double, double> chart)
        {
            _chartFunctionIos = chart;
        }

        /// <summary>
        /// Only the first cancellation check can be caught here and turned into a canceled task;
        /// later cancellations surface through the returned task itself.
        /// </summary>
        public Task<List<AnnotationListModel>> GetAnnotations(float interval, CancellationToken token = default(CancellationToken))
        {
            try
            {
                token.ThrowIfCancellationRequested();

                return Task.Run(() =>
                {
                    token.ThrowIfCancellationRequested();
                    // Grouping must come first: the translation step only sorts and wraps the
                    // groups it is given.
                    var filterEvents = FilterEvents(ViewAnnotations, interval, token);
                    var model = TranslateToViewAnnotations(filterEvents, token);

                    return model;
                },token);
            }
            catch (OperationCanceledException)
            {
                return Task.FromCanceled<List<AnnotationListModel>>(token);
            }
        }

        public void AddAnnotation(T annotation)
        {
            ViewAnnotations.Add(annotation);
        }

        /// <summary>
        /// Returns null when no sorter has been set.
        /// </summary>
        public List<AnnotationModel> GetAnnotation(CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();
            return _sortingFunc?.Invoke(ViewAnnotations, token);
        }

        /// <summary>
        /// Each group becomes one AnnotationListModel holding a copy of its sorted annotations;
        /// group order follows the walk order of FilterEvents.
        /// </summary>
        private List<AnnotationListModel> TranslateToViewAnnotations(List<AnnotationWrapper<T>> annotationWrappers, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();

            List<AnnotationListModel> annotations = new List<AnnotationListModel>();

            annotationWrappers?.ForEach(aw =>
            {
                token.ThrowIfCancellationRequested();
                var annotationListModel = new AnnotationListModel()
                {
                    AnnotationList = new List<AnnotationModel>(aw.GetAnnotation())
                };

                annotations.Add(annotationListModel);
            });

            token.ThrowIfCancellationRequested();

            return annotations;
        }

        private List<AnnotationWrapper<T>> FilterEvents(List<T> annotationCollection, float interval, CancellationToken token = default(CancellationToken))
        {
            // The device OS is resolved through the MvvmCross IoC container on each call. Android
            // takes the float branch; any other OS, or Android lacking the float chart function or
            // the sorter, falls to the double-returning branch.
            DeviceOperationSystem op = Mvx.IoCProvider.Resolve<IDeviceInfoProvider>().GetDeviceOperationSystem();
            List<AnnotationWrapper<T>> wrappers = new List<AnnotationWrapper<T>>();

            // A null or empty collection skips grouping and yields no groups.
            if (annotationCollection.IsNotNullOrEmpty())
            {
                int currentWrapper = 0;
                if (op == DeviceOperationSystem.Android && _chartFunction != null && _sortingFunc != null)
                {
                    for (int i = 0; i < annotationCollection.Count; i++)
                    {
                        token.ThrowIfCancellationRequested();
                        // The index is captured before a possible split so that annotation i joins
                        // the group it already belongs to; a new group only takes effect from i +
                        // 1. Trace on Android, interval 2 (threshold 55), positions 0, 10, 100: A
                        // and B share group 0. The gap of 90 after B opens group 1, and C lands
                        // there, giving [A, B] and [C].
                        var previouseWrapper = currentWrapper;
                        if (i + 1 < annotationCollection.Count)
                        {
                            // When either annotation of the pair, or its X, is null, no split is
                            // tested and annotation i still joins the current group.
                            if (annotationCollection[i]?.X != null && annotationCollection[i + 1]?.X != null)
                            {
                                var x1 = _chartFunction(true, annotationCollection[i].X.ToOADate());
                                var x2 = _chartFunction(true, annotationCollection[i + 1].X.ToOADate());

                                if (androidPredicate(x1, x2, interval))
                                {
                                    currentWrapper++;
                                    // The new group is appended now so that it already exists at
                                    // index currentWrapper when the next annotation is placed.
                                    wrappers.Add(new AnnotationWrapper<T>(_chartFunction, _sortingFunc));
                                }
                            }
                        }
                        UpdateCurrentAnnotation(wrappers, previouseWrapper, annotationCollection[i], token);
                    }
                }
                else if (_chartFunctionIos != null && _sortingFunc != null)
                {

                    // Same walk as the Android branch, using the double chart function and the
                    // other thresholds.
                    for (int i = 0; i < annotationCollection.Count; i++)
                    {
                        token.ThrowIfCancellationRequested();
                        var previouseWrapper = currentWrapper;
                        if (i + 1 < annotationCollection.Count)
                        {
                            if (annotationCollection[i]?.X != null && annotationCollection[i + 1]?.X != null)
                            {

                                var x1 = _chartFunctionIos(true, annotationCollection[i].X.ToOADate());
                                var x2 = _chartFunctionIos(true, annotationCollection[i + 1].X.ToOADate());

                                if (iosPredicate(x1, x2, interval))
                                {
                                    currentWrapper++;
                                    wrappers.Add(new AnnotationWrapper<T>(_chartFunction, _sortingFunc));
                                }
                            }
                        }
                        UpdateCurrentAnnotation(wrappers, previouseWrapper, annotationCollection[i], token);
                    }
                }
            }
            token.ThrowIfCancellationRequested();
            return wrappers;
        }

        private void UpdateCurrentAnnotation(List<AnnotationWrapper<T>> annotationWrappers, int currentWrapper, T eventGraphModel, CancellationToken token = default(CancellationToken))
        {
            token.ThrowIfCancellationRequested();
            AnnotationWrapper<T> annotationWrapper = null;
            // Uses the wrapper already at that index if the list holds one; otherwise appends a
            // new wrapper, which is how group 0 comes into being for the first annotation.
            if (annotationWrappers.Contains(annotationWrappers.GetItemInIndex(currentWrapper)))
            {
                annotationWrapper = annotationWrappers[currentWrapper];
            }
            else
            {
                annotationWrappers.Add(new AnnotationWrapper<T>(_chartFunction, _sortingFunc));
                annotationWrapper = annotationWrappers[currentWrapper];
            }

            token.ThrowIfCancellationRequested();
            annotationWrapper?.AddAnnotation(eventGraphModel);
        }
    }
}
