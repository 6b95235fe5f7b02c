/*
 * Turns filter settings into condition strings and builds check-list items. SetFilterConditionPath
 * formats a key and its value text into an operator expression. BuildFilterCheckList gets a
 * translation key from GetTranslateKeyFilter to set an item's title when localization is
 * requested.
 */
using System;
using System.Runtime.CompilerServices;
using static Seldetro.Core.Converters.StaticConverters;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;

namespace Seldetro.Core.Helpers
{
    public class FilterHelper
    {
        /// <summary>
        /// Returns null when key or keys is empty. The filter type is checked before the condition,
        /// so CheckList and Search filters ignore filterCondition entirely.
        /// </summary>
        public static string SetFilterConditionPath(string key, string keys, FilterType filterType, FilterCondition filterCondition)
        {
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(keys))
            {
                return null;
            }

            if (filterType == FilterType.CheckList)
            {
                // keys is inserted as given; for example, key "Color" and keys "1,2" give "Color
                // In (1,2)".
                return  $"{key} In ({keys})";
            }

            if (filterType == FilterType.Search)
            {
                return $"{key} Eq {keys}";
            }

            // Only the six listed conditions produce a string; any other condition returns null.
            switch (filterCondition)
            {
                case FilterCondition.Equal:
                    return $"{key} Eq {keys}";
                case FilterCondition.NotEqual:
                    return $"{key} Ne {keys}";
                case FilterCondition.GreaterThan:
                    return $"{key} Gt {keys}";
                case FilterCondition.LessThan:
                    return $"{key} Lt {keys}";
                // The range conditions wrap keys in parentheses; for example, Between with key
                // "Age" and keys "3,7" gives "Age IRn (3,7)".
                case FilterCondition.Between:
                    return $"{key} IRn ({keys})";
                case FilterCondition.NotBetween:
                    return $"{key} ORn ({keys})";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an empty string unless both arguments are non-empty. For example, "North" under
        /// "GroupBranchCalculation" gives "Enum_Branch_North", while an unlisted calculation
        /// returns itemValue unchanged.
        /// </summary>
        public static string GetTranslateKeyFilter(string itemValue, string calculationName)
        {
            var translateKey = string.Empty;

            if (!string.IsNullOrEmpty(itemValue) && !string.IsNullOrEmpty(calculationName))
            {
                switch (calculationName)
                {
                    case "GroupBranchCalculation":
                        translateKey = "Enum_Branch_" + itemValue;
                        break;
                    case "AnimalLactationStatusCalculation":
                    case "LactationStatusCalculation":
                        translateKey = "Enum_LactationStatuses_" + itemValue;
                        break;
                    default:
                        translateKey = itemValue ?? "";
                        break;
                }
            }

            return translateKey;
        }


        public static FilterCheckListItem BuildFilterCheckList(string key = null, string title = null, bool isLocalized = false, string calculationName = null, bool isSelectedByDefault = false, bool isDefualt = false, Action<FilterCheckListItem> selectedHandler = null)
        {
            // Title goes through translation only when isLocalized is set, and the key comes from
            // GetTranslateKeyFilter; otherwise the raw title is stored.
            return new FilterCheckListItem()
            {
                Key = key,
                Title = isLocalized ? TextSourceConverter.GetTranslation(GetTranslateKeyFilter(title, calculationName)) : title,
                IsSelected = isSelectedByDefault,
                IsDefualt = isDefualt,
                OnSelectDelegate = selectedHandler,
            };
        }
    }
}
