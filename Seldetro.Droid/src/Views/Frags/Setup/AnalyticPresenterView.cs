/*
 * Inflates the analytics layout through MvvmCross binding, so the layout's views bind to
 * AnalyticPresenterViewModel; being pushed onto the back stack, back returns to the previous page.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Setup;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.Setup
{
    /// <summary>
    /// The dev environment's analytics, as the app has tracked them, shown in MainViewModel's
    /// content frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("AnalyticPresenterView")]
    public class AnalyticPresenterView : BaseFragmentView<AnalyticPresenterViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call still runs, but the view it returns is ignored.
            base.OnCreateView(inflater, container, savedInstanceState);

            // A null root leaves the layout unattached; the fragment manager adds the returned
            // view to the container.
            return this.BindingInflate(Resource.Layout.AnalyticPresenterView, null);
        }
    }
}
