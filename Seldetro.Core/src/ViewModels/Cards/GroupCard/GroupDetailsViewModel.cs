/*
 * Shows the details tab of a group card and edits its assigned sires. RefreshGroupDetails loads
 * the group for the parent card's entity id into GroupDetails. UpDateControls then turns it into
 * summary strings and a fresh list of property wrappers on a background task. Each sire wrapper
 * opens a yes/no dialog whose callback removes the sire and calls SaveDetailsAsync, which sends
 * the whole breeding group with the remaining sire ids. A successful save reloads the parent card
 * and rebuilds the wrappers, and _lastSaveSucceeded carries the outcome back to the dialog
 * callback so a rejected removal can be undone.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group.Breeding;
using Seldetro.Core.Models.Group.Finishing;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.General;
using Seldetro.Core.ViewModels.Properties;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Cards.GroupCard
{
    [Versioning(ViewModelType.GroupDetailsViewModel, "1.0")]
    public class GroupDetailsViewModel : BaseViewModel<InitParams>, IViewModelWithDialog
    {
        /// <summary>
        /// Parent card that supplies the entity id to load, the finishing flag used for analytics
        /// and IsBreedingEntity, and GetEntityInfo, which is awaited after a successful save.
        /// </summary>
        private readonly GroupCardViewModel _parentGroupCard;
        private ObservableCollection<PropertyWrapperBase> _propertyWrappers;
        private string _totalAnimalsValue;
        private string _percentagePregnantValue;
        private string _averageLactationNumber;
        private string _averageDaysPregnant;
        private string _averageDIMAgeTitle;
        private string _averageDIMAge;
        private BaseGroupCardModel _groupDetails;
        private bool _isBreedingEntity;
        private bool _disabledView;
        private bool _resetView;
        private IDialogViewModel _currentDialogViewModel;
        /// <summary>
        /// Outcome of the most recent SaveDetailsAsync. It is cleared at the start and set only
        /// when the server returns SucessWithData, so offline, non-breeding and rejected saves all
        /// leave it false.
        /// </summary>
        private bool _lastSaveSucceeded;

        public GroupDetailsViewModel(GroupCardViewModel parentGroupCard)
        {
            _parentGroupCard = parentGroupCard;
            // Starts with an empty collection so bindings have a non-null source before the first
            // refresh.
            PropertyWrappers = new ObservableCollection<PropertyWrapperBase>();
        }

        public ObservableCollection<PropertyWrapperBase> PropertyWrappers
        {
            get => _propertyWrappers;
            set => SetProperty(ref _propertyWrappers, value);
        }

        /// <summary>
        /// Animal count text kept for composing TotalAnimalsValue; it is a plain auto-property and
        /// raises no change notification.
        /// </summary>
        public string NumberOfEntities { get; private set; }

        public string TotalAnimalsValue
        {
            get => _totalAnimalsValue;
            set => SetProperty(ref _totalAnimalsValue, value);
        }

        public string PercentagePregnantValue
        {
            get => _percentagePregnantValue;
            set => SetProperty(ref _percentagePregnantValue, value);
        }

        public string AverageLactationNumber
        {
            get => _averageLactationNumber;
            set => SetProperty(ref _averageLactationNumber, value);
        }

        public string AverageDaysPregnant
        {
            get => _averageDaysPregnant;
            set => SetProperty(ref _averageDaysPregnant, value);
        }

        public string AverageDIMAgeTitle
        {
            get => _averageDIMAgeTitle;
            set => SetProperty(ref _averageDIMAgeTitle, value);
        }

        public string AverageDIMAge
        {
            get => _averageDIMAge;
            set => SetProperty(ref _averageDIMAge, value);
        }

        public BaseGroupCardModel GroupDetails
        {
            get => _groupDetails;
            set => SetProperty(ref _groupDetails, value);
        }

        public bool IsBreedingEntity
        {
            get => _isBreedingEntity;
            set => SetProperty(ref _isBreedingEntity, value);
        }

        public bool DisabledView
        {
            get => _disabledView;
            set => SetProperty(ref _disabledView, value);
        }

        public bool ResetView
        {
            get => _resetView;
            // Unlike the other properties, this raises PropertyChanged on every assignment, even
            // when the value is unchanged. That lets RefreshGroupDetails signal a reset by setting
            // true on each call.
            set
            {
                _resetView = value;
                RaisePropertyChanged(() => ResetView);
            }
        }

        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        /// <summary>
        /// Runs on the thread pool and reads GroupDetails without a null check, so GroupDetails
        /// must be set first; both callers await it only after a successful load or save. The bound
        /// properties are therefore assigned from a background thread.
        /// </summary>
        private Task UpDateControls()
        {
            return Task.Run(() =>
                            {
                                var groupName = DetailsHelper.InitProperty<PropertyTextWrapper>("GroupDetailsView_GroupName", "GroupName");
                                groupName.SaveAction = w => SaveDetails(w);
                                // The setter callback writes edits back into GroupDetails, which
                                // is what SaveDetailsAsync reads when it builds the edit model.
                                groupName.SetValue(GroupDetails.GroupName, s => { GroupDetails.GroupName = s; });
                                groupName.IsEditable = false;

                                var groupNumber = DetailsHelper.InitProperty<PropertyNumericWrapper>("GroupDetailsView_GroupNumber", "GroupNumber");
                                groupNumber.SaveAction = w => SaveDetails(w);
                                groupNumber.SetValue(GroupDetails.GroupNumber, s => { GroupDetails.GroupNumber = (int)s; });
                                groupNumber.IsNumeric = NumericType.Intger;
                                groupNumber.IsEditable = false;

                                // Summaries depend on the runtime model type. For a breeding group
                                // of 120 animals with TotalRenrevelTag 118 and PercentagePregnant
                                // 45, TotalAnimalsValue becomes "120 (118)" and
                                // PercentagePregnantValue becomes "45%". Finishing groups set only
                                // the total and the age fields, leaving the pregnancy and
                                // lactation fields as they were. Any other type clears the
                                // summaries and returns before PropertyWrappers is replaced, so
                                // the previous wrappers stay.
                                switch (GroupDetails)
                                {
                                    case GroupCardBreedingModel breedingGroup:
                                        NumberOfEntities = breedingGroup.NumberOfAnimals.ToString();
                                        TotalAnimalsValue = string.Format("{0} ({1})", NumberOfEntities, breedingGroup.TotalRenrevelTag);
                                        PercentagePregnantValue = $"{breedingGroup.PercentagePregnant}%";
                                        AverageLactationNumber = breedingGroup.AverageLactationNumber.ToString();
                                        AverageDaysPregnant = breedingGroup.AverageDaysPregnant.ToString();
                                        // The shared AverageDIMAge slot gets a different title per
                                        // group kind: breeding groups show AverageDIMAge,
                                        // finishing groups show AverageAgeOrEntry.
                                        AverageDIMAgeTitle = TextSource["GroupDetailsView_DimAge"];
                                        AverageDIMAge = breedingGroup.AverageDIMAge.ToString();
                                        break;
                                    case GroupCardFinsihginModel finshingGroup:
                                        NumberOfEntities = finshingGroup.NumberOfAnimals.ToString();
                                        TotalAnimalsValue = string.Format("{0} ({1})", NumberOfEntities, finshingGroup.TotalRenrevelTag);
                                        AverageDIMAgeTitle = TextSource["GroupDetailsView_AgeEnter"];
                                        AverageDIMAge = finshingGroup.AverageAgeOrEntry.ToString();
                                        break;
                                    default:
                                        ResetProperties();
                                        return;
                                }

                                var propertyList = new List<PropertyWrapperBase>
                                                   {
                                                       groupName,
                                                       groupNumber
                                                   };

                                if (GroupDetails?.AssignedBulls != null)
                                {
                                    foreach (var assignedBull in GroupDetails?.AssignedBulls)
                                    {
                                        // One wrapper per assigned sire. Its SaveAction does not
                                        // save directly but opens a confirmation dialog, and the
                                        // wrapper is editable only for users who are not
                                        // view-only.
                                        var bullProperty = DetailsHelper.InitProperty<PropertyImageWrapper<SireModel>>("Bull", "Bull");

                                        bullProperty.DisplayValue = assignedBull.Name;
                                        bullProperty.Data = assignedBull;
                                        bullProperty.IsEditable = !IsViewOnlyUser;
                                        bullProperty.ImagePath = "remove";

                                        bullProperty.SaveAction = w =>
                                                                  {
                                                                      // The sire comes from the wrapper's Data. If the
                                                                      // cast fails or no assigned sire has the same Id,
                                                                      // nothing is removed, but the save below still sends
                                                                      // the current list.
                                                                      var bull = (w as PropertyImageWrapper<SireModel>)?.Data;

                                                                      CurrentDialogViewModel = new YesNoDialogViewModel(async () =>
                                                                                                                        {
                                                                                                                            var bullToDelete = GroupDetails.AssignedBulls.FirstOrDefault(b => b.Id == bull?.Id);

                                                                                                                            // Keeps a reference to the list the sire is removed
                                                                                                                            // from, so the restore below goes back into that
                                                                                                                            // same list object even after UpDateControls has
                                                                                                                            // run.
                                                                                                                            var assignedBulls = GroupDetails.AssignedBulls;
                                                                                                                            var bullIndex = -1;

                                                                                                                            if (bullToDelete != null)
                                                                                                                            {
                                                                                                                                // The index is taken before removal so a restore
                                                                                                                                // puts the sire back in its old position.
                                                                                                                                bullIndex = assignedBulls.IndexOf(bullToDelete);
                                                                                                                                GroupDetails.AssignedBulls.Remove(bullToDelete);
                                                                                                                            }

                                                                                                                            // The custom analytic replaces the default
                                                                                                                            // group_edit_details event. The await returns only
                                                                                                                            // after the whole save has finished, including any
                                                                                                                            // reload and rebuild.
                                                                                                                            await SaveDetailsAsync(w,
                                                                                                                                                    customAnalytic: () => AppServices.AnalyticBizModelProvider.TrackEvent("group_card",
                                                                                                                                                                                                                          "remove_bull_click",
                                                                                                                                                                                                                          "remove_bull_from_group",
                                                                                                                                                                                                                          _parentGroupCard.IsFinishingEntity));

                                                                                                                            // Puts the sire back when the server did not accept the change.
                                                                                                                            if (!_lastSaveSucceeded && bullToDelete != null && !assignedBulls.Contains(bullToDelete))
                                                                                                                            {
                                                                                                                                // The position is clamped to the list's current
                                                                                                                                // size, so a sire taken from index 3 is inserted at
                                                                                                                                // 2, the end, if the list now holds only 2 items.
                                                                                                                                assignedBulls.Insert(Math.Max(0, Math.Min(bullIndex, assignedBulls.Count)), bullToDelete);
                                                                                                                            }
                                                                                                                        })
                                                                                      {
                                                                                          DialogTitle = TextSource["RemovingBullDialog_Title"],
                                                                                          DialogText = TextSource["RemovingBullTextDialog_Message"],
                                                                                          DialogSecondText = TextSource["RemovingBullSecondTextDialog_Message"],
                                                                                          YesButtonColor = "#1999D6",
                                                                                          NoButtonColor = "#2978A0",
                                                                                          DialogTextColor = "#1999D6",
                                                                                      };
                                                                  };
                                        propertyList.Add(bullProperty);
                                    }
                                }

                                // Must be called only once as it triggers OnCollectionChanged and in turn causes a view-rebind
                                PropertyWrappers = new ObservableCollection<PropertyWrapperBase>(propertyList);
                            });
        }

        private void SaveDetails(PropertyWrapperBase property, Action customAnalytic = null)
        {
            // Synchronous entry point for the wrapper SaveActions. The save is started and not
            // awaited, so the caller continues at once; errors are handled inside
            // SaveDetailsAsync.
            SaveDetailsAsync(property, customAnalytic: customAnalytic).SafeFireAndForget();
        }

        /// <summary>
        /// Sends the current GroupDetails to the server and reports the result. Only the success
        /// branch sets _lastSaveSucceeded and refreshes. Every path, including the early offline
        /// return and exceptions, clears IsLoading in finally.
        /// </summary>
        private async Task SaveDetailsAsync(PropertyWrapperBase property, Action customAnalytic)
        {
            try
            {
                IsLoading = true;

                // Cleared before any early exit, so an offline attempt counts as a failure and the
                // sire removal callback restores the sire.
                _lastSaveSucceeded = false;

                if (!CrossConnectivity.Current.IsConnected)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"],
                                                             TextSource["NewtWorkErrorView_NoInternet"]);
                    return;
                }

                // Stays null for any group that is not a breeding model. The result handling below
                // is then skipped entirely: there are no analytics and no message, and
                // _lastSaveSucceeded stays false.
                IWebResult updateResult = null;

                // Currently we only support editing of Breeding groups. If/when we add support for editing Finishing groups,
                // this needs to be extended to include that as well. Not needed for now however.
                if (GroupDetails is GroupCardBreedingModel breedingGroup)
                {
                    // The edit model carries the whole group state, not just the changed field.
                    // BullIds is null when AssignedBulls is null, and otherwise lists every
                    // remaining sire id.
                    var groupEditModel = new GroupEditBreedingModel()
                    {
                        Id = breedingGroup.Id,
                        GroupNumber = breedingGroup.GroupNumber,
                        GroupName = breedingGroup.GroupName,
                        HeatIndexThreshold = breedingGroup.HeatIndexThreshold,
                        BranchName = breedingGroup.BranchName,
                        BullIds = GroupDetails?.AssignedBulls?.Select(a => a.Id)?.ToList()
                    };

                    updateResult = await AppServices.DataService.EditGroupBreeding(groupEditModel);
                }

                if (updateResult != null)
                {
                    // Analytics fire whenever the server answered, whether or not the edit
                    // succeeded; the default event is keyed by the edited property's Key.
                    if (customAnalytic == null)
                    {
                        AppServices.AnalyticBizModelProvider.TrackEvent("group_edit_details",
                                                                        property.Key,
                                                                        isCoexistEntity: _parentGroupCard.IsFinishingEntity);
                    }
                    else
                    {
                        customAnalytic?.Invoke();
                    }

                    if (updateResult.SucessWithData)
                    {
                        // Set before the refresh awaits, so if GetEntityInfo or UpDateControls
                        // throws afterwards, the save still counts as accepted and a removed sire
                        // is not put back.
                        _lastSaveSucceeded = true;

                        // Wait for it to finish so the group name updates
                        await _parentGroupCard.GetEntityInfo();

                        await UpDateControls();

                        AppServices.NotifyUserProvider.ShowDone();
                    }
                    else
                    {
                        // A server error message is shown through ErrorHelper with the property's
                        // title; without one, a generic internal-server-error text is shown
                        // instead.
                        if (!string.IsNullOrEmpty(updateResult.ErrorMessage))
                        {
                            ErrorHelper.ShowGroupError(updateResult.ErrorMessage, property.DisplayTitle);
                        }
                        else
                        {
                            AppServices.NotifyUserProvider.ShowError(TextSource["General_InternalServerError"],
                                                                     property.DisplayTitle);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, and the property's CancelCommand is
                // executed.
                AppServices.LogService.HandleException(ex);
                property.CancelCommand.Execute(null);
            }
            finally
            {
                IsLoading = false;
            }
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            // Drops any dialog still set when the view is left.
            CurrentDialogViewModel = null;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ClearProperty();
        }

        /// <summary>
        /// Default groups and view-only users are never editable; otherwise the caller's default
        /// applies.
        /// </summary>
        private bool GetIsEditable(bool defaultValue)
        {
            if (GroupDetails.IsDefaultGroup || IsViewOnlyUser)
            {
                return false;
            }

            return defaultValue;
        }

        /// <summary>
        /// Disposes every current wrapper and returns at once when the collection is null. The
        /// collection itself is left as it is.
        /// </summary>
        private void ClearProperty()
        {
            if (PropertyWrappers == null)
            {
                return;
            }

            foreach (var cow in PropertyWrappers)
            {
                cow.Dispose();
            }
        }

        /// <summary>
        /// Loads details through the breeding endpoint for both group kinds, and UpDateControls
        /// then branches on the runtime type of the returned model. There is no catch, so
        /// exceptions reach the caller after finally has run.
        /// </summary>
        public async Task RefreshGroupDetails()
        {
            try
            {
                IsBreedingEntity = !_parentGroupCard.IsFinishingEntity;

                IsLoading = true;
                ResetView = true;
                var result = await AppServices.DataService.GetGroupDetailsBreeding(_parentGroupCard.EntityId, true);

                // On failure GroupDetails keeps its previous value, so the last loaded details
                // stay on screen.
                if (result.SucessWithData)
                {
                    GroupDetails = result.Data;

                    await UpDateControls();
                }
            }
            finally
            {
                // Runs even when the fetch throws. DisabledView is true only while no details have
                // ever been loaded.
                DisabledView = GroupDetails == null;
                IsLoading = false;
            }
        }

        private void ResetProperties()
        {
            // Clears the six summary strings to empty; NumberOfEntities and PropertyWrappers are
            // untouched.
            TotalAnimalsValue = string.Empty;
            PercentagePregnantValue = string.Empty;
            AverageLactationNumber = string.Empty;
            AverageDaysPregnant = string.Empty;
            AverageDIMAgeTitle = string.Empty;
            AverageDIMAge = string.Empty;
        }

        /// <summary>
        /// Builds selectable branch items from the breeding metadata: a branch value X becomes Key
        /// "X" with Value TextSource["Enum_Branch_X"]. When the result data, its GroupMetadata or
        /// the Branches list is null, an empty list is turned into the select source.
        /// </summary>
        private async Task<List<SelectItemModel<KeyValueModel<string, string>>>> BuildCollections()
        {
            var branchesSourceList = new List<KeyValueModel<string, string>>();
            var breedingMetaDataResult = await AppServices.DataService.GetGroupBreedingMetaData();
            var branchesSource = breedingMetaDataResult.Data?.GroupMetadata?.Branches;

            if (branchesSource == null)
            {
                return SearchHelper.GetSelectItemsSource(branchesSourceList, grp => grp.Value);
            }

            branchesSourceList.AddRange(branchesSource.Select(breedingModelBranch => new KeyValueModel<string, string>
                                                                                     {
                                                                                         Key = breedingModelBranch.ToString(),
                                                                                         Value = TextSource[$"Enum_{nameof(Branch)}_{breedingModelBranch}"]
                                                                                     }));

            return SearchHelper.GetSelectItemsSource(branchesSourceList, grp => grp.Value);
        }
    }
}
