/*
 * Turns the checked rows of a check list into a filter result. On save it gathers the keys and
 * titles of the selected non-default rows and builds two strings: a quoted, comma-separated key
 * string and a plain comma-separated title string. It stores the keys and both strings in the base
 * dialog's SelectedKeys, DisplayKey and DisplayValue, then lets the base save pass the dialog to
 * SaveAction.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Reports.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Seldetro.Core.ViewModels.Setup.Filters.FilterDailogs
{
    [Versioning(ViewModelType.FilterDailogCheckListViewModel, "1.0")]
    public class FilterDailogCheckListViewModel : BaseFilterDailogViewModel
    {
        public override FilterType PropertyType => FilterType.CheckList;

        private List<FilterCheckListItem> _items;

        public List<FilterCheckListItem> Items
        {
            get { return _items; }
            set { SetProperty(ref _items, value); }
        }

        public override void OnSave()
        {
            //Create the "Key" String as SQL sentence
            var keySB = new StringBuilder();

            var valuesSB = new StringBuilder();

            var keyList = new List<string>();

            // Default rows, such as a select-all row, are left out. With nothing selected, the key
            // list and both strings end up empty.
            var selectedItems = Items?.Where(i => !i.IsDefualt && i.IsSelected)?.ToList();

            if (selectedItems.IsNotNullOrEmpty())
            {
                for (int i = 0; i < selectedItems.Count; i++)
                {
                    //For saving on model
                    keyList.Add(selectedItems[i].Key);

                    //Create the SQL look like string
                    // 'keyItem1','keyItem2','keyItem3',..., keyItem10
                    keySB.Append("'" + selectedItems[i].Key?.Replace("'", "''") + "'");

                    //display the user as well
                    valuesSB.Append(selectedItems[i].Title ?? string.Empty);

                    // Commas go only between entries. Example: selected keys A and O'B with titles
                    // X and Y give DisplayKey 'A','O''B' and DisplayValue X,Y.
                    if (i < selectedItems.Count - 1)
                    {
                        keySB.Append(",");
                        valuesSB.Append(",");
                    }
                }
            }

            SelectedKeys = keyList;
            DisplayKey = keySB.ToString();
            DisplayValue = valuesSB.ToString();
            
            base.OnSave();
        }
    }
}
