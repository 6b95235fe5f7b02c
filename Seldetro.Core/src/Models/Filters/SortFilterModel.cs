/*
 * Holds the sort and filter state of a report list and derives the texts and flags the UI binds
 * to. BuildOptions fills both option lists from the report columns, carries an incoming filter
 * over and marks the model initialized. Selecting a sort or recomputing filters sets HasSort or
 * HasFilter. Each of those recomputes HasSortOrFilter, which calls ButtonState. ClearOptions
 * resets the selection and, on a hard reset, also empties both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Reports;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Filters
{
    public class SortFilterModel : MvxNotifyPropertyChanged
    {
        #region Members

        SortModel _sortOptionSelected;
        int _filterSelectedCount;
        bool _isVisible;
        bool _hasSort;
        bool _hasFilter;
        bool _hasSortOrFilter;
        bool _enableSort;
        bool _enableFilter;
        string _sortImgPath = "";

        #endregion

        #region Constructor

        public SortFilterModel()
        {
            // Both lists start empty rather than null, which ClearOptions relies on when it clears
            // or walks them.
            SortOptions = new List<SortModel>();
            FilterOptions = new List<FilterModel>();
        }

        #endregion

        #region Properties

        public bool IsInitialized { get; private set; }

        public string Name { get; set; }
        public Action<bool> ButtonState { get; set; }
        public List<SortModel> SortOptions { get; set; }
        public List<FilterModel> FilterOptions { get; set; }
        /// <summary>
        /// Rebuilt on each read from the options whose HasValue is true. It gives an empty list
        /// when FilterOptions is null, so callers never get null.
        /// </summary>
        public List<FilterModel> FilterOptionsSelected => FilterOptions?.Where(f => f.HasValue)?.ToList() ?? new List<FilterModel>();
        public bool HasFilterDefault => FilterOptionsSelected.Any(f => f.IsDefault);

        public SortModel SortOptionSelected
        {
            get => _sortOptionSelected;
            // The field must be assigned first, because the icon name and SortText below both read
            // it. A null selection clears the icon and sets HasSort false.
            set
            {
                SetProperty(ref _sortOptionSelected, value);
                if (_sortOptionSelected != null)
                {
                    SortImgPath = _sortOptionSelected.IsAscending ? "trend_increase" : "trend_decrease";
                }
                else
                {
                    SortImgPath = string.Empty;
                }

                HasSort = !string.IsNullOrEmpty(SortText);
            }
        }

        /// <summary>
        /// Joins the selected filters' paths with " And ". Paths a and b give "a And b", and no
        /// selection gives an empty string.
        /// </summary>
        public string FilterText
        {
            get
            {
                var list = FilterOptionsSelected.Select(f => f.FilterPath).ToList();
                return !list.IsNotNullOrEmpty() ? string.Empty : string.Join(" And ", list);
            }
        }

        /// <summary>
        /// The key prefixed by DescendingPath: key Age descending gives "-Age" and ascending gives
        /// "Age". Empty when nothing is selected.
        /// </summary>
        public string SortText
        {
            get
            {
                var sortPath = string.Empty;
                if (_sortOptionSelected != null)
                {
                    sortPath = _sortOptionSelected.DescendingPath + _sortOptionSelected.Key;
                }
                return sortPath;
            }
        }

        /// <summary>
        /// Always signs the key: Age ascending gives "+Age" and descending gives "-Age". SortText,
        /// by contrast, leaves ascending unsigned.
        /// </summary>
        public string SortTextForSaveModel
        {
            get
            {
                var sortPath = string.Empty;
                if (_sortOptionSelected != null)
                {
                    sortPath = (_sortOptionSelected.IsAscending ? "+" : "-") + _sortOptionSelected.Key;
                }
                return sortPath;
            }
        }

        public int FilterSelectedCount { get => _filterSelectedCount; set => SetProperty(ref _filterSelectedCount, value); }
        public string SortImgPath { get => _sortImgPath; set => SetProperty(ref _sortImgPath, value); }
        public bool IsVisible { get => _isVisible; set => SetProperty(ref _isVisible, value); }

        /// <summary>
        /// HasSort and HasFilter each recompute HasSortOrFilter from both fields on every
        /// assignment.
        /// </summary>
        public bool HasSort
        {
            get => _hasSort;
            set
            {
                SetProperty(ref _hasSort, value);
                HasSortOrFilter = _hasFilter || _hasSort;
            }
        }

        public bool HasFilter
        {
            get => _hasFilter;
            set
            {
                SetProperty(ref _hasFilter, value);
                HasSortOrFilter = _hasFilter || _hasSort;
            }
        }

        public bool HasSortOrFilter
        {
            get => _hasSortOrFilter;
            // ButtonState is called on every assignment, even when the value is unchanged, and
            // before the change notice.
            set
            {
                ButtonState?.Invoke(value);
                SetProperty(ref _hasSortOrFilter, value);
            }
        }

        /// <summary>
        /// Changing either enable flag also raises notices for EnableSortOrFilter and
        /// ShowSortFilterSepertor, which are computed and have no setters.
        /// </summary>
        public bool EnableSort
        {
            get => _enableSort;
            set => SetProperty(ref _enableSort, value, () =>
            {
                RaisePropertyChanged(() => EnableSortOrFilter);
                RaisePropertyChanged(() => ShowSortFilterSepertor);
            });
        }

        public bool EnableFilter
        {
            get => _enableFilter;
            set => SetProperty(ref _enableFilter, value, () =>
            {
                RaisePropertyChanged(() => EnableSortOrFilter);
                RaisePropertyChanged(() => ShowSortFilterSepertor);
            });
        }

        public bool EnableSortOrFilter => _enableSort || _enableFilter;

        public bool ShowSortFilterSepertor => _enableSort && _enableFilter;

        #endregion

        #region Help Methods

        /// <summary>
        /// Counts the selected filters that are not default. Three selected filters with one
        /// default give a count of 2 and HasFilter true.
        /// </summary>
        public bool GetHasFilter()
        {
            var filterText = FilterOptionsSelected?.Where(f => !f.IsDefault).Select(f => f.FilterPath)?.ToList();
            HasFilter = filterText.IsNotNullOrEmpty();
            FilterSelectedCount = filterText?.Count ?? 0;
            return HasFilter;
        }

        /// <summary>
        /// Null or empty columns leave the current options untouched. The enable flags are still
        /// recomputed from the lists held, and the model is still marked initialized.
        /// </summary>
        public void BuildOptions(List<ReportColumnModel> columns, FilterModel currentFilter, bool isDefaultSort, List<RunReportFilterValuesModel> filterValues)
        {
            if (columns.IsNotNullOrEmpty())
            {
                BuildSortOptions(columns, currentFilter, isDefaultSort);
                BuildFilterOptions(columns, filterValues, currentFilter);
            }

            EnableSort = SortOptions.IsNotNullOrEmpty();
            EnableFilter = FilterOptions.IsNotNullOrEmpty();

            IsInitialized = true;
        }

        /// <summary>
        /// Clearing the sort goes through its setter, so the icon and HasSort reset. A hard reset
        /// empties both lists and marks the model uninitialized. Otherwise only non-default filters
        /// lose their selections.
        /// </summary>
        public void ClearOptions(bool hardRest = false)
        {

            SortOptionSelected = null;

            if (hardRest)
            {
                FilterOptions.Clear();
                SortOptions.Clear();
                IsInitialized = false;

            }
            else
            {

                foreach (var filter in FilterOptions.Where(f => !f.IsDefault))
                {
                    filter.FiltersSelected = new List<string>();
                }
            }

            IsVisible = false;
        }

        #endregion

        #region Private Methods

        void BuildSortOptions(List<ReportColumnModel> columns, FilterModel currentFilter, bool isDefaultSort)
        {
            // Keeps only sortable columns and takes captions from the localization text source by
            // column name. A column is ascending only when its Sorting type is exactly "ASC"; a
            // missing Sorting gives descending with no order.
            var localization = AppServices.GetIocDependcy<ILocalizationService>();
            SortOptions = columns.Where(c => c.IsSortingEnable)
                .Select(s => new SortModel
                {
                    Key = s.Key,
                    Caption = localization.TextSource[s.Name],
                    IsAscending = s.Sorting?.Type == "ASC",
                    SortOrder = s.Sorting?.Order,
                    IsDefault = currentFilter != null && currentFilter.Key == s.Key ? currentFilter.IsDefault : default(bool)
                })
                .OrderByDescending(s => s.SortOrder)
                .ToList();


            // Options are ordered by SortOrder descending with null orders last, so orders 1,
            // null, 3 give 3, 1, null. Unless the default sort is requested, the option ordered 3
            // becomes selected.
            if (!isDefaultSort)
            {
                SortOptionSelected = SortOptions.FirstOrDefault(s => s.SortOrder != null);
            }
        }

        void BuildFilterOptions(List<ReportColumnModel> columns, List<RunReportFilterValuesModel> filterValues, FilterModel currentFilter)
        {
            var localization = AppServices.GetIocDependcy<ILocalizationService>();
            FilterOptions = columns.Where(c => c.IsFilterEnable)
                .Select(c =>
                {
                    // FilterValues is the entry whose CalculationName equals the column key, or
                    // null when none matches.
                    var filter = new FilterModel
                    {
                        Key = c.Key,
                        Caption = localization.TextSource[c.Name],
                        FilterType = c.FilterType,
                        FilterValues = filterValues.FirstOrDefault(m => m.CalculationName == c.Key)
                    };

                    // When the incoming filter matches this column, its default flag and
                    // selections are carried onto the new option.
                    if (currentFilter != null && currentFilter.Key == c.Key)
                    {
                        filter.IsDefault = currentFilter.IsDefault;
                        filter.FilterSelectedKeys = currentFilter.FilterSelectedKeys;
                        filter.FilterSelectedValues = currentFilter.FilterSelectedValues;
                        filter.FiltersSelected = currentFilter.FiltersSelected;
                    }

                    return filter;
                }).ToList();


            // An incoming filter whose key matches no filterable column is passed to AddOrUpdate,
            // so it stays among the options.
            if (currentFilter != null
                && !FilterOptions.Any(f => f.Key == currentFilter.Key))
            {
                FilterOptions.AddOrUpdate(currentFilter, f => f.Key == currentFilter.Key);
            }
        }

        #endregion
    }


}
