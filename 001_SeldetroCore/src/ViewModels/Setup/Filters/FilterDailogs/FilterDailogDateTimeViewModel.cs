using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports.Enums;
using System;
using System.Collections.Generic;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    /// <summary>
    /// A date (or date and time) dialog: a condition and one date, or a start and an end date for
    /// the range conditions. Dates are saved as Unix time in seconds.
    /// </summary>
    [Versioning(ViewModelType.FilterDailogDateTimeViewModel, "1.0")]
    public class FilterDailogDateTimeViewModel : BaseFilterDailogViewModel
    {
        private readonly FilterType _filterType;
        private DatePickerDisplayMode _dateTimeMode;
        private DateTime? _startDate;
        private DateTime? _endDate;

        public FilterDailogDateTimeViewModel(FilterType filterType)
        {
            _filterType = filterType;
            DateTimeMode = filterType == FilterType.Date ? DatePickerDisplayMode.DateOnly : DatePickerDisplayMode.Default;
            HasCondition = true;
            Conditions = new List<FilterCondition>
            {
                FilterCondition.Equal,
                FilterCondition.NotEqual,
                FilterCondition.GreaterThan,
                FilterCondition.LessThan,
                FilterCondition.Between,
                FilterCondition.NotBetween
            };
            SelectedCondition = FilterCondition.Equal;
        }

        public override FilterType PropertyType => _filterType;

        public DatePickerDisplayMode DateTimeMode
        {
            get { return _dateTimeMode; }
            set { SetProperty(ref _dateTimeMode, value); }
        }

        public List<FilterCondition> Conditions { get; }

        /// <summary>
        /// The range conditions show the end date.
        /// </summary>
        public FilterCondition SelectedCondition
        {
            get { return FilterCondition; }
            set
            {
                FilterCondition = value;
                HasTwoValues = value == FilterCondition.Between || value == FilterCondition.NotBetween;
                RaisePropertyChanged(() => SelectedCondition);
            }
        }

        public DateTime? StartDate
        {
            get { return _startDate; }
            set { SetProperty(ref _startDate, value); }
        }

        public DateTime? EndDate
        {
            get { return _endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        public override void OnSave()
        {
            var keys = new List<string>();
            var values = new List<string>();

            if (StartDate.HasValue)
            {
                AddDate(StartDate.Value, keys, values);

                if (HasTwoValues && EndDate.HasValue)
                {
                    AddDate(EndDate.Value, keys, values);
                }
            }

            // A range needs both dates; one without them is saved as no selection.
            if (HasTwoValues && keys.Count < 2)
            {
                keys.Clear();
                values.Clear();
            }

            SelectedKeys = keys;
            DisplayKey = string.Join(",", keys);
            DisplayValue = string.Join(" - ", values);

            base.OnSave();
        }

        private void AddDate(DateTime date, List<string> keys, List<string> values)
        {
            // A date-only filter compares whole days.
            var value = DateTimeMode == DatePickerDisplayMode.DateOnly ? date.Date : date;
            keys.Add(EpochDateTimeConverter.ConvertDateTimeToUnixTime(value).ToString());
            values.Add(DateTimeMode == DatePickerDisplayMode.DateOnly
                ? AppServices.DateTimeProvider.GetDateFormatted(value)
                : AppServices.DateTimeProvider.GetDateTimeFormatted(value, "dd/MM/yyyy HH:mm"));
        }
    }
}
