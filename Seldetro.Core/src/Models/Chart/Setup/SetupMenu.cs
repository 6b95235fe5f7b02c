/*
 * Menu entry holding a title, icon name, color, command and an IsLast flag. Its auto-properties
 * raise no change notifications.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart.Setup
{
    public class SetupMenu : MvxNotifyPropertyChanged
    {
        public string Title { get; set; }
        public string IconName { get; set; }
        public string Color { get; set; }
        public ICommand Command { get; set; }

        public bool IsLast { get; set; }
    }
}
