/*
 * Offers the task types that have an editor, led by a hint entry, and turns the first real choice
 * into navigation. Prepare builds the list and quietly selects the hint. Each later assignment to
 * TaskTypeSelectedItem calls OpenEditor. OpenEditor ignores the hint and a missing navigation
 * parameter. Otherwise it builds a fresh SchedulerTaskModel from the parameter's shift and day,
 * closes this screen and opens the matching editor with that model.
 */
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// The first step of a new task of a shift: choosing its type opens that type's editor on the
    /// shift's day and shift, in place of this screen.
    /// </summary>
    [Versioning(ViewModelType.NewSortingTaskViewModel, "1.0")]
    public class NewSortingTaskViewModel : BaseViewModel<SortingTaskModel>
    {
        /// <summary>
        /// This map both decides which types are listed, since Prepare takes its keys, and picks
        /// the editor that opens. An entry added here appears in the list and navigates with no
        /// other change.
        /// </summary>
        private static readonly Dictionary<SchedulerTaskType, ViewModelType> Editors = new Dictionary<SchedulerTaskType, ViewModelType>
        {
            { SchedulerTaskType.Animals, ViewModelType.AnimalsSortingTaskViewModel },
            { SchedulerTaskType.Groups, ViewModelType.GroupsSortingTaskViewModel },
            { SchedulerTaskType.Report, ViewModelType.ReportSortingTaskViewModel },
            { SchedulerTaskType.UnidentifiedAnimals, ViewModelType.UnidentifiedAnimalsSortingTaskViewModel }
        };

        private SelectItemModel<SchedulerTaskType?> _taskTypeSelectedItem;

        public List<SelectItemModel<SchedulerTaskType?>> TaskTypesItemsSource { get; private set; }

        public SelectItemModel<SchedulerTaskType?> TaskTypeSelectedItem
        {
            get => _taskTypeSelectedItem;
            set
            {
                SetProperty(ref _taskTypeSelectedItem, value);
                // OpenEditor is async void, so the setter returns before the close and the
                // navigation finish.
                OpenEditor(value?.Model);
            }
        }

        public override void Prepare(SortingTaskModel parameter)
        {
            base.Prepare(parameter);
            Title = parameter?.TaskName;
            // The first item is the hint, chosen until a type is.
            TaskTypesItemsSource = new[] { (SchedulerTaskType?)null }.Concat(Editors.Keys.Cast<SchedulerTaskType?>())
                .GetSelectItemsSource(t => TextSource[t == null ? "SortingTask_TypeHint" : $"Enums_{nameof(SchedulerTaskType)}_{t}"]);
            // Only the backing field is set, so preparing never calls OpenEditor. The list always
            // holds at least the null hint entry, so First cannot throw.
            _taskTypeSelectedItem = TaskTypesItemsSource.First();
        }

        private async void OpenEditor(SchedulerTaskType? type)
        {
            if (type == null || NavigationParameter == null)
            {
                return;
            }

            // The new task carries the parameter's shift id and date and an empty meta object.
            // NavigationParameter.Schedule is read without a null check, so a parameter reaching
            // this point must have one.
            var schedulerTask = new SchedulerTaskModel
            {
                Type = type.Value,
                TaskName = NavigationParameter.TaskName,
                ShiftTitle = NavigationParameter.TaskName,
                ShiftId = NavigationParameter.Schedule.ShiftId,
                Date = NavigationParameter.Date,
                Meta = new SchedulerTaskMetaModel()
            };
            // Closing first, then navigating, makes the editor take this screen's place rather
            // than open on top of it.
            await AppServices.NavigationService.CloseViewModel(this);
            // The lookup cannot miss, because every non-null type in the list came from the keys
            // of Editors.
            await AppServices.NavigationService.NavigateToView(Editors[type.Value], schedulerTask);
        }
    }
}
