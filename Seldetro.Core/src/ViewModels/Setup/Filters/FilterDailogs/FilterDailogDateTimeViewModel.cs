/*
 * Turns one or two picked dates into filter keys and display texts. The FilterType given to the
 * constructor decides the picker: Date gives a date-only picker, any other type date and time. On
 * save each date adds a key and a formatted text at the same index, and both lists go to the range
 * base's SaveValues. An end date is used only when HasTwoValues is set and a start date exists.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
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
    public class FilterDailogDateTimeViewModel : BaseFilterDailogRangeViewModel
    {
        private readonly FilterType _filterType;
        private DatePickerDisplayMode _dateTimeMode;
        private DateTime? _startDate;
        private DateTime? _endDate;

        public FilterDailogDateTimeViewModel(FilterType filterType)
        {
            _filterType = filterType;
            DateTimeMode = filterType == FilterType.Date ? DatePickerDisplayMode.DateOnly : DatePickerDisplayMode.Default;
        }

        public override FilterType PropertyType => _filterType;

        public DatePickerDisplayMode DateTimeMode
        {
            get { return _dateTimeMode; }
            set { SetProperty(ref _dateTimeMode, value); }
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

            // With no start date both lists stay empty, even when an end date is set, and
            // SaveValues gets two empty lists.
            if (StartDate.HasValue)
            {
                AddDate(StartDate.Value, keys, values);

                // For a single-value condition only the start date is saved, even when EndDate
                // holds a value.
                if (HasTwoValues && EndDate.HasValue)
                {
                    AddDate(EndDate.Value, keys, values);
                }
            }

            SaveValues(keys, values);
        }

        private void AddDate(DateTime date, List<string> keys, List<string> values)
        {
            // A date-only filter compares whole days.
            var value = DateTimeMode == DatePickerDisplayMode.DateOnly ? date.Date : date;
            // The key and its display text are added together, so both lists stay the same length
            // and keep the same order.
            keys.Add(EpochDateTimeConverter.ConvertDateTimeToUnixTime(value).ToString());
            // The text follows the picker mode: the provider's date format, or the fixed
            // dd/MM/yyyy HH:mm pattern.
            values.Add(DateTimeMode == DatePickerDisplayMode.DateOnly
                ? AppServices.DateTimeProvider.GetDateFormatted(value)
                : AppServices.DateTimeProvider.GetDateTimeFormatted(value, "dd/MM/yyyy HH:mm"));
        }
    }
}
