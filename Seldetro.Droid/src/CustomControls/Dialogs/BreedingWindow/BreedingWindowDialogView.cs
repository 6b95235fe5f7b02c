/*
 * Shows a centered, title-less dialog bound to BreedingWindowDialogViewModel that draws the view
 * model's BreedingWindow on a vertical Syncfusion linear gauge. OnCreateView inflates and binds
 * the layout, finds the gauge and the header cancel image, and then calls InitBreedingWindows.
 * That method turns each range into a colored band with a value label and adds a triangle marker
 * at the current value when one is set. AddLabelRangeAnnotations builds each label. Tapping the
 * cancel image dismisses the dialog, and its handler is removed in OnDestroyView.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Seldetro.Core.ViewModels.Reports.Dialogs;
using Seldetro.Droid.Utiles;
using Com.Syncfusion.Gauges.SfLinearGauge;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Seldetro.Droid.CustomControls.Dialogs.BreedingWindow
{
    public class BreedingWindowDialogView : BaseMvxDailogFragment<BreedingWindowDialogViewModel>
    {
        private SfLinearGauge _linearGauge;
        private ImageView _cancelImage;

        /// <summary>
        /// Window settings come before the content is built because Android accepts RequestFeature
        /// only before a window's content is set. Here the content is the view this method returns.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var window = Dialog.Window;
            window.RequestFeature(WindowFeatures.NoTitle);
            window.SetGravity(GravityFlags.Center);

            // BindingInflate with no parent inflates the layout and binds it to ViewModel. The
            // gauge is then configured in code, not through bindings.
            var view = this.BindingInflate(Resource.Layout.breeding_window_layout, null);

            _linearGauge = view.FindViewById<SfLinearGauge>(Resource.Id.multiple_ranges_gauge);
            _cancelImage = view.FindViewById<ImageView>(Resource.Id.header_cancel_image);
            // This handler is removed in OnDestroyView, so each created view adds exactly one
            // subscription.
            _cancelImage.Click += CancelImage_Click;
            
            InitBreedingWindows();
            return view;
        }

        private void InitBreedingWindows()
        {
            // InitBreedingWindows must run after _linearGauge is found, because every step below
            // writes to it.
            var breedWindowInfo = ViewModel.BreedingWindow;
            _linearGauge.SetBackgroundColor(Color.Transparent);
            _linearGauge.Header = new LinearLabel();
            _linearGauge.SetOrientation(SfLinearGauge.Orientation.Vertical);
            // The scale runs backward on a vertical gauge and hides its ticks, labels and bar.
            // Only the colored ranges and the annotations added below are visible.
            var scale = new LinearScale();
            scale.ScaleDirection = LinearScaleDirection.Backward;
            scale.ShowTicks = false;
            scale.ShowLabels = false;
            scale.ScaleBarColor = (int)Color.Transparent;
            scale.Minimum = breedWindowInfo.MinValue;
            scale.Maximum = breedWindowInfo.MaxValue;
            scale.Interval = 1;
            scale.ScaleBarSize = -5;

            // Each range becomes a 15-wide colored band, with a text label at its start value and
            // one more at the end of the last range. For ranges 0–10 and 10–20 the labels are 0,
            // 10 and 20. With no ranges, no bands or labels are added.
            for (int i = 0; i < breedWindowInfo.Ranges.Count; i++)
            {
                var range = breedWindowInfo.Ranges[i];
                var linearRange = new LinearRange()
                {
                    StartWidth = 15,
                    EndWidth = 15,
                    StartValue = range.StartValue,
                    EndValue = range.EndValue,
                    Color = (int)AppThemeUtil.GetAppColor(range.Color)
                };

                scale.Ranges.Add(linearRange);

                _linearGauge.Annotations.Add(AddLabelRangeAnnotations(range.StartValue));
                if (i == breedWindowInfo.Ranges.Count - 1)//Adding label to final range
                {
                    _linearGauge.Annotations.Add(AddLabelRangeAnnotations(range.EndValue));
                }
            }

            
            _linearGauge.Scales.Add(scale);

            //Adding triangle at the current value
            if (breedWindowInfo.CurrentValue != null)
            {
                var image = new ImageView(_linearGauge.Context);
                image.SetImageDrawable(AppThemeUtil.GetIcon(_linearGauge.Context, "triangle_background"));
                image.LayoutParameters = new ViewGroup.LayoutParams(60, 60);
                image.SetColorFilter(AppThemeUtil.GetAppColor("#003040"));
                var linearGaugeImageAnnotation = new LinearGaugeAnnotation()
                {
                    ScaleValue = (double)breedWindowInfo.CurrentValue,
                    HorizontalViewAlignment = ViewAlignment.Far,
                    View = image
                };
                linearGaugeImageAnnotation.ViewMargin = new PointF(linearGaugeImageAnnotation.ViewMargin.X, 20);
                _linearGauge.Annotations.Add(linearGaugeImageAnnotation);
            }
            // RefreshGauge redraws the gauge once all bands and annotations are attached.
            _linearGauge.RefreshGauge();
        }

        /// <summary>
        /// Builds a centered text annotation at the given scale value without adding it to the
        /// gauge. The text comes from value.ToString(), so it follows the current culture's number
        /// format. The Y margin of -30 replaces the default, and X is kept.
        /// </summary>
        private LinearGaugeAnnotation AddLabelRangeAnnotations(double value)
        {
            var text = new TextView(Context)
            {
                Text = value.ToString(),
            };
            text.SetTypeface(AppThemeUtil.GetFont("Fonts/GuardianSans-Medium.otf"), TypefaceStyle.Normal);
            text.SetTextColor(AppThemeUtil.GetAppColor("#003040"));

            var linearGaugeTextAnnotation = new LinearGaugeAnnotation()
            {
                ScaleValue = value,
                HorizontalViewAlignment = ViewAlignment.Center,
                View = text
            };

            linearGaugeTextAnnotation.ViewMargin = new PointF(linearGaugeTextAnnotation.ViewMargin.X, -30);
            return linearGaugeTextAnnotation;
        }

        private void CancelImage_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// Unsubscribing here keeps a recreated view from stacking handlers on the old image.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _cancelImage.Click -= CancelImage_Click;
        }
    }
}
