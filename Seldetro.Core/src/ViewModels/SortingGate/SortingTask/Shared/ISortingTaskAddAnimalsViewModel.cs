/*
 * Contract for collecting animals for a sorting task: an autocomplete search, an observable list
 * of animal item wrappers, has-items and refresh flags, a remove command, an asynchronous
 * SetAnimals and Clear.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.SortingGate.Wrappers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    public interface ISortingTaskAddAnimalsViewModel
    {
        bool NeedToRefreshAnimalItems { get; set; }

        AutoCompleteSearchModel<SearchEntity> AnimalIdAutoCompleteSearchModel { get; set; }

        ObservableCollection<AnimalItemWrapper<SortingTaskAddAnimalsViewModel>> AnimalIdsItems { get; set; }

        bool HasAnimalItems { get; set; }

        ICommand RemoveAnimalCommand { get; }

        System.Threading.Tasks.Task SetAnimals();

        void Clear();
    }
}
