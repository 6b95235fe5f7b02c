/*
 * Loads the report of animals with lit LEDs when the screen opens and on refresh, and turns the
 * LEDs off with one request followed by a reload. Selecting a row puts a card for that animal in
 * CurrentDialogViewModel for the view to show. IsLoading is set for the length of each request.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.LedLightning;
using Seldetro.Core.Models.WorkingList;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.LedLightning.Reports
{
    /// <summary>
    /// The animals whose LEDs are lit (side menu, shown while LED operation is on). A row opens the
    /// animal's short card; turning the LEDs off clears the report.
    /// </summary>
    [Versioning(ViewModelType.LedLightningReportViewModel, "1.0")]
    public class LedLightningReportViewModel : BaseViewModel<InitParams>
    {
        private ObservableCollection<WorkingListAnimalData> _animals;
        private IDialogViewModel _currentDialogViewModel;
        private ICommand _selectAnimalCommand;
        private ICommand _refreshCommand;
        private ICommand _turnOffLedCommand;

        public ObservableCollection<WorkingListAnimalData> Animals
        {
            get => _animals;
            set => SetProperty(ref _animals, value);
        }

        /// <summary>
        /// Replaced on each selection and never cleared here.
        /// </summary>
        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        public ICommand SelectAnimalCommand => _selectAnimalCommand ?? (_selectAnimalCommand =
            new MvxCommand<WorkingListAnimalData>(animal => CurrentDialogViewModel = new LedMiniCowCardViewModel(animal)));

        /// <summary>
        /// Refresh reuses the same loader as Initialize.
        /// </summary>
        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(FetchReport));

        public ICommand TurnOffLedCommand => _turnOffLedCommand ?? (_turnOffLedCommand = new MvxAsyncCommand(OnTurnOffLed));

        public override async Task Initialize()
        {
            await base.Initialize();
            Title = TextSource["Menu_LedReport"];
            // The view is tracked once per open, before the report request.
            AppServices.AnalyticBizModelProvider.TrackView(AppConsts.AnalyticKeys.ViewLedLightningReport);

            await FetchReport();
        }

        private async Task FetchReport()
        {
            IsLoading = true;
            try
            {
                // There is no catch: an exception leaves this method after the finally block
                // clears IsLoading, and the current rows stay. A failed response or a missing
                // animal list shows an empty report instead of keeping the old rows.
                var response = await AppServices.DataService.GetLedLightningReport();
                Animals = new ObservableCollection<WorkingListAnimalData>(
                    response.SucessWithData && response.Data.Animals != null ? response.Data.Animals : new List<WorkingListAnimalData>());
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnTurnOffLed()
        {
            IsLoading = true;
            try
            {
                var response = await AppServices.DataService.TurnOffLed(new TurnOffLedModel());
                // Both a successful response with data and its Succeeded flag are required.
                // Otherwise the error is shown and the report is not reloaded.
                if (!response.SucessWithData || !response.Data.Succeeded)
                {
                    ErrorHelper.ShowErrorModel(response, "Led_TurnLedOffTitle");
                    return;
                }
            }
            finally
            {
                // IsLoading is cleared here before FetchReport sets it again for the reload.
                IsLoading = false;
            }

            // The reload runs only after a successful turn-off.
            await FetchReport();
        }
    }
}
