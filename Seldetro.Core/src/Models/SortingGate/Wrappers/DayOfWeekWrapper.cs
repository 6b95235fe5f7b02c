using System.Windows.Input;
using Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.SortingGate.Wrappers
{
    /// <summary>
    /// One day-of-week toggle. Day runs from 1 to 7; a click is handed to the owner's
    /// ClickOnDayOfWeekCommand with this wrapper, and the owner decides IsSelected.
    /// </summary>
    public class DayOfWeekWrapper<T> : MvxNotifyPropertyChanged where T : ITaskRepeatDaysViewModel
    {
        private bool _isSelected;
        private ICommand _clickCommand;

        public DayOfWeekWrapper(int day, string title, T viewModel)
        {
            Day = day;
            Title = title;
            ViewModel = viewModel;
        }

        public int Day { get; }

        public string Title { get; }

        public T ViewModel { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public ICommand ClickCommand => _clickCommand ?? (_clickCommand = new MvxCommand(() => ViewModel.ClickOnDayOfWeekCommand?.Execute(this)));
    }
}
