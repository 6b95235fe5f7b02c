namespace Seldetro.Core.Models.SortingGate.Wrappers
{
    /// <summary>
    /// An animal chosen for a task, with the view model that owns the list; the item layout binds
    /// the owner's remove command through ViewModel and passes Animal to it.
    /// </summary>
    public class AnimalItemWrapper<T>
    {
        public AnimalItemWrapper(AnimalItem animal, T viewModel)
        {
            Animal = animal;
            ViewModel = viewModel;
        }

        public AnimalItem Animal { get; }

        public T ViewModel { get; }
    }
}
