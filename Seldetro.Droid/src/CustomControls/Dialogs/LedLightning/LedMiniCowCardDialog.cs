using Seldetro.Core.ViewModels.LedLightning.Reports;
using Seldetro.Droid.CustomControls.Dialogs.Wand;

namespace Seldetro.Droid.CustomControls.Dialogs.LedLightning
{
    /// <summary>
    /// Short card of an animal of the LED lightning reports, as the wand's.
    /// </summary>
    public class LedMiniCowCardDialog : WandMiniCowCardDialog<LedMiniCowCardViewModel>
    {
        protected override int ResId => Resource.Layout.led_mini_cow_card_dialog;
    }
}
