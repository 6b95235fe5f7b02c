/*
 * Turns one raw report cell into the text and icon that a report view binds to. A caller fills
 * Data, ColumnType, MobileMetaType and ColumnNameKey, then calls SetData. SetData translates the
 * column title and passes the raw value through a converter chosen by ColumnType. The mobile meta
 * type can then add a suffix, swap the text for a duration, or pick a trend icon. Translations
 * come from TextSourceValueConverter, and date formatting comes from an IDateTimeProvider resolved
 * from the MvvmCross container each time it is needed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.SortingGate;
using MvvmCross;
using MvvmCross.ViewModels;
using Enum = System.Enum;
using Newtonsoft.Json.Linq;

namespace Seldetro.Core.Models.Reports
{
    /// <summary>
    /// Properties backed by SetProperty raise change notification when their value changes.
    /// ColorName, ColumnNameKey, ColumnKey, RowColor and IconName are plain auto-properties.
    /// </summary>
    public class ReportCellDataContext : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// When a String cell has this data key, ConvertToString reads the value as a
        /// sorting-reason object instead of plain text.
        /// </summary>
        private const string SortingReasonKey = "SortingReasonCalculation";
        private float _width;

        public float Width
        {
            get => _width;

            set => SetProperty(ref _width, value);
        }

        private KeyValuePair<string,object> _data;
        /// <summary>
        /// The key is the cell's column key and the value is the raw cell content. Every converter
        /// below reads this value.
        /// </summary>
        public KeyValuePair<string, object> Data
        {
            get => _data;

            set => SetProperty(ref _data, value);
        }


        public string ColorName { get; set; }

        public string ColumnNameKey { get; set; }

        private Seldetro.Core.Enums.ReportType _reportDisplayType;
        public Seldetro.Core.Enums.ReportType ReportDisplayType
        {
            get => _reportDisplayType;

            set => SetProperty(ref _reportDisplayType, value);
        }

        private ReportColumnType _columnType;
        public ReportColumnType ColumnType
        {
            get => _columnType;

            set => SetProperty(ref _columnType, value);
        }

        private MobileColumnMetaType? _mobileMetaType;

        public MobileColumnMetaType? MobileMetaType
        {
            get => _mobileMetaType;
            set => SetProperty(ref _mobileMetaType, value);
        }

        public string ColumnKey { get; set; }

        public bool RowColor { get; set; }

        private string _displayTitle;
        public string DisplayTitle
        {
            get => _displayTitle;

            set => SetProperty(ref _displayTitle, value);
        }

        private string _displayValue;
        public string DisplayValue
        {
            get => _displayValue;

            set => SetProperty(ref _displayValue, value);
        }

        public string IconName { get; set; }

        /// <summary>
        /// Reads ColumnType, MobileMetaType, ColumnNameKey and Data, so all of them must be set
        /// before this call. For HiddenRef and Action columns DisplayTitle is not touched and keeps
        /// whatever it held.
        /// </summary>
        public void SetData()
        {
            if (ColumnType != ReportColumnType.HiddenRef && ColumnType != ReportColumnType.Action)
            {
                DisplayTitle = GetTranslation(ColumnNameKey);
            }

            DisplayValue = GetFormattedDisplayValue();
        }

        private string GetFormattedDisplayValue()
        {
            // A null value shows "-" for every column type and skips all meta handling, so no
            // suffix is added and no trend icon is set.
            if (_data.Value == null)
            {
                return "-";
            }

            // This raw text is the result for Integer and for any column type without a case
            // below.
            string returnValue = _data.Value.ToString();
            switch (ColumnType)
            {
                case ReportColumnType.Double:
                    returnValue = ConvertToDouble();
                    break;

                case ReportColumnType.Boolean:
                    returnValue = ConvertToBool();
                    break;

                case ReportColumnType.DateTime:
                    // The value is a seconds count, and the date provider formats it with the
                    // pattern "MMM dd, HH:mm".
                    returnValue = ConvertToDateTime(date => Mvx.IoCProvider.Resolve<IDateTimeProvider>().GetDateTimeFormatted(date, "MMM dd, HH:mm"));
                    break;

                case ReportColumnType.Date:
                    returnValue = ConvertToDateTime(date => Mvx.IoCProvider.Resolve<IDateTimeProvider>().GetDateFormatted(date));
                    break;
                case ReportColumnType.Time:
                    returnValue = ConvertToDateTime(date => Mvx.IoCProvider.Resolve<IDateTimeProvider>().GetTimeFormatted(date));
                    break;

                case ReportColumnType.Localization:
                    returnValue = ConvertToLocalization();
                    break;

                case ReportColumnType.DynamicLocalization:
                    // Shows the Value of whatever ReportHelper.GetLocalizationName returns for the
                    // raw string.
                    returnValue = ReportHelper.GetLocalizationName(_data.Value?.ToString()).Value;
                    break;

                case ReportColumnType.AnimalsToInspectReasons:
                    returnValue = ConvertToAnimalsToInspect();
                    break;
                case ReportColumnType.String:
                    returnValue = ConvertToString();
                    break;
            }

            // Meta handling runs after the type conversion, so it works on the converted text. For
            // example, an Integer cell of 50 with Percent becomes "50" followed by the translation
            // of "Report_Precent".
            if (MobileMetaType != null)
            {
                switch (MobileMetaType)
                {
                    case MobileColumnMetaType.Trend:
                        // Trend leaves the text unchanged and only sets IconName.
                        GetTrandIcon();
                        break;
                    case MobileColumnMetaType.Percent:
                        returnValue += GetTranslation("Report_Precent");
                        break;
                    case MobileColumnMetaType.Duration:
                        // Duration replaces the converted text only for DateTime and Integer
                        // columns; other types keep their text.
                        if (ColumnType == ReportColumnType.DateTime)
                        {
                            returnValue = GetDateTimeDuration();
                        }

                        if (ColumnType == ReportColumnType.Integer)
                        {
                            returnValue = ConvertToIntDuration();
                        }
                        break;
                }
            }

            return returnValue;
        }

        private string GetDateTimeDuration()
        {
            // A value that is zero or does not parse as a long gives null, so the cell shows an
            // empty value rather than "-".
            if (_data.Value != null && long.TryParse(_data.Value.ToString(), out long time) && time != 0)
            {
                return ReportHelper.GetCalcDateReport(EpochDateTimeConverter.DateTimeFromSeconds(time));
            }

            return null;
        }

        private void GetTrandIcon()
        {
            // Enum.TryParse accepts a member name or a number. A number with no matching member
            // still parses and falls to the default "back" icon. Text that does not parse at all
            // leaves IconName unchanged.
            if (_data.Value != null && Enum.TryParse(_data.Value.ToString(), out Trend directionType))
            {
                switch (directionType)
                {
                    case Trend.Increase:
                        IconName = "trend_increase";
                        break;

                    case Trend.Decrease:
                        IconName = "trend_decrease";
                        break;

                    case Trend.StayTheSame:
                        IconName = "trend_no_change";
                        break;

                    default:
                        IconName = "back";
                        break;
                }
            }
        }

        private string ConvertToAnimalsToInspect()
        {
            // The raw value is JSON text. Only MostImportantReport is used, and it is translated
            // as a key; an empty one shows an empty cell.
            AnimalsToInspectReasonsCalculation animalsToInspectReasonsCalculation = JsonHelper.DeSerializerResponse<AnimalsToInspectReasonsCalculation>(_data.Value.ToString());
            if (string.IsNullOrEmpty(animalsToInspectReasonsCalculation.MostImportantReport))
                return string.Empty;

            return GetTranslation(animalsToInspectReasonsCalculation.MostImportantReport);
        }

        private string ConvertToString()
        {
            if (string.IsNullOrEmpty(_data.Value?.ToString())) return string.Empty;
            
            // Any other key shows its text unchanged.
            return !_data.Key.Equals(SortingReasonKey) ? _data.Value.ToString() : ConvertToSortingReason();
        }

        private string ConvertToSortingReason()
        {
            // The value is converted to a JObject and read as a SortingReasonModel. Only its
            // MainReason is shown.
            var reason = JsonHelper.TryGetObject<SortingReasonModel>(JObject.FromObject(_data.Value));
            if (reason == null)
                return string.Empty;
            
            return reason.MainReason;
        }


        private string ConvertToLocalization()
        {
            var value = _data.Value.ToString();

            // An empty string is returned as it is rather than translated.
            if (string.IsNullOrEmpty(value))
                return value;

            return GetTranslation(value);
        }

        private string ConvertToDouble()
        {
            var value = _data.Value.ToString();

            // Parsing always uses en-US rules, so "1,234.567" is accepted. It is rounded away from
            // zero to 1234.57 and then written in the current culture's number format. Text that
            // does not parse is shown unchanged.
            if (!Double.TryParse(value, NumberStyles.Number, new CultureInfo("en-US"), out var doubleValue))
                return value;

            return Math.Round(doubleValue, 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.CurrentCulture);
        }

        private string ConvertToBool()
        {
            var value = _data.Value.ToString();

            // bool.TryParse ignores letter case, so "True" and "false" both become translated
            // Yes_Key or No_Key text. Any other text is shown unchanged.
            if (bool.TryParse(value, out var boolValue))
            {
                return boolValue? GetTranslation("Yes_Key") :  GetTranslation("No_Key");
            }

            return value;
        }

        private string ConvertToDateTime(Func<DateTime, string> formattedFunc)
        {
            var value = string.Empty;

            try
            {
                value = _data.Value.ToString();

                // Non-numeric text is returned without formatting.
                if (!long.TryParse(value, out var secondsValue))
                    return value;

                var dateTimeReport = EpochDateTimeConverter.DateTimeFromSeconds(secondsValue);


                return formattedFunc(dateTimeReport);
            }
            catch (Exception e)
            {
                // A failure in conversion or formatting is logged, and the raw text is shown
                // instead.
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(e);

                return value;
            }
        }

        /// <summary>
        /// The value holds minutes. Example: 90 gives "01:30". The hours include whole days, so
        /// 1500 minutes (1 day 1 hour) shows as "25:00".
        /// </summary>
        private string ConvertToIntDuration()
        {
            var value = _data.Value.ToString();
            
            // Non-integer text is shown unchanged. Math.Abs drops the sign, so -90 also gives
            // "01:30".
            if (!int.TryParse(value, out var intValue))
                return value;

            TimeSpan t = TimeSpan.FromMinutes(intValue);

            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", Math.Abs((long)t.TotalHours), Math.Abs(t.Minutes));
        }
        

        /// <summary>
        /// All translations in this class go through the shared TextSourceValueConverter instance.
        /// </summary>
        private string GetTranslation(string key)
        {
            return TextSourceValueConverter.Instance.GetTranslation(key);
        }
    }
}
