/*
 * Writes the entered numbers as invariant-culture text. So 2.5 is saved as "2.5" even on a device
 * whose locale writes "2,5". The same list is passed as both keys and display values.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Reports.Enums;
using System.Collections.Generic;
using System.Globalization;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    /// <summary>
    /// A number dialog: a condition and one value, or two values for the range conditions.
    /// </summary>
    [Versioning(ViewModelType.FilterDailogNumericViewModel, "1.0")]
    public class FilterDailogNumericViewModel : BaseFilterDailogRangeViewModel
    {
        public override FilterType PropertyType => FilterType.Numeric;

        private double? _fromValue;
        private double? _toValue;

        public double? FromValue
        {
            get { return _fromValue; }
            set { SetProperty(ref _fromValue, value); }
        }

        public double? ToValue
        {
            get { return _toValue; }
            set { SetProperty(ref _toValue, value); }
        }

        public override void OnSave()
        {
            var keys = new List<string>();

            // No From value means an empty filter, and a To value on its own is dropped.
            if (FromValue.HasValue)
            {
                keys.Add(FromValue.Value.ToString(CultureInfo.InvariantCulture));

                if (HasTwoValues && ToValue.HasValue)
                {
                    keys.Add(ToValue.Value.ToString(CultureInfo.InvariantCulture));
                }
            }

            // Because one list serves both roles, the display shows the raw invariant text.
            SaveValues(keys, keys);
        }
    }
}
