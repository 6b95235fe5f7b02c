/*
 * Inflates the LED turn-on layout with bindings and binds the fragment's Title to the view model's
 * Title. The rest of the screen is driven by the layout's own bindings.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.LedLightning;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Seldetro.Droid.Views.Frags.LedLightning
{
    /// <summary>
    /// Turning the LEDs on for a report's animals, over the report in MainViewModel's content
    /// frame; back returns to it.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register(nameof(TurnOnLedView))]
    public class TurnOnLedView : BaseFragmentView<TurnOnLedViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Base setup runs first, and its return value is replaced by the inflated layout.
            base.OnCreateView(inflater, container, savedInstanceState);

            // The layout's resource name differs from the class name, unlike the other views here.
            var view = this.BindingInflate(Resource.Layout.led_turn_on_action_view, null);

            var set = this.CreateBindingSet<TurnOnLedView, TurnOnLedViewModel>();
            set.Bind(this).For(v => v.Title).To(vm => vm.Title);
            set.Apply();

            return view;
        }
    }
}
