/*
 * Loads a breeding group and the farm's sire list, shows one AddBullWrapper row per assigned bull,
 * and saves the rows' sires as the group's bull ids. Each row gets callbacks that toggle its
 * action menu, remove the row, open the new-sire or sire-list screen, fill its sire search from
 * the shared sire list, and re-check Save when its sire changes. The group's other fields are
 * copied unchanged into the edit model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.AddEntity.Group
{
    /// <summary>
    /// Edits the bulls of a breeding group (the report row's Edit or AddBull action; EntityId is
    /// the group). AddBull opens with one empty bull row to fill in. Save is enabled when every
    /// bull row has a sire.
    /// </summary>
    [Versioning(ViewModelType.AddBullViewModel, "1.0")]
    public class AddBullViewModel : BaseAddEntityViewModel
    {
        private GroupCardBreedingModel _group;
        /// <summary>
        /// This list is filled only in Initialize. Every row's sire search is built from it,
        /// including rows added later.
        /// </summary>
        private List<SireModel> _sires = new List<SireModel>();
        private ICommand _addBullCommand;

        public ObservableCollection<AddBullWrapper> Bulls { get; } = new ObservableCollection<AddBullWrapper>();

        public ICommand AddBullCommand => _addBullCommand ?? (_addBullCommand = new MvxCommand(() => AddBull(null)));

        public override async Task Initialize()
        {
            // A missing EntityId requests group 0. A null result leaves _group null, which keeps
            // Save disabled.
            var groupResult = await AppServices.DataService.GetGroupDetailsBreeding(NavigationParameter.EntityId ?? 0, false);
            _group = groupResult?.Data;
            _sires = (await AppServices.DataService.GetAllSireLists())?.Data?.Result ?? new List<SireModel>();
            Title = _group?.GroupName;
            foreach (var bull in _group?.AssignedBulls ?? new List<SireModel>())
                AddBull(bull);
            // The Male entity type marks the AddBull action: one empty row is added after the
            // existing bulls.
            if (NavigationParameter.EntityType == EntityTypes.Male)
                AddBull(null);
            ValidSaveCommand();
        }

        private void AddBull(SireModel sire)
        {
            // Removing a row re-checks Save, because deleting the only row without a sire can
            // enable it.
            Bulls.Add(new AddBullWrapper(sire, TextSource,
                w => w.MoreActionListVisible = !w.MoreActionListVisible,
                w => { Bulls.Remove(w); ValidSaveCommand(); },
                w => AppServices.NavigationService.NavigateToView(ViewModelType.NewSireViewModel),
                w => AppServices.NavigationService.NavigateToView(ViewModelType.ManageSireListViewModel),
                InitSireSearch,
                (w, s) => ValidSaveCommand()));
            ValidSaveCommand();
        }

        private void InitSireSearch(AutoCompleteSearchModel<SireModel> search, SireModel sire)
        {
            // The whole sire list is offered before anything is typed.
            search.ShowAllOnEmptyText = true;
            search.SuggestionsList = SearchHelper.GetSearchSuggestions(_sires, s => s.DisplayInfo);
            // The row's current sire is preselected by Id, so a sire missing from the loaded list
            // stays unselected.
            if (sire != null)
                search.SelectModel(s => s.Id == sire.Id);
        }

        protected override Task OnCloseCommand(bool sendAnalytic)
        {
            if (sendAnalytic)
                AppServices.AnalyticBizModelProvider.TrackEvent("add_bull", "cancel", NavigationParameter.IsFinishingEnity);
            return AppServices.NavigationService.CloseViewModel(this);
        }

        protected override async Task OnSaveCommand()
        {
            try
            {
                IsLoading = true;
                // _group is used without a null check. Save is enabled only when _group is set.
                var model = new GroupEditBreedingModel
                {
                    Id = _group.Id,
                    GroupNumber = _group.GroupNumber,
                    GroupName = _group.GroupName,
                    BranchName = _group.BranchName,
                    HeatIndexThreshold = _group.HeatIndexThreshold,
                    BullIds = Bulls.Select(b => b.Bull.Id).Distinct().ToList()
                };
                var res = await AppServices.DataService.EditGroupBreeding(model);
                if (res is null)
                    return;
                if (res.HasError)
                {
                    // For this route, the failures are read from the "Result" property of the
                    // error body.
                    SetErrorMessage(JsonHelper.DeSerializerResponse<ErrorModelResult>(res.ErrorMessage, "Result"));
                    return;
                }
                AppServices.NotifyUserProvider.ShowDone();
                // Passing false means a successful save records only the "save" event.
                await OnCloseCommand(false);
            }
            catch (System.Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
                // Tracked after every attempt, whether it succeeded or failed.
                AppServices.AnalyticBizModelProvider.TrackEvent("add_bull", "save", NavigationParameter.IsFinishingEnity);
            }
        }

        protected override void ValidSaveCommand()
        {
            // All is true when there are no rows, so a loaded group with every row removed can
            // save an empty bull list.
            IsSaveCommandEnabeld = _group != null && Bulls.All(b => b.Bull != null);
        }
    }
}
