using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.LedLightning.Reports;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.LedLightning
{
    /// <summary>
    /// The LED lighting report in MainViewModel's content frame, a root page of the side menu like
    /// the Dashboard: the animals whose LEDs are lit, each row opening the animal's short card.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    [Register("LedLightningReportView")]
    public class LedLightningReportView : DialogHostFragmentView<LedLightningReportViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            ParentActivity?.HideActionBar(false);
            var view = this.BindingInflate(Resource.Layout.LedLightningRepotView, null);

            var set = this.CreateBindingSet<LedLightningReportView, LedLightningReportViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Bind(this).For(v => v.CurrentDialogViewModel).To(vm => vm.CurrentDialogViewModel);
            set.Apply();

            return view;
        }
    }
}
