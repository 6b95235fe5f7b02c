/*
 * Builds a free-text filter with suggestions. InitSearch replaces the search model with one built
 * from the filter's known values, and OnSave turns the chosen or typed text into the filter's key
 * and display texts. The search model is created in the constructor and replaced by InitSearch.
 * OnSave reads whichever one is current and sets the selected keys and display texts before the
 * base save runs.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    /// <summary>
    /// A free-text dialog that suggests the filter's known values; one value is searched for.
    /// </summary>
    [Versioning(ViewModelType.FilterDailogSearchViewModel, "1.0")]
    public class FilterDailogSearchViewModel : BaseFilterDailogViewModel
    {
        public override FilterType PropertyType => FilterType.Search;

        private AutoCompleteSearchModel<string> _searchModel;

        public AutoCompleteSearchModel<string> SearchModel
        {
            get { return _searchModel; }
            set { SetProperty(ref _searchModel, value); }
        }

        public FilterDailogSearchViewModel()
        {
            // Gives the dialog a model with no suggestions before InitSearch runs.
            SearchModel = new AutoCompleteSearchModel<string>(false);
        }

        /// <summary>
        /// Animal ids are matched from their start, other values anywhere in the text.
        /// </summary>
        public void InitSearch(List<string> values, bool isAnimalId)
        {
            // The bool handed to the model matches the mode chosen just below.
            SearchModel = new AutoCompleteSearchModel<string>(isAnimalId)
            {
                Mode = isAnimalId ? SearchMode.StartWith : SearchMode.Contains,
                SuggestionsList = (values ?? new List<string>())
                    .Where(v => !string.IsNullOrEmpty(v))
                    .Select((v, i) => new SelectItemModel<string> { Caption = v, Index = i, Model = v })
                    .ToList()
            };
        }

        public override void OnSave()
        {
            // A picked suggestion wins over typed text. The ?. chain lets a null model give null,
            // which clears the filter.
            var value = SearchModel?.SelectedItem?.Model ?? SearchModel?.Text;

            if (string.IsNullOrEmpty(value))
            {
                // An empty value clears the filter instead of searching for an empty string.
                SelectedKeys = new List<string>();
                DisplayKey = string.Empty;
                DisplayValue = string.Empty;
            }
            else
            {
                SelectedKeys = new List<string> { value };
                // Single quotes inside are doubled and the whole value is wrapped in quotes, so
                // it's becomes 'it''s'.
                DisplayKey = "'" + value.Replace("'", "''") + "'";
                DisplayValue = value;
            }

            // Runs after SelectedKeys and the display texts are set.
            base.OnSave();
        }
    }
}
