/*
 * Builds the wand's action menu and passes the user's choice to a callback. The constructor always
 * adds the two tag actions first, then one entry per working list. Each entry's command captures
 * its own action type and working list. Running a command raises OnDismiss so the dialog can
 * close, then awaits the callback with the chosen type and list; the list is null for the tag
 * actions.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList.ApiModels;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    /// <summary>
    /// Lists what the wand can do: assign an EID tag, assign a flex tag, or check animals against
    /// one of the working lists. Choosing an entry closes the dialog and hands the choice on.
    /// </summary>
    [Versioning(ViewModelType.WandActionSelectViewModel, "1.0")]
    public class WandActionSelectViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        /// <summary>
        /// May be null, in which case choosing an entry only dismisses the dialog.
        /// </summary>
        private readonly Func<WandActionType, WorkingListApiModel, Task> _onActionSelected;

        public delegate void DismissDialogDelegate();

        public event DismissDialogDelegate OnDismiss;

        public ObservableCollection<SetupMenu> Actions { get; }

        public WandActionSelectViewModel(IEnumerable<WorkingListApiModel> workingLists, Func<WandActionType, WorkingListApiModel, Task> onActionSelected)
        {
            _onActionSelected = onActionSelected;
            Title = TextSource["WandAction_SelectAction"];

            Actions = new ObservableCollection<SetupMenu>
            {
                CreateAction(TextSource["WandAction_AssignEid"], "tag_assign", WandActionType.AssignEid, null),
                CreateAction(TextSource["WandAction_AssignFlex"], "tag_assign", WandActionType.AssignFlex, null)
            };

            // A null working-list collection adds no entries.
            foreach (var workingList in workingLists ?? new List<WorkingListApiModel>())
            {
                Actions.Add(CreateAction(workingList.Name, "working_list", WandActionType.WorkingList, workingList));
            }

            // The two tag actions are always present, so this always marks the final entry, a
            // working list when any exist.
            if (Actions.Count > 0)
            {
                Actions[Actions.Count - 1].IsLast = true;
            }
        }

        private SetupMenu CreateAction(string title, string iconName, WandActionType actionType, WorkingListApiModel workingList)
        {
            return new SetupMenu
            {
                Title = title,
                IconName = iconName,
                Command = new MvxAsyncCommand(() => OnActionSelected(actionType, workingList))
            };
        }

        private async Task OnActionSelected(WandActionType actionType, WorkingListApiModel workingList)
        {
            // The dialog is told to close before the callback runs, so it closes even when the
            // callback is slow or fails.
            OnDismiss?.Invoke();
            if (_onActionSelected != null)
            {
                await _onActionSelected(actionType, workingList);
            }
        }
    }
}
