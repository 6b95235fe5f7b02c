/*
 * Picks the cell layout for each effect-reason row by the item's runtime type, and uses the layout
 * resource id itself as the view type, so GetItemLayoutId returns its input unchanged.
 */
using System;
using System.Collections.Generic;
using Seldetro.Core.ViewModels.Terminal.MilkingPoint;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace Seldetro.Droid.Views.Frags.Terminal.MilkingPoint
{
    public class MilkingPointEffectTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }

        private readonly Dictionary<Type, int> _itemsTypeDictionary = new Dictionary<Type, int>()
        {
            [typeof(MilkingEffectReasonHeaderViewModel)] = Resource.Layout.cell_milking_effect_reason_header,
            [typeof(MilkingEffectReasonItemViewModel)] = Resource.Layout.cell_milking_effect_reason_item
        };

        public int GetItemViewType(object forItemObject)
        {
            // An item of any other type makes the dictionary indexer throw KeyNotFoundException.
            return _itemsTypeDictionary[forItemObject.GetType()];
        }

        public int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }
    }
}
