using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;

namespace Seldetro.Core.Helpers
{
    /// <summary>
    /// Builds select and suggestion lists and filters them by a typed search term.
    /// </summary>
    public static class SearchHelper
    {
        /// <summary>
        /// Number of trailing characters of an animal's name or alias matched in third-party
        /// search, the same as AutoCompleteSearchModel uses.
        /// </summary>
        private const int ThirdPartyEndingLength = 5;

        /// <summary>
        /// One item per model, in list order, captioned by the selector and indexed from 0. A null
        /// list gives an empty list.
        /// </summary>
        public static List<SelectItemModel<TModel>> GetSelectItemsSource<TModel>(this IEnumerable<TModel> models, Func<TModel, string> caption)
        {
            return (models ?? Enumerable.Empty<TModel>())
                .Select((model, index) => new SelectItemModel<TModel>
                {
                    Model = model,
                    Caption = caption(model),
                    Index = index
                })
                .ToList();
        }

        public static List<SelectItemModel<TModel>> GetSearchSuggestions<TModel>(this IEnumerable<TModel> models, Func<TModel, string> caption)
        {
            return models.GetSelectItemsSource(caption);
        }

        /// <summary>
        /// Items whose caption starts with or contains the text, ignoring case. An empty text
        /// gives every item when showAllOnEmptyText is set and none otherwise.
        /// </summary>
        public static List<SelectItemModel<T>> SearchSuggestions<T>(string text, List<SelectItemModel<T>> suggestions, SearchMode mode, bool showAllOnEmptyText)
        {
            if (suggestions == null)
            {
                return new List<SelectItemModel<T>>();
            }

            if (string.IsNullOrEmpty(text))
            {
                return showAllOnEmptyText ? suggestions.ToList() : new List<SelectItemModel<T>>();
            }

            return suggestions.Where(item => IsMatch(item.Caption, text, mode)).ToList();
        }

        /// <summary>
        /// Entities whose name, alias or RFID tag number contains the text, ignoring case. An empty
        /// text gives no entities.
        /// </summary>
        public static List<SearchEntity> GetRelevantEntities(List<SearchEntity> entities, string text)
        {
            if (entities == null || string.IsNullOrEmpty(text))
            {
                return new List<SearchEntity>();
            }

            return entities.Where(entity => IsMatch(entity.EntityName?.DisplayValue, text, SearchMode.Contains)
                                             || IsMatch(entity.EntityAlias, text, SearchMode.Contains)
                                             || IsMatch(entity.EntityRfidTagNumber, text, SearchMode.Contains))
                           .ToList();
        }

        /// <summary>
        /// Like GetRelevantEntities, but animals match on the last five characters of their name
        /// or alias, because third-party animal ids carry a herd prefix.
        /// </summary>
        public static List<SearchEntity> GetRelevantEntitiesForThirdParty(List<SearchEntity> entities, string text)
        {
            if (entities == null || string.IsNullOrEmpty(text))
            {
                return new List<SearchEntity>();
            }

            return entities.Where(entity => entity.IsAnimal
                                                ? IsMatch(entity.EntityName?.DisplayValue.GetEnding(ThirdPartyEndingLength), text, SearchMode.Contains)
                                                  || IsMatch(entity.EntityAlias.GetEnding(ThirdPartyEndingLength), text, SearchMode.Contains)
                                                : IsMatch(entity.EntityName?.DisplayValue, text, SearchMode.Contains)
                                                  || IsMatch(entity.EntityAlias, text, SearchMode.Contains))
                           .ToList();
        }

        /// <summary>
        /// The drawable name of an entity type's icon; empty for types without one.
        /// </summary>
        public static string GetIconForEntity(EntityTypes entityType)
        {
            switch (entityType)
            {
                case EntityTypes.Cow:
                    return AppConsts.IconVectors.Cow;
                case EntityTypes.Male:
                    return AppConsts.IconVectors.Male;
                case EntityTypes.YoungStock:
                    return AppConsts.IconVectors.YoungStock;
                case EntityTypes.Group:
                case EntityTypes.Branch:
                    return AppConsts.IconVectors.Group;
                case EntityTypes.Tag:
                    return AppConsts.IconVectors.UnassignedTag;
                case EntityTypes.NonPairedMilkingPoint:
                case EntityTypes.PairedMilkingPoint:
                    return AppConsts.IconVectors.Milking;
                default:
                    return string.Empty;
            }
        }

        private static bool IsMatch(string value, string text, SearchMode mode)
        {
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            return mode == SearchMode.StartWith
                ? value.StartsWith(text, StringComparison.OrdinalIgnoreCase)
                : value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
