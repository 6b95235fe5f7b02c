/*
 * Builds the shared base for animal-based sorting tasks by creating animals, groups and days
 * sub-models, each given this instance, and installing an animals-specific validator. Its metadata
 * step awaits the base load, then loads animals and groups in sequence, sets the group texts for
 * the animals task type, and configures repetitions from the gate metadata shifts.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    [Versioning(ViewModelType.BaseAnimalsSortingTaskViewModel, "1.0")]
    public abstract class BaseAnimalsSortingTaskViewModel : BaseSortingTaskViewModel
    {
        public ISortingTaskAddAnimalsViewModel SortingTaskAddAnimalsViewModel { get; set; }
        public ISortingTaskAddGroupsViewModel SortingTaskAddGroupsViewModel { get; set; }
        public ISortingTaskDaysViewModel SortingTaskDaysViewModel { get; set; }

        protected BaseAnimalsSortingTaskViewModel()
        {
            SortingTaskAddAnimalsViewModel = new SortingTaskAddAnimalsViewModel(this);
            SortingTaskAddGroupsViewModel = new SortingTaskAddGroupsViewModel(this);
            SortingTaskDaysViewModel = new SortingTaskDaysViewModel(this);
            SortingTaskValidator = new SortingTaskAnimalsValidator();
        }
        
        public override async Task SetMetaData()
        {
            await base.SetMetaData();
            await SortingTaskAddAnimalsViewModel.SetAnimals();
            await SortingTaskAddGroupsViewModel.SetGroups();
            SortingTaskAddGroupsViewModel.SetTexts(SchedulerTaskType.Animals);

            // Repetition editing is disabled exactly when the days model already reports
            // repetitions.
            SortingTaskDaysViewModel.DisableRepetitions = SortingTaskDaysViewModel.WithRepetitions;
            // The null-conditional passes null shifts when no gate metadata is loaded.
            SortingTaskDaysViewModel.SetRepeatForMetaData(SortingGateMetadata?.Shifts);
        }

        public override void ValidateSave()
        {
            // Save is enabled only when the validator accepts the current model compared against
            // the original snapshot.
            IsSaveCommandEnabeld = SortingTaskValidator.IsValidate(SortingTaskModel, OriginalSortingTaskModel);
        }
    }
}
