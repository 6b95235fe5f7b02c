/*
 * Builds the LED request from two child view models. The blink selector and the duration slider
 * are created in Initialize, so TurnOnCommand relies on Initialize having run first. OnTurnOn
 * copies their choices into the model from the navigation parameter and sends it. It keeps the
 * screen open with an error shown when the call fails. It closes the screen only after a full
 * success.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.ViewModels.WorkingList;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.LedLightning
{
    /// <summary>
    /// Turns the LEDs on for the animals of a report (the report's menu): how they blink and for
    /// how long; on success it closes back to the report.
    /// </summary>
    [Versioning(ViewModelType.TurnOnLedViewModel, "1.0")]
    public class TurnOnLedViewModel : BaseViewModel<InitParamsWithType<TurnOnLedModel>>, IRadioBtnSetup
    {
        /// <summary>
        /// The duration slider's range and start, in minutes.
        /// </summary>
        private const int MinDuration = 10;
        private const int MaxDuration = 120;
        private const int DefaultDuration = 30;

        private BlinkSelectorViewModel _blinkSelectorViewModel;
        private LedBlinkDurationViewModel _ledBlinkDurationViewModel;
        private ICommand _turnOnCommand;

        public BlinkSelectorViewModel BlinkSelectorViewModel
        {
            get => _blinkSelectorViewModel;
            set => SetProperty(ref _blinkSelectorViewModel, value);
        }

        public LedBlinkDurationViewModel LedBlinkDurationViewModel
        {
            get => _ledBlinkDurationViewModel;
            set => SetProperty(ref _ledBlinkDurationViewModel, value);
        }

        public ICommand TurnOnCommand => _turnOnCommand ?? (_turnOnCommand = new MvxAsyncCommand(OnTurnOn));

        public override async Task Initialize()
        {
            await base.Initialize();
            Title = TextSource["Led_TurnLedOnTitle"];
            BlinkSelectorViewModel = new BlinkSelectorViewModel();
            // With the constants above the slider offers 10 to 120 and starts at 30.
            LedBlinkDurationViewModel = new LedBlinkDurationViewModel { MaxValue = MaxDuration, MinValue = MinDuration, Value = DefaultDuration };
        }

        private async Task OnTurnOn()
        {
            // The parameter's model gets the chosen blink type and the slider's Duration before it
            // is sent.
            var model = NavigationParameter.Paramater;
            model.BlinkRate = BlinkSelectorViewModel.BlinkType;
            model.Duration = LedBlinkDurationViewModel.Duration;

            IsLoading = true;
            try
            {
                var response = await AppServices.DataService.TurnOnLed(model);
                // A failed call and a reply whose data reports no success are handled alike: the
                // error is shown and the screen stays open. The finally block still clears
                // IsLoading on this return.
                if (!response.SucessWithData || !response.Data.Succeeded)
                {
                    ErrorHelper.ShowErrorModel(response, "Led_TurnLedOnTitle");
                    return;
                }
            }
            finally
            {
                IsLoading = false;
            }

            // Reached only on full success, after IsLoading has already been cleared.
            AppServices.NotifyUserProvider.ShowDone();
            await AppServices.NavigationService.CloseViewModel(this);
        }
    }
}
