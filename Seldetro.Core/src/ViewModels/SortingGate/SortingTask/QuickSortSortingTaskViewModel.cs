using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// An animal task made by a quick sort, edited as any animal task.
    /// </summary>
    [Versioning(ViewModelType.QuickSortSortingTaskViewModel, "1.0")]
    public class QuickSortSortingTaskViewModel : AnimalsSortingTaskViewModel
    {
    }
}
