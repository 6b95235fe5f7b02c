using System;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.WorkingList.Dialogs
{
    /// <summary>
    /// A yes/no confirmation: Yes runs the owner's action (with the item id when one was given).
    /// With checkInternet, Yes first checks the connection and only reports when it is down.
    /// </summary>
    [Versioning(ViewModelType.DeleteDialogViewModel, "1.0")]
    public class DeleteDialogViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        private Func<int, Task> _deleteFunc;
        private Func<Task> _func;
        private readonly bool _checkInternet;
        private string _header;
        private string _message;
        private int _taskId;
        private MvxAsyncCommand _yesCommand;

        public DeleteDialogViewModel(string header, string message, int id, Func<int, Task> deleteFunc, bool checkInternet)
        {
            Header = header;
            Message = message;
            TaskId = id;
            _deleteFunc = deleteFunc;
            _checkInternet = checkInternet;
        }

        public DeleteDialogViewModel(string header, string message, Func<Task> func, bool checkInternet)
        {
            Header = header;
            Message = message;
            _func = func;
            _checkInternet = checkInternet;
        }

        /// <summary>
        /// Deleting an item of a working list: the texts follow the list type.
        /// </summary>
        public DeleteDialogViewModel(WorkingListType workingListType, int id, Func<int, Task> deleteFunc)
            : this(null, null, id, deleteFunc, true)
        {
            switch (workingListType)
            {
                case WorkingListType.Led:
                    Header = TextSource["LedWorkingList_DeleteTaskHeader"];
                    Message = TextSource["LedWorkingList_Paragraph1"];
                    break;
                case WorkingListType.Wand:
                    Header = TextSource["WorkingList_DeleteListHeader"];
                    Message = TextSource["WorkingList_Paragraph1"];
                    break;
            }
        }

        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public int TaskId
        {
            get => _taskId;
            set => SetProperty(ref _taskId, value);
        }

        public MvxAsyncCommand YesCommand => _yesCommand ?? (_yesCommand = new MvxAsyncCommand(OnYes));

        /// <summary>
        /// Forgets the action so that a closed dialog can not run it again.
        /// </summary>
        public void Clear()
        {
            _deleteFunc = null;
            _func = null;
        }

        private async Task OnYes()
        {
            // Read before any await: the view clears the dialog right after starting the command.
            var deleteFunc = _deleteFunc;
            var func = _func;
            var id = TaskId;

            if (_checkInternet && !AppServices.NetworkService.IsConnected)
            {
                AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], TextSource["NewtWorkErrorView_NoInternet"]);
                return;
            }

            if (deleteFunc != null)
            {
                await deleteFunc.Invoke(id);
            }
            else if (func != null)
            {
                await func.Invoke();
            }
        }
    }
}
