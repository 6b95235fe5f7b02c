/*
 * Recycler view holder for a report row that overrides the hooks of a shared swipe base class:
 * finding controls, binding, navigation, open and close animations, and the list image. Swiping
 * reveals an action layout, which the close icon dismisses. When the row's view model has a
 * breeding window, attaching the view rebuilds a horizontal linear gauge with colored ranges and
 * an optional marker at the current value.
 */
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Reports;
using Seldetro.Droid.Utiles;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.CustomViews;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using Android.Support.V7.Widget;
using Com.Syncfusion.Gauges.SfLinearGauge;

namespace Seldetro.Droid.Views.Frags.Reports.Controls
{
    public class ReportRowViewHolder : MvxRecyclerViewHolderWithSwipeBase
    {
        private ViewGroup _reportDetailsLayout;
        private SfLinearGauge _sfLinearGauge;
        private CustomTextView _badge;
        private string _badgeColor;
        private ViewGroup _reportActionLayout;
        private AppCompatImageView _btnCloseLayout;
        private ImageView _imageList;

        public ReportRowViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
        {
        }

        public ReportRowViewModel ReportRowVm => DataContext as ReportRowViewModel;

        /// <summary>
        /// Bound from the view model's badge color. The background is applied only once the badge
        /// view exists and a color is given, so a null keeps the previous background.
        /// </summary>
        public string BadgeColor
        {
            get => _badgeColor;
            set
            {
                _badgeColor = value;
                if (_badge == null || _badgeColor == null)
                {
                    return;
                }
                AppThemeUtil.SetBackgroundColor(_badge, _badgeColor);
            }
        }

        protected override void InitControls()
        {
            _reportDetailsLayout = ItemView.FindViewById<ViewGroup>(Resource.Id.reportDetailsLayout);
            _sfLinearGauge = ItemView.FindViewById<SfLinearGauge>(Resource.Id.canvas);
            _badge = ItemView.FindViewById<CustomTextView>(Resource.Id.badge_text);
            _btnCloseLayout = ItemView.FindViewById<AppCompatImageView>(Resource.Id.ic_cancel);
            _reportActionLayout = ItemView.FindViewById<ViewGroup>(Resource.Id.report_action_layout);
            _imageList = ItemView.FindViewById<ImageView>(Resource.Id.imageList);

            _btnCloseLayout.Click += BtnCloseLayoutClick;
            // The action layout starts Gone so the row is drawn closed.
            _reportActionLayout.Visibility = ViewStates.Gone;
        }

        protected override void CreateView()
        {
            // With no view model there is nothing to bind, and the row is simply marked editable.
            if (ReportRowVm == null)
            {
                IsEditable = true;
                return;
            }
            // These bindings make IsEditable and BadgeColor follow the view model, so badge color
            // changes reach the background through the setter above.
            var set = this.CreateBindingSet<ReportRowViewHolder, ReportRowViewModel>();
            set.Bind(this).For(v => v.IsEditable).To(vm => vm.IsEditable);
            set.Bind(this).For(v => v.BadgeColor).To(vm => vm.Badge.BadgeColor);
            set.Apply();
        }

        public override void OnDetachedFromWindow()
        {
            if (_btnCloseLayout != null)
            {
                _btnCloseLayout.Click -= BtnCloseLayoutClick;
            }
            base.OnDetachedFromWindow();
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The gauge is rebuilt on every attach, so a recycled holder shows its current view
            // model's window.
            InitBreedingWindow();
            if (_btnCloseLayout != null)
            {
                // Removing before adding leaves exactly one Click handler whether or not a detach
                // ran first, so one tap does not close the row twice.
                _btnCloseLayout.Click -= BtnCloseLayoutClick;
                _btnCloseLayout.Click += BtnCloseLayoutClick;
            }
        }

        protected override void NavigateTo()
        {
            // Taps do nothing while the row is open or unbound.
            if (IsEdit || ReportRowVm == null)
            {
                return;
            }

            ReportRowVm.NavigateTo();
        }

        protected override void AddVisibilityToSwipeElement()
        {
            _imageList.Visibility = ViewStates.Visible;
        }

        protected override void RemoveVisibilityFromSwipeElement()
        {
            _imageList.Visibility = ViewStates.Gone;
        }

        protected override void StartOpenAnimation()
        {
            _reportActionLayout.Visibility = ViewStates.Visible;
            _reportDetailsLayout.StartAnimation(RightToLeftAnimation);
        }

        protected override void StartCloseAnimation()
        {
            _reportDetailsLayout.StartAnimation(LeftToRightAnimation);
            _reportActionLayout.Visibility = ViewStates.Invisible;

        }

        private void InitBreedingWindow()
        {
            // Rows without a window, or whose view model says not to show one, leave the gauge
            // untouched.
            if (ReportRowVm?.BreedingWindow == null || !ReportRowVm.HasBreedingWindow)
            {
                return;
            }
            var sfGauge = _sfLinearGauge;

            // Clearing first stops repeated attaches from stacking scales and markers on the same
            // gauge.
            sfGauge.Scales.Clear();
            sfGauge.Annotations.Clear();
            sfGauge.SetOrientation(SfLinearGauge.Orientation.Horizontal);

            // Ticks, labels and the bar are hidden so only the colored ranges show. The scale runs
            // left to right: with MinValue 2 and MaxValue 8, 2 sits at the left edge and 8 at the
            // right. A missing bound falls back to 0.
            var scale = new LinearScale
            {
                ScaleDirection = LinearScaleDirection.DirectionLeftRight,
                ShowTicks = false,
                ShowLabels = false,
                ScaleBarColor = (int)Android.Graphics.Color.Transparent,
                Minimum = ReportRowVm?.BreedingWindow?.MinValue ?? 0,
                Maximum = ReportRowVm?.BreedingWindow?.MaxValue ?? 0,
                Interval = 1.0,
                Offset = -10
            };


            if (ReportRowVm?.BreedingWindow?.Ranges != null)
            {
                for (var i = 0; i < ReportRowVm.BreedingWindow.Ranges.Count; i++)
                {
                    var r = ReportRowVm.BreedingWindow.Ranges[i];

                    // Each range becomes a band of constant width 15 between its start and end
                    // values, colored through the app theme.
                    var rangeView = new LinearRange
                    {
                        StartWidth = 15,
                        EndWidth = 15,
                        StartValue = r.StartValue,
                        EndValue = r.EndValue,
                        Color = (int)AppThemeUtil.GetAppColor(r.Color)
                    };

                    scale.Ranges.Add(rangeView);
                }
            }

            sfGauge.Scales.Add(scale);

            // The marker is added only when a current value exists; it is a white-tinted triangle
            // icon centered horizontally on that value.
            if (ReportRowVm?.BreedingWindow?.CurrentValue != null)
            {
                var arrowImage = new ImageView(sfGauge.Context);
                arrowImage.SetImageDrawable(AppThemeUtil.GetIcon(sfGauge.Context, "triangle_background"));
                arrowImage.LayoutParameters = new ViewGroup.LayoutParams(40,40);
                arrowImage.SetColorFilter(AppThemeUtil.GetAppColor("#FFFFFF"));
                var gaugeAnnotation = new LinearGaugeAnnotation
                {
                    ScaleValue = (double)ReportRowVm.BreedingWindow.CurrentValue.Value,
                    HorizontalViewAlignment = ViewAlignment.Center,
                    View = arrowImage
                };
                // Only the vertical margin is set to 15, and the default horizontal margin is
                // kept.
                gaugeAnnotation.ViewMargin = new Android.Graphics.PointF(gaugeAnnotation.ViewMargin.X, 15);
                sfGauge.Annotations.Add(gaugeAnnotation);
            }

            // The gauge is refreshed once, after all scales and annotations are in place.
            sfGauge.RefreshGauge();
        }

        private void BtnCloseLayoutClick(object sender, EventArgs e)
        {
            CloseSwipe();
        }
    }
}
