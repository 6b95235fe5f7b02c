/*
 * Holds a settable title and a parameterless SetTitle method.
 */
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskTitleViewModel
    {
        string Title { get; set; }

        void SetTitle();
    }
}
