/*
 * Group report list screen. It turns off the base class's generic add-entity flag but exposes its
 * own commands: add a group, open quick sort, and open notes. Adding a group marks the list for
 * refresh, records analytics, and navigates to group creation with a finishing flag taken from the
 * current item.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using MvvmCross.Commands;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.AnimalList {
    [Versioning(ViewModelType.GroupListViewModel)]
    public class GroupListViewModel : BaseReportListViewModel {
        #region Private Fields

        private ICommand _addGroupCommand;
        private MvxAsyncCommand _showQuickSortCommand;
        private ICommand _navigateToNotesCommand;

        #endregion

        #region Public Properties

        public override ReportListType ReportListType => ReportListType.GroupList;
        /// <summary>
        /// False both when there is no login data and when sorting is not enabled for the logged-in
        /// user.
        /// </summary>
        public bool IsQuickSortAvailable => AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;

        #endregion

        /// <summary>
        /// The generic add-entity path is disabled here; groups are created through AddGroupCommand
        /// instead.
        /// </summary>
        public override void SetIfCanAddEntity() {
            CanAddEntity = false;
        }

        #region Add Group Command

        public ICommand AddGroupCommand {
            get {
                if (_addGroupCommand == null) {
                    _addGroupCommand = new MvxAsyncCommand(OnCreateGroup);
                }
                return _addGroupCommand;
            }
        }

        #endregion
        #region Show Quick Sort Command
        /// <summary>
        /// Created on first read with ??= and reused afterwards.
        /// </summary>
        public MvxAsyncCommand ShowQuickSortCommand =>
            _showQuickSortCommand ??= new MvxAsyncCommand(NavigateToQuickSort);
        #endregion
        #region NavigateToNotes
        public ICommand NavigateToNotesCommand => _navigateToNotesCommand ??= new MvxAsyncCommand(async () => {
            // The notes list receives the finishing flag of this list as its boolean parameter.
            var initNoteParam = new InitParams { BooleanValue = IsFinishingEntity };
            await AppServices.NavigationService.NavigateToView(ViewModelType.NotesListViewModel, initNoteParam);
        });
        #endregion

        #region Create Group

        private Task OnCreateGroup() {
            // Finishing mode holds only when the current item is the Finishing package; this one
            // flag feeds both analytics calls and the navigation arguments.
            var isFinishing = CurrentItem == ApplicationPackage.Finishing;
            
            // The list is flagged as needing a refresh before it navigates away to create the
            // group.
            NeedToRefesh = true;
            AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_add_group",
                "go_to_add_group", isFinishing);
            AppServices.AnalyticBizModelProvider.TrackView("new_group", isFinishing);
            var args = new AddEntityModelArgs(Models.Enums.EntityTypes.Group, isFinishing);
            // The navigation task is returned without being awaited, so the command completes when
            // the navigation does.
            return AppServices.NavigationService.NavigateToView(ViewModelType.CreateGroupViewModel,args);
        }

        #endregion
        
        private async Task NavigateToQuickSort() {
            await AppServices.NavigationService.NavigateToView(ViewModelType.QuickSortViewModel);
        }
    }
}
