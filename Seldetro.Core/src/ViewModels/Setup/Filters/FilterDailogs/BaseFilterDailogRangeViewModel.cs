using Seldetro.Core.Models.Enums;
using System.Collections.Generic;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    /// <summary>
    /// Base of the dialogs with a condition and one value, or two values for the range conditions.
    /// </summary>
    public abstract class BaseFilterDailogRangeViewModel : BaseFilterDailogViewModel
    {
        protected BaseFilterDailogRangeViewModel()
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

        /// <summary>
        /// Saves the keys of the values given and their shown texts. A range needs both values;
        /// one without them is saved as no selection.
        /// </summary>
        protected void SaveValues(List<string> keys, List<string> values)
        {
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
    }
}
