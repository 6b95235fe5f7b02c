using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    /// <summary>
    /// One shift in the sorting report's shift menu; its command shows that shift's report.
    /// </summary>
    public class ShiftMenu : MvxNotifyPropertyChanged
    {
        private string _title;

        public int ShiftId { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public MvxAsyncCommand<ShiftMenu> Command { get; set; }
    }
}
