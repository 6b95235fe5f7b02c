using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    /// <summary>
    /// A task sorting animals named by number, edited as an animal task.
    /// </summary>
    [Versioning(ViewModelType.UnidentifiedAnimalsSortingTaskViewModel, "1.0")]
    public class UnidentifiedAnimalsSortingTaskViewModel : AnimalsSortingTaskViewModel
    {
    }
}
