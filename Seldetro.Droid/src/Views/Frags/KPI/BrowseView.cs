/*
 * Shows the KPI list screen, where a recycler list holds one KpiControl card per KPI, and each
 * card draws a horizontal gauge from the BreedingWindow of its bound KpiWrapper. KpiBrowserView
 * inflates the layout, then subscribes to two events. When a card joins the list it receives the
 * view model's SelectedItemCommand as its expand command. When the view model raises
 * InvalidateList, the list is rebuilt with fresh item views. A KpiControl waits for its
 * DataContext and then builds its gauge once: scale, ranges by graph type, value labels and an
 * optional marker for the current value. Both subscriptions are made in OnCreateView and removed
 * in OnDestroyView, and each card removes its click handler in Dispose.
 */
using System;
using System.Collections.ObjectModel;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.KPI;
using Seldetro.Droid.Adapters;
using Seldetro.Droid.CustomControls.Pager;
using Seldetro.Droid.Utiles;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using V7Widget = Android.Support.V7.Widget;
using Seldetro.Core.ViewModels;
using Android.Support.V7.Widget;
using Seldetro.Droid.Views.Frags.KPI.Control;
using Android.Graphics;


namespace Seldetro.Droid.Views.Frags.KPI
{
    /// <summary>
    /// With MvvmCross this fragment is shown inside content_frame of the activity that hosts
    /// MainViewModel, and it is added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true, popBackStackImmediateFlag: MvxPopBackStack.Inclusive)]
    [Register("KpiBrowserView")]
    public class KpiBrowserView : BaseFragmentView<KpiBrowserViewModel>
    {

        #region Private Variables

        /// <summary>
        /// The inflated layout, kept so OnCreateView can return it and the list can be looked up
        /// from it.
        /// </summary>
        private View _rootView;
        /// <summary>
        /// The KPI recycler list, kept as a field because the ChildViewAdded and InvalidateList
        /// handlers both need it after OnCreateView returns.
        /// </summary>
        private MvxRecyclerView _mainList;

        #endregion region Private Variables


        #region Overrides


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // Lets the fragment take part in the host activity's options menu.
            HasOptionsMenu = true;
            ParentActivity.HideActionBar(false);
            // The layout is inflated through the MvvmCross binding context with no parent, so
            // bindings declared in frag_kpi_list attach to this fragment's view model.
            _rootView = this.BindingInflate(Resource.Layout.frag_kpi_list, null);
            _mainList = _rootView.FindViewById<MvxRecyclerView>(Resource.Id.kpiList_recyclerView);
            // Every subscription made here is paired with a removal in OnDestroyView, which keeps
            // a recreated view from adding handlers a second time.
            _mainList.ChildViewAdded += MainListOnChildViewAdded;
            ViewModel.InvalidateList += ViewModel_InvalidateList;
            AppThemeUtil.AddGradientBackGround(_rootView);

            BindViewModel();

            return _rootView;
        }

        #endregion Overrides

        private void MainListOnChildViewAdded(object sender, ViewGroup.ChildViewAddedEventArgs e)
        {
            // Children that are not a KpiControl are skipped.
            var control = e.Child as KpiControl;
            if (control != null)
            {
                // Cards are bound before they join the list, so the expand command is wired here,
                // on each add. This covers recycled views too.
                control.CurrentVm.ExpandCollapseCommand = ViewModel.SelectedItemCommand;
            }
        }

        /// <summary>
        /// Detaching and reattaching the adapter and layout manager, then clearing the pool, makes
        /// the list build new item views instead of reusing old ones. That matters because a
        /// KpiControl builds its gauge only once.
        /// </summary>
        private void ViewModel_InvalidateList()
        {
            var adapter = _mainList.GetAdapter();
            var layoutManager = _mainList.GetLayoutManager();

            _mainList.SetAdapter(null);
            _mainList.SetLayoutManager(null);

            _mainList.SetAdapter(adapter);
            _mainList.SetLayoutManager(layoutManager);

            // The pool is cleared after the adapter is set back, so no cached holder from before
            // the rebuild can be handed out again.
            _mainList.GetRecycledViewPool().Clear();
            adapter.NotifyDataSetChanged();
        }

        private void BindViewModel()
        {

            // Only the title is bound here.
            var bindingSet = this.CreateBindingSet<KpiBrowserView, KpiBrowserViewModel>();
            bindingSet.Bind(this).For(v => v.Title).To(vm => vm.Title);
            bindingSet.Apply();
        }

        public override void OnDestroyView()
        {
            // Handlers are removed after base teardown. This uses _mainList and ViewModel, so both
            // must still be set at that point.
            base.OnDestroyView();
            _mainList.ChildViewAdded -= MainListOnChildViewAdded;
            ViewModel.InvalidateList -= ViewModel_InvalidateList;
        }
    }
}

namespace Seldetro.Droid.Views.Frags.KPI.Control
{
        /// <summary>
        /// A card control whose DataContext is a KpiWrapper; the gauge is built once from that
        /// wrapper and is not rebuilt when the wrapper changes.
        /// </summary>
        public class KpiControl : MvxFrameControl
        {
            private Com.Syncfusion.Gauges.SfLinearGauge.SfLinearGauge _linearGauge;
            private ImageView _extendDetailsImage;

            /// <summary>
            /// This is null whenever DataContext is not a KpiWrapper, and CreateView and the click
            /// handler read it without a null check.
            /// </summary>
            public Core.Models.KPI.Wrappers.KpiWrapper CurrentVm
            {
                get
                {
                    return DataContext as Core.Models.KPI.Wrappers.KpiWrapper;
                }
            }

            /// <summary>
            /// The XML constructor reads the template id from the attributes and passes it to the
            /// main constructor.
            /// </summary>
            public KpiControl(Android.Content.Context context, Android.Util.IAttributeSet attrs) : this(MvvmCross.Platforms.Android.Binding.Views.MvxAttributeHelpers.ReadTemplateId(context, attrs), context, attrs)
            {
            }

            public KpiControl(int templateId, Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
            {
                // Inflation is deferred until a DataContext is bound, because CreateView reads
                // CurrentVm. The null check stops a rebind from building the card again.
                this.DelayBind(() =>
                {
                    if (Content == null)
                        CreateView();
                });
            }

            private void CreateView()
            {
                // The card's content comes from control_kpi, inflated through the binding context
                // so the bindings inside it use the card's DataContext.
                Content = AndroidBindingContext.BindingInflate(Resource.Layout.control_kpi, this);

                _linearGauge = FindViewById<Com.Syncfusion.Gauges.SfLinearGauge.SfLinearGauge>(Resource.Id.kpiControl_sfLinearGauge);

                // Every value used below (scale bounds, ranges, graph type, gradient stops,
                // current value) comes from this one BreedingWindow.
                var breedingWindow = CurrentVm.BreedingWindow;

                _linearGauge.SetBackgroundColor(Color.Transparent);
                _linearGauge.Header = new Com.Syncfusion.Gauges.SfLinearGauge.LinearLabel();
                _linearGauge.SetOrientation(Com.Syncfusion.Gauges.SfLinearGauge.SfLinearGauge.Orientation.Horizontal);
                // The scale bar is transparent and has no ticks or labels, so only the ranges and
                // the annotations show. Minimum and Maximum set the value space in which ranges
                // and labels are placed.
                var linearScale = new Com.Syncfusion.Gauges.SfLinearGauge.LinearScale()
                {
                    ScaleDirection = Com.Syncfusion.Gauges.SfLinearGauge.LinearScaleDirection.LeftToRight,
                    ShowTicks = false,
                    ShowLabels = false,
                    ScaleBarColor = (int)Color.Transparent,
                    Minimum = breedingWindow.MinValue,
                    Maximum = breedingWindow.MaxValue,
                    Interval = 1,
                    ScaleBarSize = 20
                };

                _linearGauge.Scales.Add(linearScale);

                // When Ranges is empty, no bars and no labels are added, and the gauge shows only
                // the marker, if there is one.
                for (int i = 0; i < breedingWindow.Ranges.Count; i++)
                {
                    var rangeModel = breedingWindow.Ranges[i];
                    // One label is added at each range's StartValue, plus the last range's
                    // EndValue. For ranges 0–3 and 3–7 the labels are 0, 3 and 7.
                    var isLast = (i == breedingWindow.Ranges.Count - 1);
                    var isFirst = (i == 0);

                    // A graph type not handled below adds no bar, but its range still adds its
                    // labels.
                    switch (breedingWindow.GraphType)
                    {
                        case Core.Enums.KpiGraphType.Gradient:
                            // OneLevel draws a single gradient range over the whole scale, so only
                            // the first range adds a bar. Later ranges still add labels.
                            if (isFirst)
                            {
                                // For a gradient, one fixed-width bar spans the whole scale from
                                // Minimum to Maximum. The per-range start and end values are not
                                // used for it.
                                var linearRange = new Com.Syncfusion.Gauges.SfLinearGauge.LinearRange()
                                {
                                    StartWidth = 10,
                                    EndWidth = 10,
                                    StartValue = linearScale.Minimum,
                                    EndValue = linearScale.Maximum
                                };

                                var linearGradientStops = new ObservableCollection<Com.Syncfusion.Gauges.SfLinearGauge.GaugeGradientStop>();
                                // Each GradientColor entry gives a stop position in Item1 and a
                                // colour string in Item2, and the string is resolved through
                                // AppThemeUtil.
                                foreach (var item in breedingWindow.GradientColor)
                                {
                                    linearGradientStops.Add(new Com.Syncfusion.Gauges.SfLinearGauge.GaugeGradientStop
                                    { Value = item.Item1, Color = (int)AppThemeUtil.GetAppColor(item.Item2) });
                                }

                                linearRange.GradientStops = linearGradientStops;

                                linearScale.Ranges.Add(linearRange);
                            }
                            break;
                        case Core.Enums.KpiGraphType.Bar:
                            // A plain bar has a constant width of 10 and covers exactly its
                            // range's values.
                            var range = GetRangeBar(rangeModel);
                            linearScale.Ranges.Add(range);
                            break;
                        case Core.Enums.KpiGraphType.EnhancedBar:
                            // EnhancedBarGraph makes the widths continue from one range to the
                            // next. This relies on index i in Ranges matching i in the scale's
                            // ranges, which holds only because every range adds exactly one bar.
                            var prevRange = isFirst ? null : linearScale.Ranges[i - 1];
                            // The first bar starts at width -5 and each bar adds -4, as worked
                            // through in GetRangeEnhancedBar.
                            var rangeEnhancedBar = GetRangeEnhancedBar(rangeModel, prevRange, -5, -4);
                            linearScale.Ranges.Add(rangeEnhancedBar);
                            break;
                    }

                    // Labels are added in range order, so neighbouring ranges share one label at
                    // their common boundary.
                    _linearGauge.Annotations.Add(AddLabelRangeAnnotations(rangeModel.StartValue, isLast));
                    if (isLast)
                    {
                        _linearGauge.Annotations.Add(AddLabelRangeAnnotations(rangeModel.EndValue, isLast));
                    }
                }

                //value
                if (breedingWindow.CurrentValue != null)
                {
                    // The marker is a 100 by 100 triangle icon tinted with the same colour as the
                    // value labels.
                    var icon = new ImageView(_linearGauge.Context);
                    icon.SetImageDrawable(_linearGauge.Context.GetIcon("triangle_background"));
                    icon.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(100, 100);
                    icon.SetColorFilter(AppThemeUtil.GetAppColor("#003040"));

                    // Centring the marker on CurrentValue puts its middle over that scale value.
                    // With Near alignment it would start at the value instead.
                    var valueIndicatorModel = new Com.Syncfusion.Gauges.SfLinearGauge.LinearGaugeAnnotation
                    {
                        ScaleValue = (double)breedingWindow.CurrentValue,
                        HorizontalViewAlignment = Com.Syncfusion.Gauges.SfLinearGauge.ViewAlignment.Center,
                        View = icon,
                    };
                    // Keeps the library's default X margin and shifts the marker 20 on Y.
                    valueIndicatorModel.ViewMargin = new Android.Graphics.PointF(valueIndicatorModel.ViewMargin.X, 20);

                    _linearGauge.Annotations.Add(valueIndicatorModel);
                }

                // The gauge is redrawn once, after every scale, range and annotation has been
                // added.
                _linearGauge.RefreshGauge();

                // The click handler is attached only once. It is removed in Dispose.
                if (_extendDetailsImage == null)
                {
                    // The extend image comes from the inflated content, so this lookup needs
                    // CreateView to have set Content first.
                    _extendDetailsImage = FindViewById<ImageView>(Resource.Id.kpiControl_extendImage);
                    _extendDetailsImage.Click += OnExtendDetailsImageClick;
                }
            }

            private void OnExtendDetailsImageClick(object sender, EventArgs e)
            {
                // When no expand command has been assigned yet, the click does nothing. The
                // command receives the card's own wrapper as its parameter.
                CurrentVm.ExpandCollapseCommand?.Execute(CurrentVm);
            }

            /// <summary>
            /// Builds one bar of an enhanced bar chart whose width changes from start to end, so
            /// the bars join into a continuous slope. It is placed at offset 15 from the scale and
            /// coloured with the range's colour.
            /// </summary>
            private Com.Syncfusion.Gauges.SfLinearGauge.LinearRange GetRangeEnhancedBar(Seldetro.Core.Models.Infra.RangeInfoWrapper range, Com.Syncfusion.Gauges.SfLinearGauge.LinearRange prevRange, int start, int offset)
            {
                // The first range goes from width -5 to -9. Each later range starts at the
                // previous EndWidth and adds offset, so the second runs from -9 to -13.
                double startLevel = start;
                // When prevRange is not null, the start value passed in is ignored and the width
                // continues from where the previous bar ended.
                if (prevRange != null)
                {
                    startLevel = prevRange.EndWidth;
                }
                double endLevel = startLevel + offset;

                var linearRange = new Com.Syncfusion.Gauges.SfLinearGauge.LinearRange()
                {
                    Offset = 15,
                    StartWidth = startLevel,
                    EndWidth = endLevel,
                    StartValue = range.StartValue,
                    EndValue = range.EndValue,
                    Color = (int)AppThemeUtil.GetAppColor(range.Color)
                };

                return linearRange;
            }

            /// <summary>
            /// Builds one plain bar of width 10 for a range, with the range's start, end and
            /// colour.
            /// </summary>
            private Com.Syncfusion.Gauges.SfLinearGauge.LinearRange GetRangeBar(Seldetro.Core.Models.Infra.RangeInfoWrapper range)
            {
                var linearRange = new Com.Syncfusion.Gauges.SfLinearGauge.LinearRange()
                {
                    StartWidth = 10,
                    EndWidth = 10,
                    StartValue = range.StartValue,
                    EndValue = range.EndValue,
                    Color = (int)AppThemeUtil.GetAppColor(range.Color)
                };
                return linearRange;
            }

            /// <summary>
            /// Builds a text annotation that shows one boundary value of the scale and is pinned to
            /// it with Near alignment.
            /// </summary>
            private Com.Syncfusion.Gauges.SfLinearGauge.LinearGaugeAnnotation AddLabelRangeAnnotations(double value, bool isLast)
            {
                // The value is formatted with the current culture and PrefixLabel is appended
                // after the number.
                var valueLbl = new TextView(Context) { Text = value.ToString() + CurrentVm.PrefixLabel };
                valueLbl.SetTypeface(AppThemeUtil.GetFont("Fonts/GuardianSans-Light.otf"),
                        TypefaceStyle.Normal);
                valueLbl.SetTextColor(AppThemeUtil.GetAppColor("#003040"));

                var valueModel = new Com.Syncfusion.Gauges.SfLinearGauge.LinearGaugeAnnotation
                {
                    ScaleValue = value,
                    HorizontalViewAlignment = Com.Syncfusion.Gauges.SfLinearGauge.ViewAlignment.Near,
                    View = valueLbl,
                };
                // Labels move -25 on Y, the opposite direction to the +20 used for the value
                // marker, so labels and marker sit on opposite sides of the bar.
                var addY = -25;
                var x = valueModel.ViewMargin.X;
                if (isLast)
                {
                    // The last label is shifted 15 left, likely so it stays inside the gauge at
                    // the right end.
                    x = x - 15;
                }
                valueModel.ViewMargin = new Android.Graphics.PointF(x, addY);
                return valueModel;
            }

            /// <summary>
            /// Disposal removes the click handler that CreateView attached. If the card was never
            /// built, _extendDetailsImage is null and there is nothing to remove.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if(_extendDetailsImage != null )
                    {
                        _extendDetailsImage.Click -= OnExtendDetailsImageClick;
                    }
                }

                base.Dispose(disposing);
            }

        }
}
