using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports.Enums;
using System.Collections.Generic;
using System.Globalization;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    /// <summary>
    /// A number dialog: a condition and one value, or two values for the range conditions.
    /// </summary>
    [Versioning(ViewModelType.FilterDailogNumericViewModel, "1.0")]
    public class FilterDailogNumericViewModel : BaseFilterDailogViewModel
    {
        public override FilterType PropertyType => FilterType.Numeric;

        private double? _fromValue;
        private double? _toValue;

        public FilterDailogNumericViewModel()
        {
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

        public List<FilterCondition> Conditions { get; }

        /// <summary>
        /// The range conditions show the second value.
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

            if (FromValue.HasValue)
            {
                keys.Add(FromValue.Value.ToString(CultureInfo.InvariantCulture));

                if (HasTwoValues && ToValue.HasValue)
                {
                    keys.Add(ToValue.Value.ToString(CultureInfo.InvariantCulture));
                }
            }

            // A range needs both bounds; one without them is saved as no selection.
            if (HasTwoValues && keys.Count < 2)
            {
                keys.Clear();
            }

            SelectedKeys = keys;
            DisplayKey = string.Join(",", keys);
            DisplayValue = string.Join(" - ", keys);

            base.OnSave();
        }
    }
}
