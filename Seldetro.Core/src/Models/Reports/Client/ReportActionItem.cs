using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;

namespace Seldetro.Core.Models.Reports.Client
{
    /// <summary>
    /// One swipe action of a list row: its icon and the handler that runs for the row's entity.
    /// The view runs the handler through ActionCommand.
    /// </summary>
    public class ReportActionItem
    {
        private ICommand _actionCommand;

        public int RowNumber { get; set; }

        public int EntityId { get; set; }

        public string IconName { get; set; }

        public AdditionalInfo AdditionalInfo { get; set; }

        public Func<ReportActionItem, Task> OnRowAction { get; set; }

        public ICommand ActionCommand => _actionCommand ?? (_actionCommand = new MvxAsyncCommand(() => OnRowAction?.Invoke(this) ?? Task.CompletedTask));
    }
}
