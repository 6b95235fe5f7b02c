using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.SortingGate.Wrappers
{
    /// <summary>
    /// One shift check box of a repeating task, with the view model that owns the list.
    /// </summary>
    public class ShiftWrapper<T> : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public ShiftWrapper(SortingShiftModel shift, T viewModel)
        {
            Shift = shift;
            ViewModel = viewModel;
        }

        public SortingShiftModel Shift { get; }

        public T ViewModel { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
