/*
 * Contract for editing a sorting task. It keeps an original and a working model, clones the
 * original asynchronously, and holds a settable validator whose checks take a current and an
 * original model.
 */
using System.Threading.Tasks;
using Seldetro.Core.Models.SortingGate;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Validators;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask
{
    public interface ISortingTaskViewModel
    {
        SortingTaskModel OriginalSortingTaskModel { get; set; }
        SortingTaskModel SortingTaskModel { get; set; }

        Task CloneOriginalEntity();

        ISortingTaskValidator SortingTaskValidator { get; set; }

        SortingTaskModel GetSortingTaskModelForSaveOrCreate();

        void ValidateSave();
    }
}
