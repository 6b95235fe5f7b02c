/*
 * Schedules a single sorting-gate task for one animal, using the shared sorting task sub view
 * models for title, shift, date, pen and days. The constructor builds an animal-type
 * SortingTaskModel with a single schedule and gives each sub view model this instance, through
 * which it works on the task. Initialize adds the animal named in the navigation JSON, passes the
 * login service's sorting gate metadata to the sub view models, and then keeps a snapshot for the
 * validator to compare with the current model. Save removes a -1 shift id, sends the task to the
 * data service, closes on success and records an analytics event.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels.SortingGate.SortingTask;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning( ViewModelType.SortAnimalActionViewModel, "1.0" )]
    public class SortAnimalActionViewModel : ActionBaseViewModel, ISortingTaskViewModel
    {
        public SortAnimalActionViewModel()
        {
            SortingTaskModel = new SortingTaskModel()
            {
                Type = SchedulerTaskType.Animals,
                Schedule = new ScheduleModel()
                {
                    Type = ScheduleTypeModel.Single
                }
            };

            SortingTaskTitleViewModel = new SortingTaskTitleViewModel( this );
            SortingTaskShiftViewModel = new SortingTaskShiftViewModel(this);
            // The date view model takes the shift view model, so the shift view model must be
            // created first.
            SortingTaskDateViewModel = new SortingTaskDateViewModel(this, SortingTaskShiftViewModel);
            SortingTaskPenViewModel = new SortingTaskPenViewModel( this );
            SortingTaskDaysViewModel = new SortingTaskDaysViewModel( this );
            SortingTaskValidator = new SortingTaskAnimalsValidator();
        }

        protected SortingGateMetaDataModel _SortingGateMetadata;
        public SortingTaskModel OriginalSortingTaskModel { get; set; }
        public SortingTaskModel SortingTaskModel { get; set; }
        public ISortingTaskValidator SortingTaskValidator { get; set; }
        public string AnimalId { get; set; }
        public ISortingTaskTitleViewModel SortingTaskTitleViewModel { get; set; }
        public ISortingTaskDateViewModel SortingTaskDateViewModel { get; set; }
        public ISortingTaskShiftViewModel SortingTaskShiftViewModel { get; set; }
        public ISortingTaskPenViewModel SortingTaskPenViewModel { get; set; }
        public ISortingTaskDaysViewModel SortingTaskDaysViewModel { get; set; }

        public override async Task Initialize()
        {
            await base.Initialize();
            var entity = JsonHelper.DeSerializerResponse<EventActionModel>( NavigationParameter.JsonParams );
            AnimalId = entity.EntityName;
            // Added before CloneOriginalEntity runs, so the original snapshot already contains the
            // animal.
            SortingTaskModel.Animals.Add( AnimalId );
            // The earliest pickable date is today's date on the server clock.
            SortingTaskDateViewModel.MinDate = SchedulerHelper.GetServerNowTime().Date;
            SetMetaData( AppServices.LoginService.SortingGateMetaData );
            await CloneOriginalEntity();
        }

        protected override void SetMetaData<T>( T res )
        {
            // The as cast gives null for any other type, and each sub view model is then passed
            // null shifts or pens.
            _SortingGateMetadata = res as SortingGateMetaDataModel;
            SortingTaskShiftViewModel.SetTaskShifts( _SortingGateMetadata?.Shifts );
            SortingTaskShiftViewModel.InitializeShiftsListSource( _SortingGateMetadata?.Shifts );
            SortingTaskPenViewModel.SetPens( _SortingGateMetadata?.Pens );
            SortingTaskDaysViewModel.SetRepeatForMetaData( _SortingGateMetadata?.Shifts );
        }

        protected override async Task OnSaveCommand()
        {
            try
            {
                IsLoading = true;
                // TaskDate is refreshed from the model's epoch Date before the model is sent.
                SortingTaskDateViewModel.TaskDate = EpochDateTimeConverter.GetDateTimeOffset( SortingTaskModel.Date );
                SortingTaskModel modelToSend = GetSortingTaskModelForSaveOrCreate();
                WebResult<EmpyWebResult> answer = await AppServices.DataService.CreateSortingTask( modelToSend );
                if ( answer.HasError )
                {
                    // On error the screen stays open with the server's message.
                    SetErrorMessage( answer.ErrorMessage );
                }
                else
                {
                    AppServices.NotifyUserProvider.ShowDone();
                    AppServices.ApplicationProvider.HideKeyBoard();
                    await AppServices.NavigationService.CloseViewModel<SortAnimalActionViewModel, ActionResult>( this, ActionResult.Successful );
                }

                // Example: with repetitions on and a selected day value of 3, the event is logged
                // as sort_animal_3_days; otherwise 1 is used. The event is tracked whether or not
                // the server reported an error.
                int days = SortingTaskDaysViewModel.WithRepetitions && SortingTaskDaysViewModel.DaySelectedItem?.Model != null
                    ? (int)SortingTaskDaysViewModel.DaySelectedItem.Model.Value
                    : 1;
                AppServices.AnalyticBizModelProvider.TrackEvent( "sort_gate", "reportentry_sort", $"sort_animal_{days}_days", null );
            }
            catch ( System.Exception ex )
            {
                AppServices.LogService.HandleException( ex );
            }
            finally
            {
                IsLoading = false;
            }
        }

        public async Task CloneOriginalEntity()
        {
            // The reference the validator compares against; taken once in Initialize, after the
            // animal and metadata are set.
            OriginalSortingTaskModel = await JsonHelper.CloneObjectAsync<SortingTaskModel>( SortingTaskModel );
        }

        public void ValidateSave()
        {
            // Save is enabled only when the animal validator accepts the current model against the
            // snapshot.
            IsSaveButtonEnabled = SortingTaskValidator.IsValidate( SortingTaskModel, OriginalSortingTaskModel );
        }

        public SortingTaskModel GetSortingTaskModelForSaveOrCreate()
        {
            if ( SortingTaskModel.Schedule.ShiftIds.IsNotNullOrEmpty() )
            {
                // Only the first -1 is removed, and the list is changed in place, so the model
                // being edited loses it too.
                int index = SortingTaskModel.Schedule.ShiftIds.FindIndex( i => i == -1 );
                if ( index > -1 )
                {
                    SortingTaskModel.Schedule.ShiftIds.RemoveAt( index );
                }
            }
            return SortingTaskModel;
        }
    }
}
