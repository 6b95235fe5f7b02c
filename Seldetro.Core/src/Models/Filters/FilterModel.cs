/*
 * Holds one report filter's state (key, type, condition, selected keys and values) and keeps a
 * derived FilterPath in step with them. Setting FilterSelectedKeys or FilterCondition recomputes
 * FilterPath through FilterHelper from Key, FilterSelectedKeys, FilterType and FilterCondition, so
 * Key and FilterType must already be set for the path to use them. Setting FiltersSelected updates
 * HasValue, which raises a change notification, and the clear command empties that list.
 */
namespace Seldetro.Core.Models.Filters
{
	using Seldetro.Core.Helpers;
	using Seldetro.Core.Infra.ExtensionMethods;
	using Seldetro.Core.Models.Enums;
	using Seldetro.Core.Models.Reports;
	using Seldetro.Core.Models.Reports.Enums;
	using MvvmCross.Commands;
	using MvvmCross.ViewModels;
	using global::System.Collections.Generic;
	using global::System.Windows.Input;

	public class FilterModel : MvxNotifyPropertyChanged
	{
		#region Fields

		private bool _hasValue;
		private List<string> _filtersSelected;
		private string _filterSelectedKeys;
		private string _filterSelectedValues;
		private FilterCondition _filterCondition;
		private MvxCommand _clearCommand;

		#endregion Fields

		#region Ctor

		public FilterModel() { }

		/// <summary>
		/// FilterType and Key are set before FilterSelectedKeys because the keys setter builds
		/// FilterPath from them; FilterCondition is still its default at that point.
		/// </summary>
		public FilterModel(string key, string value, bool isDefault)
		{
			FilterType = FilterType.CheckList;
			Key = key;
			FilterSelectedKeys = value;
			FiltersSelected = new List<string> { value };
			IsDefault = isDefault;
		}

		/// <summary>
		/// IsDefault is true exactly when valueTranslation is null or empty.
		/// </summary>
		public FilterModel(string key, string value, string valueTranslation) : this(key, value, string.IsNullOrEmpty(valueTranslation))
		{
			FilterSelectedValues = valueTranslation;
		}

		/// <summary>
		/// FiltersSelected and FilterValues are assigned by reference, so the clone shares them
		/// with the source. FilterSelectedKeys and FilterCondition each recompute FilterPath, but
		/// the last assignment overwrites that with the source's FilterPath.
		/// </summary>
		public FilterModel(FilterModel cloneObj)
		{
			IsDefault = cloneObj.IsDefault;
			Key = cloneObj.Key;
			Caption = cloneObj.Caption;
			FilterType = cloneObj.FilterType;
			HasValue = cloneObj.HasValue;
			FiltersSelected = cloneObj.FiltersSelected;
			FilterSelectedKeys = cloneObj.FilterSelectedKeys;
			FilterSelectedValues = cloneObj.FilterSelectedValues;
			FilterValues = cloneObj.FilterValues;
			FilterCondition = cloneObj.FilterCondition;
			FilterPath = cloneObj.FilterPath;
		}

		#endregion Ctor

		#region Properties

		public bool IsDefault { get; set; }
		public string Key { get; set; }
		public string Caption { get; set; }
		public RunReportFilterValuesModel FilterValues { get; set; }
		public FilterType FilterType { get; set; }
		public string FilterPath { get; private set; }
		public bool HasValue
		{
			get => _hasValue;

			set => SetProperty(ref _hasValue, value);
		}

		public List<string> FiltersSelected
		{
			get => _filtersSelected;

			set
			{
				_filtersSelected = value;
				// HasValue is taken from IsNotNullOrEmpty of the new list on every assignment.
				HasValue = _filtersSelected.IsNotNullOrEmpty();
			}
		}

		public string FilterSelectedKeys
		{
			get => _filterSelectedKeys;

			set
			{
				_filterSelectedKeys = value;
				// Recomputed on every set, even when the value has not changed.
				FilterPath = FilterHelper.SetFilterConditionPath(Key, FilterSelectedKeys, FilterType, FilterCondition);
			}
		}

		public string FilterSelectedValues
		{
			get => _filterSelectedValues;

			set => SetProperty(ref _filterSelectedValues, value);
		}

		public FilterCondition FilterCondition
		{
			get => _filterCondition;

			set
			{
				_filterCondition = value;
				FilterPath = FilterHelper.SetFilterConditionPath(Key, FilterSelectedKeys, FilterType, FilterCondition);
			}
		}

		#endregion Properties

		#region Commands

		public global::System.Windows.Input.ICommand ClearCommand
		{
			get
			{
				// Assigns a new empty list rather than clearing the old one, which runs the
				// FiltersSelected setter and so resets HasValue; FilterSelectedKeys and FilterPath
				// are left as they were.
				MvxCommand clearCommand = _clearCommand ?? (_clearCommand = new MvxCommand(() =>
				{
					FiltersSelected = new List<string>();
				}));
				return clearCommand;
			}
		}

		
		#endregion Commands
	}
}
