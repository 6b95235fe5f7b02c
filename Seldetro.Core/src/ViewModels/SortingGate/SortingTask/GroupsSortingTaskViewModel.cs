using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// A task sorting whole groups; its group section carries the group task's texts.
    /// </summary>
    [Versioning(ViewModelType.GroupsSortingTaskViewModel, "1.0")]
    public class GroupsSortingTaskViewModel : AnimalsSortingTaskViewModel
    {
        public override async Task SetMetaData()
        {
            await base.SetMetaData();
            SortingTaskAddGroupsViewModel.SetTexts(SchedulerTaskType.Groups);
        }
    }
}
