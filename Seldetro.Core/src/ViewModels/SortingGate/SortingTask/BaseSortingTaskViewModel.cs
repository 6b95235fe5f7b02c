/*
 * Backs the screens that add, change or delete one sorting task. The constructor starts a
 * single-schedule task and a pen view model that is handed this screen. Initialize prefills that
 * task from the scheduler entry and, when the entry carries an id, replaces it with the stored
 * one. SetMetaData, CloneOriginalEntity and ValidateSave are steps for derived screens or the pen
 * model to call. Save sends an update when TaskId is positive and a create otherwise, and closes
 * only on success. Delete does the same for removal and is guarded by IsDeleteAvailable.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// Base of the sorting task screens opened from the scheduler: loads the task named by the
    /// scheduler entry (or starts a new one of its type), keeps an original copy to validate
    /// changes against, and saves or deletes the task.
    /// </summary>
    [Versioning(ViewModelType.BaseSortingTaskViewModel, "1.0")]
    public abstract class BaseSortingTaskViewModel : BaseViewModel<SchedulerTaskModel>, ISortingTaskViewModel
    {
        private bool _isSaveCommandEnabeld;
        private ICommand _saveCommand;
        private ICommand _deleteCommand;
        private ICommand _closeCommand;

        protected BaseSortingTaskViewModel()
        {
            // The default for a new task has a Single schedule, so Schedule is not null before
            // Initialize runs.
            SortingTaskModel = new SortingTaskModel
            {
                Schedule = new ScheduleModel
                {
                    Type = ScheduleTypeModel.Single
                }
            };
            SortingTaskPenViewModel = new SortingTaskPenViewModel(this);
        }

        /// <summary>
        /// Filled here only by CloneOriginalEntity, so it is null until that runs.
        /// </summary>
        public SortingTaskModel OriginalSortingTaskModel { get; set; }

        /// <summary>
        /// Initialize may replace this object, so a reference taken before Initialize completes can
        /// point to the discarded default task.
        /// </summary>
        public SortingTaskModel SortingTaskModel { get; set; }

        public ISortingTaskValidator SortingTaskValidator { get; set; }

        public SortingGateMetaDataModel SortingGateMetadata { get; protected set; }

        public ISortingTaskPenViewModel SortingTaskPenViewModel { get; }

        public bool IsSaveCommandEnabeld
        {
            get => _isSaveCommandEnabeld;
            set => SetProperty(ref _isSaveCommandEnabeld, value);
        }

        /// <summary>
        /// Past shifts and view-only users can not delete.
        /// </summary>
        public bool IsDeleteAvailable => SortingTaskModel.TaskId > 0 && !IsViewOnlyUser && !(NavigationParameter?.IsPastShift ?? false);

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSave));

        public ICommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new MvxAsyncCommand(OnDelete));

        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(OnClose));

        /// <summary>
        /// Loads the task when the scheduler entry names one; a failed load keeps the new task.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            // Set before the null check, so a missing parameter leaves the title null.
            Title = NavigationParameter?.ShiftTitle;

            if (NavigationParameter == null)
            {
                // Without a scheduler entry the task stays as the constructor built it.
                return;
            }

            // A new task sorts once, on the day and shift it was created from.
            SortingTaskModel.Type = NavigationParameter.Type;
            SortingTaskModel.TaskName = NavigationParameter.TaskName;
            SortingTaskModel.Date = NavigationParameter.Date;
            SortingTaskModel.Schedule.ShiftId = NavigationParameter.ShiftId;

            // A positive id names a stored task; 0 or less keeps the prefilled new one.
            if (NavigationParameter.Id > 0)
            {
                var result = await AppServices.DataService.GetSortingTask(NavigationParameter.Id);
                if (result.SucessWithData)
                {
                    // The loaded task replaces the prefilled one entirely, including its type,
                    // name and date.
                    SortingTaskModel = result.Data;
                    // A stored task without a schedule gets an empty one, so Schedule can be read
                    // without a null check.
                    SortingTaskModel.Schedule = SortingTaskModel.Schedule ?? new ScheduleModel();
                }
                else if (!string.IsNullOrEmpty(result.ErrorMessage))
                {
                    // A failed load with no message is silent, and in both failure cases the
                    // prefilled task stays.
                    AppServices.LogService.Error("API", result.ErrorMessage);
                }
            }

            // IsDeleteAvailable is computed, so its change is raised by hand now that TaskId may
            // differ.
            await RaisePropertyChanged(() => IsDeleteAvailable);
        }

        public virtual Task SetMetaData()
        {
            SortingGateMetadata = AppServices.LoginService.SortingGateMetaData;
            // When the login service holds no metadata, null is passed on as the pen list.
            SortingTaskPenViewModel.SetPens(SortingGateMetadata?.Pens);
            return Task.CompletedTask;
        }

        public async Task CloneOriginalEntity()
        {
            // Taken after Initialize, the copy holds the loaded task rather than the default one.
            // Later edits go to SortingTaskModel and leave the copy as it was.
            OriginalSortingTaskModel = await JsonHelper.CloneObjectAsync<SortingTaskModel>(SortingTaskModel);
        }

        public abstract void ValidateSave();

        public SortingTaskModel GetSortingTaskModelForSaveOrCreate()
        {
            // The list is changed in place on the live model, so the placeholder also disappears
            // from the screen's task.
            if (SortingTaskModel.Schedule.ShiftIds.IsNotNullOrEmpty())
            {
                // The placeholder shift (-1) is never sent.
                SortingTaskModel.Schedule.ShiftIds.RemoveAll(i => i == -1);
            }

            return SortingTaskModel;
        }

        private async Task OnSave()
        {
            try
            {
                IsLoading = true;
                var modelToSend = GetSortingTaskModelForSaveOrCreate();
                // For example, a task loaded with id 42 is updated, while a new task with TaskId 0
                // is created.
                var result = modelToSend.TaskId > 0
                    ? await AppServices.DataService.SaveSortingTask(modelToSend)
                    : await AppServices.DataService.CreateSortingTask(modelToSend);

                // Only HasError is checked, so a reply without data still counts as success.
                if (result.HasError)
                {
                    // The error is shown and the screen stays open, so the user can try again.
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], ErrorHelper.SetError(result.ErrorMessage));
                    return;
                }

                AppServices.NotifyUserProvider.ShowDone();
                AppServices.ApplicationProvider.HideKeyBoard();
                await AppServices.NavigationService.CloseViewModel(this);
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnDelete()
        {
            // The command has no can-execute check, so the delete rule is applied here.
            if (!IsDeleteAvailable)
            {
                return;
            }

            try
            {
                IsLoading = true;
                var result = await AppServices.DataService.DeleteSortingTask(SortingTaskModel.TaskId);

                if (result.HasError)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], ErrorHelper.SetError(result.ErrorMessage));
                    return;
                }

                // Unlike save, delete closes without the done notice.
                await AppServices.NavigationService.CloseViewModel(this);
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task OnClose()
        {
            // Nothing is sent, so unsaved edits are dropped when the screen closes.
            AppServices.ApplicationProvider.HideKeyBoard();
            await AppServices.NavigationService.CloseViewModel(this);
        }
    }
}
