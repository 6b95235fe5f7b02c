/*
 * Two checks on a sorting task, validity and whether data changed, each taking the current model
 * and the original.
 */
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators
{
    public interface ISortingTaskValidator
    {
        bool IsValidate(SortingTaskModel currentSortingTaskModel, SortingTaskModel originalSortingTaskModel);

        bool DidDataChanged(SortingTaskModel currentSortingTaskModel, SortingTaskModel originalSortingTaskModel);
    }
}
