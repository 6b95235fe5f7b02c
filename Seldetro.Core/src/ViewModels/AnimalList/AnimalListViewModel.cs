/*
 * Drives the animal list screen's add menu and decides whether adding is allowed. The constructor
 * builds three menu actions: add female, add male and open the culled list. The open command
 * either runs a lone action through SelectedActionCommand or toggles the menu.
 * SelectedActionCommand closes the menu and then awaits the chosen action's delegate. Both
 * navigation helpers set NeedToRefesh and record analytics before navigating, so the list reloads
 * when the user comes back.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using Seldetro.Core.Models.NavigationsArgs;

namespace Seldetro.Core.ViewModels.AnimalList {
    [Versioning(ViewModelType.AnimalListViewModel)]
    public class AnimalListViewModel : BaseReportListViewModel {
        #region Private Fields

        private List<EventActionModel> _animalActionList;
        /// <summary>
        /// Both command fields are created on first access by their properties and then reused, so
        /// bindings always get the same instance.
        /// </summary>
        private ICommand _openActionListCommand;
        private ICommand _selectedActionCommand;

        #endregion

        #region Public Properties

        public override ReportListType ReportListType => ReportListType.AnimalList;
        /// <summary>
        /// This class only ever sets the flag to true, so the menu opens again only after some
        /// caller outside it resets the public setter.
        /// </summary>
        public bool IgnoreOpenActionList { get; set; }
        public List<EventActionModel> AnimalActionList {
            get => _animalActionList;
            set => SetProperty(ref _animalActionList, value);
        }

        #endregion

        #region C'tor

        public AnimalListViewModel() {

            // AddAnimal needs an entity type, so the first two entries wrap it in async lambdas;
            // NavigateToCulledList already takes no arguments and returns a Task, so it is
            // assigned directly.
            AnimalActionList = new List<EventActionModel>() {
                new EventActionModel(){ EventAction = async () =>{ await AddAnimal(EntityTypes.Cow); }, IconName = "cow", EventName = TextSource["AddFemale"] },
                new EventActionModel(){ EventAction = async () =>{ await AddAnimal(EntityTypes.Male); }, IconName = "male", EventName = TextSource["AddMale"] },
                new EventActionModel(){ EventAction = NavigateToCulledList, IconName = "unculled", EventName = TextSource["AnimalListView_CulledListActionList"] },
            };
        }

        #endregion

        /// <summary>
        /// View-only users can never add. Outside the Finishing package, login third-party
        /// parameters decide when present; otherwise adding is allowed.
        /// </summary>
        public override void SetIfCanAddEntity() {

            // This check comes first, so a view-only user is refused even when third-party
            // parameters would allow adding.
            if (IsViewOnlyUser) {
                CanAddEntity = false;
                return;
            }
            // Example: in a non-Finishing package with ThirdPartyParameters.AddCow false,
            // CanAddEntity is false; in the Finishing package, or when LoginData or its parameters
            // are null, execution reaches the final true.
            if (CurrentItem != ApplicationPackage.Finishing && AppServices.LoginService.LoginData != null && AppServices.LoginService.LoginData.ThirdPartyParameters != null) {
                CanAddEntity = AppServices.LoginService.LoginData.ThirdPartyParameters.AddCow;
                return;
            }
            CanAddEntity = true;
        }

        #region Open Action List

        public ICommand OpenActionListCommand {
            get {
                if (_openActionListCommand == null) {
                    _openActionListCommand = new MvxCommand(OnOpenActionListCommand);
                }
                return _openActionListCommand;
            }
        }
        /// <summary>
        /// With only one action the list is not opened and that action runs directly. Otherwise the
        /// list is toggled and IgnoreOpenActionList is set, which blocks later opens until
        /// something clears it.
        /// </summary>
        private void OnOpenActionListCommand() {
            if (IgnoreOpenActionList) {
                return;
            }
            // The constructor's list has three entries, so this shortcut applies only when
            // AnimalActionList has been replaced with a one-item list.
            if (AnimalActionList.Count == 1) {
                SelectedActionCommand?.Execute(AnimalActionList?.First());
                return;
            }

            IgnoreOpenActionList = true;
            IsActionListOpen = !IsActionListOpen;
        }

        #endregion

        #region Selected Action
        public ICommand SelectedActionCommand {
            get {
                if (_selectedActionCommand == null) {
                    _selectedActionCommand = new MvxAsyncCommand<EventActionModel>(OnSelectedActionCommand);
                }
                return _selectedActionCommand;
            }
        }
        private async Task OnSelectedActionCommand(EventActionModel actionModel) {
            // The menu closes before the null check, so choosing an entry without a delegate still
            // dismisses it.
            IsActionListOpen = false;
            if (actionModel.EventAction == null) {
                return;
            }
            await actionModel.EventAction.Invoke();
        }

        #endregion
        #region Add Animal

        /// <summary>
        /// NeedToRefesh is set before leaving so the list reloads on return after an animal is
        /// added.
        /// </summary>
        private Task AddAnimal(EntityTypes entityType) {
            NeedToRefesh = true;
            // Female and male additions record the same analytics names and differ only in the
            // entity type carried by the navigation args.
            AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_add_cow", "go_to_add_cow");
            AppServices.AnalyticBizModelProvider.TrackView("new_cow");
            var args = new AddEntityModelArgs(entityType);
            return AppServices.NavigationService.NavigateToView(ViewModelType.AddCowViewModel,args);
        }

        #endregion
        #region Culled List

        /// <summary>
        /// As after adding, the list reloads on return, so animals taken out of the culled list show.
        /// </summary>
        private Task NavigateToCulledList() {
            NeedToRefesh = true;
            // Unlike AddAnimal, this event also passes IsFinishingEntity with the tracked data.
            AppServices.AnalyticBizModelProvider.TrackEvent("navitgate_to_culled_list", "go_to_culled_list", IsFinishingEntity);
            return AppServices.NavigationService.NavigateToView(ViewModelType.CulledListViewModel);
        }

        #endregion
    }
}
