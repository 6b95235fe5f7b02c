/*
 * Drives the filter screen for one report. Initialize fetches the sort-and-filter model for the
 * navigation key and builds a working list of its non-default filter options. Selecting an entry
 * through FilterSelectedCommand builds a dialog view model matched to that entry's FilterType, and
 * the dialog's SaveAction writes the chosen condition, keys and display strings back onto the
 * selected entry. Applying merges the left-out options back into the working list, makes it the
 * model's filter options and publishes a RefreshMessage. Cancelling publishes a RefreshMessage
 * with false and writes nothing to the model.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Setup.Filters
{
    [Versioning(ViewModelType.FiltersViewModel, "1.0")]
    public class FiltersViewModel : BaseSetupViewModel<InitParamsWithType<ActionEventToolbarParams>>
    {
        private SortFilterModel _sortFilterModel;
        /// <summary>
        /// Replaced on every selection; it holds the dialog for the current entry.
        /// </summary>
        private BaseFilterDailogViewModel _filterDialogViewModel;
        private List<FilterModel> _filterItems;
        /// <summary>
        /// Set only through FilterItemSelected, which also rebuilds the dialog. The SaveAction
        /// closure reads it when the dialog saves.
        /// </summary>
        private FilterModel _filterItemSelected;

        /// <summary>
        /// Gets or sets the filter dialog view model should be shown on MasterDetail.
        /// </summary>
        /// <value>The filter dialog view model.</value>
        public BaseFilterDailogViewModel FilterDialogViewModel
        {
            get { return _filterDialogViewModel; }
            set
            {
                _filterDialogViewModel = value;
                RaisePropertyChanged(() => FilterDialogViewModel);
            }
        }

        /// <summary>
        /// Gets or sets the filter item collection.
        /// </summary>
        /// <value>The filter items.</value>
        public List<FilterModel> FilterItems
        {
            get { return _filterItems; }
            set { SetProperty(ref _filterItems, value); }
        }

        /// <summary>
        /// Gets or sets the filter item selected.
        /// </summary>
        /// <value>The filter item selected.</value>
        public FilterModel FilterItemSelected
        {
            get { return _filterItemSelected; }
            private set
            {
                // The field is assigned before the dialog is built because BuildDialogViewModel
                // reads FilterItemSelected for search filters.
                _filterItemSelected = value;

                //build the Dialog viewmodel for the selected item
                FilterDialogViewModel = BuildDialogViewModel(_filterItemSelected);
            }
        }

        private MvxCommand<FilterModel> _filterSelectedCommand;

        /// <summary>
        /// Fires when filter item is selected.Builds the dialog viewmodel that corresponds to the selected type.
        /// </summary>
        /// <value>The filter selected command.</value>
        public MvxCommand<FilterModel> FilterSelectedCommand => _filterSelectedCommand ?? (_filterSelectedCommand = new MvxCommand<FilterModel>(model =>
                                                                                                                                                        {
                                                                                                                                                            // Selecting any entry, even the one already
                                                                                                                                                            // selected, builds a fresh dialog, so unsaved
                                                                                                                                                            // choices in the previous dialog are dropped.
                                                                                                                                                            FilterItemSelected = model;
                                                                                                                                                        }));

        /// <summary>
        /// Base initialization runs first so NavigationParameter and ToolbarWrapper are ready.
        /// SortViewModel looks up SortFilterCollection with the same navigation key.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            ToolbarWrapper.HasMenu = NavigationParameter.Paramater.HasMenu;
            ToolbarWrapper.HasSavePreferencesButton = NavigationParameter.Paramater.HasSavePreferencesButton;
            ToolbarWrapper.Title = NavigationParameter.StringValue;

            //Get the model form the Repo.if not exist create a new instance
            _sortFilterModel = AppServices.AppRepository.SortFilterCollection.AddOrGet(NavigationParameter.Paramater.Key);

            //Local filter collection to use in dialogs.
            //Clone the model to avoid on going changes while navigating between filters.
            FilterItems = _sortFilterModel.FilterOptions.Where(f => !f.IsDefault).Select(f => new FilterModel(f)).ToList();
        }

        /// <summary>
        /// Example: options F1 (default) and F2 give the working list [F2]. On apply, F1 is
        /// appended because no working entry has its key, giving [F2, F1]. That same list object
        /// then becomes FilterOptions, so later changes to FilterItems also reach the model.
        /// </summary>
        protected override async Task OnApplyWithoutSavingCommand()
        {
            //Adding the default filter options to the new filters
            // which will be the same of current in the View.
            // This happening because we are updating only the Filters which are
            // not default filter options.
            //Must have it because not default filter options,
            // always will come as a new filter option to the View.
            IEnumerable<FilterModel> defaultFilterOptions =
                _sortFilterModel.FilterOptions.Where(f => FilterItems.Exists(cf => cf.Key == f.Key) == false);
            FilterItems.AddRange(defaultFilterOptions);

            //Updates the Report Model Filter options with the new values
            _sortFilterModel.FilterOptions = FilterItems;

            // Published only after FilterOptions is replaced; the base apply runs last.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this));

            await base.OnApplyWithoutSavingCommand();
        }

        protected override async Task OnCancel()
        {
            // The false argument sets this refresh apart from the apply refresh. FilterOptions on
            // the model is left as it was.
            AppServices.MvxMessenger.Publish(new RefreshMessage(this, false));

            await base.OnCancel();
        }

        /// <summary>
        /// Builds the dialog viewmodel that corresponds to the selected type
        /// </summary>
        /// <returns>The dialog view model.</returns>
        /// <param name="filterModel">Filter model.</param>
        private BaseFilterDailogViewModel BuildDialogViewModel(FilterModel filterModel)
        {
            BaseFilterDailogViewModel dialogViewModel = null;

            // A null selection yields no dialog, leaving FilterDialogViewModel null.
            if (filterModel == null)
            {
                return null;
            }

            switch (filterModel.FilterType)
            {
                // Check list: a select-all row comes first, then one row per filter value. Each
                // value row is preselected when FiltersSelected holds that value's DisplayValue.
                case FilterType.CheckList:
                    {
                        var tempDialogVm = new FilterDailogCheckListViewModel
                        {
                            Items = new List<FilterCheckListItem>()
                        };

                        // The handler sets every row, itself included, to the opposite of "all
                        // rows selected". With A, B and select-all all checked, a tap unchecks all
                        // three; if any row is unchecked, a tap checks them all.
                        var selectAllItem = FilterHelper.BuildFilterCheckList(title: TextSource["EventActionView_Select"] + " / " + TextSource["EventActionView_UnSelect"] + " " + TextSource["EventActionView_All"]
                                        , isDefualt: true, selectedHandler: item =>
                                            {
                                                if (tempDialogVm.Items.IsNotNullOrEmpty())
                                                {
                                                    bool allSelected = tempDialogVm.Items.All(i => i.IsSelected);
                                                    tempDialogVm.Items.ForEach(i => i.IsSelected = !allSelected);
                                                }
                                            });

                        tempDialogVm.Items.Add(selectAllItem);

                        // Starts true and turns false at the first unselected value row, then
                        // stays false. With no values, the select-all row starts checked.
                        bool areAllCheckListSelected = true;

                        if (filterModel.IsNotNull() && filterModel.FilterValues.IsNotNull() && filterModel.FilterValues.Values.IsNotNullOrEmpty())
                        {
                            foreach (var item in filterModel.FilterValues.Values)
                            {
                                var checkboxItem = FilterHelper.BuildFilterCheckList(key: item.Key, title: item.Value.Value, isLocalized: item.Value.IsLocalization,
                                                                      calculationName: filterModel.FilterValues?.CalculationName,
                                                                      isSelectedByDefault: filterModel.FiltersSelected.IsNotNullOrEmpty() && filterModel.FiltersSelected.Any(s => s == item.Value.DisplayValue),
                                                                      selectedHandler: (i) =>
                                                                      {
                                                                          // A value row toggles itself, and select-all is then
                                                                          // checked only while no other row is unchecked. For
                                                                          // example, unchecking B in A,B unchecks select-all.
                                                                          i.IsSelected = !i.IsSelected;
                                                                          selectAllItem.IsSelected = !tempDialogVm.Items.Any(checkItem => checkItem.IsSelected == false && checkItem != selectAllItem);
                                                                      });


                                if (areAllCheckListSelected)
                                {
                                    areAllCheckListSelected = checkboxItem.IsSelected;
                                }

                                tempDialogVm.Items.Add(checkboxItem);
                            }
                        }

                        selectAllItem.IsSelected = areAllCheckListSelected;

                        dialogViewModel = tempDialogVm;
                        break;
                    }
                // Boolean: two rows keyed "true" and "false" that act like a radio pair. Tapping a
                // row selects it and clears the other, and tapping the selected row keeps it
                // selected. Each row is preselected when FiltersSelected contains its key string,
                // so both can start selected.
                case FilterType.Boolean:
                    {
                        var tempDialogVm = new FilterDailogCheckListViewModel();
                        tempDialogVm.Items = new List<FilterCheckListItem>
                            {
                                FilterHelper.BuildFilterCheckList(key: "true", title: TextSource["Dailog_Bool_Yes"], calculationName:filterModel.FilterValues?.CalculationName, isSelectedByDefault: filterModel.FiltersSelected.IsNotNullOrEmpty() && filterModel.FiltersSelected.Any(s => s == "true"), selectedHandler: (item) =>
                                {
                                    tempDialogVm.Items.ForEach(i => i.IsSelected = i.Key == item.Key);
                                }),
                                FilterHelper.BuildFilterCheckList(key: "false", title: TextSource["Dailog_Bool_No"], calculationName:filterModel.FilterValues?.CalculationName, isSelectedByDefault: filterModel.FiltersSelected.IsNotNullOrEmpty() && filterModel.FiltersSelected.Any(s => s == "false"),selectedHandler: (item) =>
                                {
                                    tempDialogVm.Items.ForEach(i => i.IsSelected = i.Key == item.Key);
                                })
                            };

                        dialogViewModel = tempDialogVm;
                        break;
                    }
                // Search dialogs are seeded with every value's DisplayValue, and only when values
                // exist. FilterItemSelected is the same entry as filterModel here. The second
                // argument is true only for the entry keyed AnimalIDCalculation.
                case FilterType.Search:
                    {
                        var tempDialogVm = new FilterDailogSearchViewModel();

                        //set the init data
                        if (filterModel.IsNotNull() && filterModel.FilterValues.IsNotNull() && filterModel.FilterValues.Values.IsNotNullOrEmpty())
                        {
                            tempDialogVm.InitSearch(filterModel.FilterValues?.Values?.Select(k => k.Value.DisplayValue).ToList(), FilterItemSelected.Key == "AnimalIDCalculation");
                        }

                        dialogViewModel = tempDialogVm;
                        break;
                    }
                // Numeric, DateTime and Date dialogs are created without seeding from filterModel.
                // DateTime and Date share one dialog type, told apart by the FilterType passed in.
                case FilterType.Numeric:
                    dialogViewModel = new FilterDailogNumericViewModel();
                    break;
                case FilterType.DateTime:
                    dialogViewModel = new FilterDailogDateTimeViewModel(filterModel.FilterType);
                    break;
                case FilterType.Date:
                    dialogViewModel = new FilterDailogDateTimeViewModel(filterModel.FilterType);
                    break;
                // An unknown type is logged and the method returns null, so no SaveAction is
                // attached.
                default:
                    AppServices.LogService.LogInfoAndBreak("Missing FilterType");
                    break;
            }

            if (dialogViewModel != null)
            {
                // Writes onto whichever entry is FilterItemSelected when the dialog saves, not
                // onto filterModel directly. FiltersSelected takes the dialog's SelectedKeys list,
                // and the two display strings are assigned as they are.
                dialogViewModel.SaveAction = vm =>
                {
                    if (vm == null)
                    {
                        return;
                    }
                    
                    FilterItemSelected.FilterCondition = vm.FilterCondition;
                    FilterItemSelected.FiltersSelected = vm.SelectedKeys;
                    FilterItemSelected.FilterSelectedKeys = vm.DisplayKey;
                    FilterItemSelected.FilterSelectedValues = vm.DisplayValue;
                };
            }

            return dialogViewModel;
        }                
    }
}
