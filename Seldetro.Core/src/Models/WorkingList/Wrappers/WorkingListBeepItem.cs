using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.WorkingList.Wrappers
{
    /// <summary>
    /// One beep of the wand's beep count; Value is zero-based.
    /// </summary>
    public class WorkingListBeepItem : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public int Value { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
