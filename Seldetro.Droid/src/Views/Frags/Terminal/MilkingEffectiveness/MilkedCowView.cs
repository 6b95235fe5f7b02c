/*
 * Shows milked cows as a horizontal Syncfusion linear gauge that reads its counts from
 * MilkedCowViewModel. OnCreateView inflates the bound layout and keeps the gauge, and
 * InitializeGauge then rebuilds it. The rebuild adds a scale from zero to TotalCows and an
 * annotation at TotalMilkedCows, which carries a number label only when that count is above zero.
 * It also adds two adjacent ranges for identified and unidentified cows, which GetRange gives the
 * same thickness and offset.
 */
using Android.OS;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness;
using Com.Syncfusion.Gauges.SfLinearGauge;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Graphics;
using Android.Util;
using Seldetro.Droid.CustomControls;
using Seldetro.Droid.Utiles;

namespace Seldetro.Droid.Views.Frags.Terminal.MilkingEffectiveness
{
    /// <summary>
    /// Hosts the fragment in the content_frame of the MainViewModel activity, with every transition
    /// value set to none.
    /// </summary>
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame, false,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitFragmentNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        Android.Support.V4.App.FragmentTransaction.TransitNone,
        null, false, null, "", MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.No)]
    public class MilkedCowView : BaseFragmentView<MilkedCowViewModel>
    {
        private View _rootView;
        /// <summary>
        /// Set in OnCreateView; InitializeGauge dereferences it, so it must not run before that
        /// assignment.
        /// </summary>
        private SfLinearGauge _linearGauge;
        
        /// <summary>
        /// The gauge is built here and again in OnViewCreated; each build replaces the scales and
        /// annotations of the previous one.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.layout_milked_cow, null);
            _linearGauge = _rootView.FindViewById<SfLinearGauge>(Resource.Id.linear_gauge);
            InitializeGauge();
            return _rootView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitializeGauge();
        }

        private void InitializeGauge()
        {
            _linearGauge.Scales.Clear();
            _linearGauge.Annotations.Clear();
            _linearGauge.SetBackgroundColor(Color.White);
            _linearGauge.SetOrientation(SfLinearGauge.Orientation.Horizontal);

            LinearScale linearScaleLeft = new LinearScale();
            linearScaleLeft.ScaleBarColor = AppThemeUtil.GetAppColor("#EBEAEB");
            linearScaleLeft.ScaleBarSize = 10;
            linearScaleLeft.ShowLabels = false;
            linearScaleLeft.CornerRadiusType = CornerRadiusType.Bottom;
            linearScaleLeft.CornerRadius = 15;
            linearScaleLeft.ShowTicks = false;
            // The bar spans 0 to TotalCows, so the ranges and the annotation are placed in cow
            // counts: with 100 total cows, a value of 60 sits at 60 percent of the bar.
            linearScaleLeft.Maximum = ViewModel.TotalCows;

            LinearGaugeAnnotation milkedCowsNumAnnotation = new LinearGaugeAnnotation();
            milkedCowsNumAnnotation.ScaleValue = ViewModel.TotalMilkedCows;
            milkedCowsNumAnnotation.ViewMargin = new PointF(-14f, 0f);

            // With no milked cows the annotation is still added at value zero, but without a view,
            // so no number is shown.
            if (ViewModel.TotalMilkedCows > 0)
            {
                CustomTextView numberMilkedCowsTextView = new CustomTextView(Activity);
                numberMilkedCowsTextView.Text = ViewModel.TotalMilkedCows.ToString();
                // GetDimension already returns pixels, so the size is set in Px units to avoid
                // scaling it a second time.
                numberMilkedCowsTextView.SetTextSize(ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.text_size_normal));
                numberMilkedCowsTextView.SetCustomFont("Fonts/GuardianSans-Light.otf");
                numberMilkedCowsTextView.SetTextColor(AppThemeUtil.GetAppColor("#053040"));
                milkedCowsNumAnnotation.View = numberMilkedCowsTextView;
            }
            _linearGauge.Annotations.Add(milkedCowsNumAnnotation);

            // The second range starts where the first ends, so together they run from 0 to
            // IdentifiedCows + UnidentifiedCows: 60 identified and 15 unidentified give 0–60 and
            // 60–75.
            linearScaleLeft.Ranges.Add(GetRange(0, "#168C84", ViewModel.IdentifiedCows));
            linearScaleLeft.Ranges.Add(GetRange(ViewModel.IdentifiedCows, "#F04C39", ViewModel.IdentifiedCows + ViewModel.UnidentifiedCows));
            _linearGauge.Scales.Add(linearScaleLeft);
        }

        /// <summary>
        /// Builds a range of uniform width 10, equal to the scale bar size, shifted by an offset of
        /// -10. The end value is the last parameter, after the color.
        /// </summary>
        private LinearRange GetRange(int start, string color, int end)
        {
            LinearRange range = new LinearRange();
            range.StartValue = start;
            range.Color = AppThemeUtil.GetAppColor(color);
            range.EndValue = end;
            range.StartWidth = 10;
            range.EndWidth = 10;
            range.Offset = -10;
            return range;
        }
    }
}
