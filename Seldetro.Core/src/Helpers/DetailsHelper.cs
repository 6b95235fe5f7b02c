/*
 * Turns detail entries from JSON into editable UI property wrappers. ConvertPropertyWrapper reads
 * the entry's "Type" field, deserializes the entry into the matching detail model and dispatches
 * to one Init method per type. Each Init method picks a wrapper kind (text, numeric, date, select
 * or autocomplete search) and wires a callback that writes user edits back into that same detail
 * model. Select and autocomplete wrappers take their option lists from AnimalInfoMetaDataModel,
 * looked up by the name held in the detail's Metadata string. BuildProperty gives each wrapper its
 * localization keys and Key from the DetailName, and ConvertPropertyWrapper finally attaches the
 * detail, save action and editability.
 */
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Details;
using Seldetro.Core.Models.Details.AnimalDetailModels;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.ViewModels.Properties;
using MvvmCross;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Seldetro.Core.Helpers
{
    public static class DetailsHelper
    {
        /// <summary>
        /// Closes an open generic wrapper type over `type` at runtime, e.g.
        /// PropertySearchWrapper&lt;&gt; with SireModel gives
        /// PropertySearchWrapper&lt;SireModel&gt;; the constructed type needs a parameterless
        /// constructor for Activator.CreateInstance, and callers cast the result back to the closed
        /// type.
        /// </summary>
        public static PropertyWrapperBase InitProperty(Type genericClass, Type type, DetailName detailName, NumericType isNumeric = NumericType.None)
        {
            var constructed = genericClass.MakeGenericType(type);
            var p = (PropertyWrapperBase)Activator.CreateInstance(constructed);
            BuildProperty(p, detailName, isNumeric);
            return p;
        }

        public static T InitProperty<T>(DetailName detailName, NumericType isNumeric = NumericType.None) where T : PropertyWrapperBase, new()
        {
            var p = new T();
            BuildProperty(p, detailName, isNumeric);
            return p;
        }

        /// <summary>
        /// Unlike the DetailName overloads, the title and key are used verbatim, no hint key is
        /// derived and no numeric type is set.
        /// </summary>
        public static T InitProperty<T>(string title, string key, string hint = null) where T : PropertyWrapperBase, new()
        {
            var p = new T
            {
                Hint = hint,
                Key = key
            };
            p.SetTitleKey(title);
            return p;
        }

        /// <summary>
        /// All keys come from the enum member name: DetailName.Sex gives title key
        /// "DetailsView_Sex", hint "DetailsView_SexHint" and Key "Sex".
        /// </summary>
        private static void BuildProperty(PropertyWrapperBase property, DetailName detailName, NumericType isNumeric)
        {
            property.SetTitleKey($"DetailsView_{detailName}");
            property.Hint = $"DetailsView_{detailName}Hint";
            property.Key = detailName.ToString();
            // A PropertyNumericWrapper always gets the passed numeric type, even None; other
            // wrappers are touched only when a numeric type is actually requested.
            if (property is PropertyNumericWrapper || isNumeric != NumericType.None)
            {
                property.IsNumeric = isNumeric;
            }
        }

        /// <summary>
        /// Returns null when the type is unrecognized or when the matching Init method gets no
        /// model; in both cases no save action is wired.
        /// </summary>
        public static PropertyWrapperBase ConvertPropertyWrapper(JObject jsonObject, Action<PropertyWrapperBase> saveDetails, AnimalInfoMetaDataModel infoMetadata)
        {
            // The parse is case-insensitive and its success flag is discarded, so an unparsable
            // "Type" leaves default(DetailValueType), which the switch handles like any other
            // value.
            _ = Enum.TryParse<DetailValueType>(jsonObject["Type"].ToString(), true, out DetailValueType detailValueType);
            PropertyWrapperBase prop;
            AnimalDetailModel animalDetailModel;
            // Every case keeps the deserialized model in animalDetailModel so it can be attached
            // to the wrapper after the switch.
            switch (detailValueType)
            {
                case DetailValueType.String:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailString>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitStringProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.DynamicLocalizationModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailDynamicLocalizationModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitDetailDynamicLocalizationModelProperty(animalDetailModels);
                        break;
                    }
                case DetailValueType.Long:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailLong>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitLongProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.TagModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailTagModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitTagProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.GroupMetaDataModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailGroupModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitGroupProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.DamModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailDamModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitDamProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.SireModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailSireModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitSireProperty(infoMetadata, animalDetailModels);
                        break;
                    }
                case DetailValueType.Integer:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailInteger>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitIntegerProperty(animalDetailModels);
                        break;
                    }
                case DetailValueType.AnimalDetailsWeightModel:
                    {
                        var animalDetailModels = JsonHelper.TryGetObject<DetailWeightModel>(jsonObject);
                        animalDetailModel = animalDetailModels;
                        prop = InitWeightProperty(animalDetailModels);
                        break;
                    }
                // Unknown detail types are reported through the ILogService resolved from the IoC
                // container and produce no wrapper.
                default:
                    {
                        var loggerService = Mvx.IoCProvider.Resolve<ILogService>();
                        loggerService.LogInfoAndBreak("Missing Detail Value Type");
                        return null;
                    }
            }

            // The detail, the save callback and the model's IsEditable flag are attached only when
            // both a wrapper and a model exist.
            if (prop != null && animalDetailModel != null)
            {
                prop.Detail = animalDetailModel;
                prop.SaveAction = saveDetails;
                prop.IsEditable = animalDetailModel.IsEditable;
            }

            return prop;
        }

        /// <summary>
        /// In this overload setList receives the chosen model object itself. It loads the option
        /// list from metadata, turns each model into suggestion text, preselects the matching
        /// model, binds the search model to the wrapper and then sets the displayed text.
        /// </summary>
        private static PropertySearchWrapper<TModel> InitAutoCompleteControl<TModel>(AnimalInfoMetaDataModel infoMetadata, DetailName name, string valueStr, string metadataStr, Func<TModel, string> suggestionsList, Func<TModel, bool> selectModel, Action<TModel> setList, bool isAnimals, NumericType isNumeric) where TModel : class
        {
            var p = (PropertySearchWrapper<TModel>)InitProperty(typeof(PropertySearchWrapper<>), typeof(TModel), name, isNumeric);

            var autoCompleteSearch = new AutoCompleteSearchModel<TModel>(isAnimals);
            // A missing metadata list becomes an empty list, so later steps never see null.
            var list = JsonHelper.GetPropValue<AnimalInfoMetaDataModel, List<TModel>>(infoMetadata, metadataStr) ?? new List<TModel>();
            if (suggestionsList != null)
            {
                autoCompleteSearch.SuggestionsList = SearchHelper.GetSearchSuggestions(list, suggestionsList);
            }
            if (selectModel != null)
            {
                autoCompleteSearch.SelectModel(selectModel);
            }

            if (setList != null)
            {
                p.SetList(autoCompleteSearch, setList);
            }

            // The display text is set last, after the list binding.
            p.SetValue(valueStr);
            return p;
        }

        /// <summary>
        /// In this overload setList receives typed text rather than a model, and
        /// updateSuggestionsList may change the loaded list before suggestions are built.
        /// </summary>
        private static PropertySearchWrapper<TModel> InitAutoCompleteControl<TModel>(AnimalInfoMetaDataModel infoMetadata, DetailName name, string valueStr, string metadataStr, Func<TModel, string> suggestionsList, Func<TModel, bool> selectModel, Action<string> setList, Action<List<TModel>> updateSuggestionsList, bool isAnimals, NumericType isNumeric) where TModel : class
        {
            var p = (PropertySearchWrapper<TModel>)InitProperty(typeof(PropertySearchWrapper<>), typeof(TModel), name, isNumeric);

            var autoCompleteSearch = new AutoCompleteSearchModel<TModel>(isAnimals);
            var list = JsonHelper.GetPropValue<AnimalInfoMetaDataModel, List<TModel>>(infoMetadata, metadataStr) ?? new List<TModel>();
            // This has to run before GetSearchSuggestions, otherwise entries added here, such as
            // the current value, would not appear among the suggestions.
            if (updateSuggestionsList != null)
            {
                updateSuggestionsList.Invoke(list);
            }

            if (suggestionsList != null)
            {
                autoCompleteSearch.SuggestionsList = SearchHelper.GetSearchSuggestions(list, suggestionsList);
            }

            if (selectModel != null)
            {
                autoCompleteSearch.SelectModel(selectModel);
            }

            if (setList != null)
            {
                p.SetList(autoCompleteSearch, setList);
            }

            p.SetValue(valueStr);
            return p;
        }

        /// <summary>
        /// Sires are shown by Name, preselected by matching Id against the current value, and a
        /// choice replaces the whole Value with the picked model.
        /// </summary>
        private static PropertyWrapperBase InitSireProperty(AnimalInfoMetaDataModel infoMetadata, DetailSireModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }
            return InitAutoCompleteControl<SireModel>(
                infoMetadata: infoMetadata,
                name: animalDetailModel.Name,
                valueStr: animalDetailModel.Value?.Name,
                metadataStr: animalDetailModel.Metadata,
                suggestionsList: model => model.Name,
                selectModel: model => model.Id == animalDetailModel.Value?.Id,
                setList: model => animalDetailModel.Value = model,
                isAnimals: false,
                isNumeric: NumericType.None);

        }

        /// <summary>
        /// Same wiring as sires: display by Name, preselect by Id, and a choice replaces Value with
        /// the picked model.
        /// </summary>
        private static PropertyWrapperBase InitDamProperty(AnimalInfoMetaDataModel infoMetadata, DetailDamModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }
            return InitAutoCompleteControl<DamModel>(
                  infoMetadata: infoMetadata,
                  name: animalDetailModel.Name,
                  valueStr: animalDetailModel.Value?.Name,
                  metadataStr: animalDetailModel.Metadata,
                  suggestionsList: model => model.Name,
                  selectModel: model => model.Id == animalDetailModel.Value?.Id,
                  setList: model => animalDetailModel.Value = model,
                  isAnimals: false,
                  isNumeric: NumericType.None);

        }

        private static PropertyWrapperBase InitGroupProperty(AnimalInfoMetaDataModel infoMetadata, DetailGroupModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }
            // Groups use a fixed select list instead of autocomplete, and the option text is each
            // group's Name.
            var p = (PropertySelectWrapper<GroupsMetaDataModel>)InitProperty(typeof(PropertySelectWrapper<>), typeof(GroupsMetaDataModel), animalDetailModel.Name);

            var list = JsonHelper.GetPropValue<AnimalInfoMetaDataModel, List<GroupsMetaDataModel>>(infoMetadata, animalDetailModel.Metadata);
            // Without a metadata list no options are bound, but the current value's name is still
            // shown below.
            if (list != null)
            {
                var pp = SearchHelper.GetSelectItemsSource(list, s => s.Name);
                // The preselection is the group whose Id matches the current Value, or, when there
                // is no Value, the first group flagged IsDefault; it is null when nothing matches.
                var selectedValue = animalDetailModel.Value != null
                     ? pp.FirstOrDefault(g => g.Model.Id == animalDetailModel.Value.Id)
                     : pp.FirstOrDefault(g => g.Model.IsDefault);
                p.SetList(pp, selectedValue, m => animalDetailModel.Value = m);
            }

            // The text comes from Value alone, so it is null whenever Value is null, even if a
            // default group was preselected.
            p.SetValue(animalDetailModel.Value?.Name);
            return p;
        }
        private static PropertyWrapperBase InitTagProperty(AnimalInfoMetaDataModel infoMetadata, DetailTagModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }
            // Only the RenrevelTag detail gets integer input; other tag details take free text.
            var numericType = animalDetailModel.Name == DetailName.RenrevelTag ? NumericType.Intger : NumericType.None;

            // Suggestions and display use TagNumber. A typed entry replaces Value with a new
            // TagModel that carries only that TagNumber.
            return InitAutoCompleteControl<TagModel>(
                  infoMetadata: infoMetadata,
                  name: animalDetailModel.Name,
                  valueStr: animalDetailModel.Value?.TagNumber,
                  metadataStr: animalDetailModel.Metadata,
                  suggestionsList: model => model.TagNumber,
                  selectModel: model => model.Id == animalDetailModel.Value?.Id,
                  setList: model => { animalDetailModel.Value = new TagModel { TagNumber = model }; },
                  updateSuggestionsList: list =>
                  {
                      // The current tag is added to the option list so that its number is offered
                      // among the suggestions; nothing is added when there is no tag.
                      if (animalDetailModel.Value != null)
                      {
                          list.Add(animalDetailModel.Value);
                      }
                  },
                  isAnimals: false,
                  isNumeric: numericType);
        }

        private static PropertyWrapperBase InitLongProperty(AnimalInfoMetaDataModel infoMetadata, DetailLong animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }

            // Long details are edited as dates. Edits write straight back into Value.
            var p = InitProperty<PropertyDateWrapper>(animalDetailModel.Name, NumericType.None);
            p.SetValue(animalDetailModel.Value, s => animalDetailModel.Value = s);
            // The min/max limits come from a DateResult in metadata; when it is missing, both
            // limits are passed as null.
            var dateResult = JsonHelper.GetPropValue<AnimalInfoMetaDataModel, DateResult>(infoMetadata, animalDetailModel.Metadata);
            p.SetMaxMinDate(dateResult?.MaxDate, dateResult?.MinDate);
            return p;
        }

        private static PropertyWrapperBase InitDetailDynamicLocalizationModelProperty(DetailDynamicLocalizationModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }
            string valueStr = null;
            // Only Sex and Branch are localized. A parsed value becomes the text key "Enum_<enum
            // type name>_<member>", and any other detail name leaves valueStr null, so the field
            // starts empty.
            switch (animalDetailModel.Name)
            {
                case DetailName.Sex:
                    if (Enum.TryParse<Sex>(animalDetailModel.Value.Value, out var sex))
                    {
                        valueStr = AppServices.GetIocDependcy<ILocalizationService>().TextSource[$"Enum_{typeof(Sex).Name}_{sex}"];
                    }
                    break;
                case DetailName.Branch:
                    if (Enum.TryParse<Branch>(animalDetailModel.Value.Value, out var branch))
                    {
                        valueStr = AppServices.GetIocDependcy<ILocalizationService>().TextSource[$"Enum_{typeof(Branch).Name}_{branch}"];
                    }
                    break;
            }
            var p = InitProperty<PropertyTextWrapper>(animalDetailModel.Name, NumericType.None);
            // Edits go into the nested Value.Value, and an empty string is stored as null.
            p.SetValue(valueStr, newValue => animalDetailModel.Value.Value = string.IsNullOrEmpty(newValue) ? null : newValue);
            return p;
        }

        private static PropertyWrapperBase InitStringProperty(AnimalInfoMetaDataModel infoMetadata, DetailString animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }

            var valueStr = animalDetailModel.Value;
            // Details with EditType.Text become plain text fields. Every other edit type becomes
            // an integer-input autocomplete over a list of strings.
            if (animalDetailModel.EditType == EditType.Text)
            {
                var p = InitProperty<PropertyTextWrapper>(animalDetailModel.Name, NumericType.None);
                switch (animalDetailModel.Name)
                {
                    case DetailName.Sex:
                        // Here the text key is built from the raw stored string rather than from
                        // the parsed enum member.
                        if (Enum.TryParse<Sex>(valueStr, out _))
                        {
                            valueStr = AppServices.GetIocDependcy<ILocalizationService>().TextSource[$"Enum_{typeof(Sex).Name}_{valueStr}"];
                        }
                        break;
                    case DetailName.Branch:
                        if (Enum.TryParse<Branch>(valueStr, out _))
                        {
                            valueStr = AppServices.GetIocDependcy<ILocalizationService>().TextSource[$"Enum_{typeof(Branch).Name}_{valueStr}"];
                        }
                        break;
                    case DetailName.AnimalName:
                        // Animal names are limited to 15 characters in the text field.
                        p.MaxLength = 15;
                        break;
                }
                // Cleared text is stored as null rather than as an empty string.
                p.SetValue(valueStr, newValue => animalDetailModel.Value = string.IsNullOrEmpty(newValue) ? null : newValue);
                return p;
            }
            // The strings are their own suggestion text. The preselection is the entry equal to
            // the current value, and typed text is stored directly as the new Value.
            return InitAutoCompleteControl<string>(
                  infoMetadata: infoMetadata,
                  name: animalDetailModel.Name,
                  valueStr: valueStr,
                  metadataStr: animalDetailModel.Metadata,
                  suggestionsList: model => model,
                  selectModel: model => model == animalDetailModel.Value,
                  setList: model => animalDetailModel.Value = model,
                  updateSuggestionsList: list =>
                  {
                      // A null or empty current value is not added to the options.
                      if (!string.IsNullOrEmpty(animalDetailModel.Value))
                      {
                          list.Add(animalDetailModel.Value);
                      }
                  },
                  isAnimals: true,
                  isNumeric: NumericType.Intger);
        }

        private static PropertyWrapperBase InitWeightProperty(DetailWeightModel animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }

            // Weights are shown in pounds or kilograms depending on EventsHelper.IsLbsWeight(); a
            // missing weight in that unit is shown as 0.
            var p = InitProperty<PropertyNumericWrapper>(animalDetailModel.Name, NumericType.Double);
            var weightValue = EventsHelper.IsLbsWeight() ? animalDetailModel.Value.WeightValueLBS.GetValueOrDefault() : animalDetailModel.Value.WeightValueKG.GetValueOrDefault();
            // Every edit is converted by EventsHelper.WeightByRegion into both kg and lbs, and
            // both are stored, so the two units stay in step whichever one the user sees.
            p.SetValue(weightValue, newWeight =>
             {
                 var (weightKG, weightLBS) = EventsHelper.WeightByRegion(newWeight);
                 animalDetailModel.Value.WeightValueKG = weightKG;
                 animalDetailModel.Value.WeightValueLBS = weightLBS;
             });
            return p;
        }

        private static PropertyWrapperBase InitIntegerProperty(DetailInteger animalDetailModel)
        {
            if (animalDetailModel == null)
            {
                return null;
            }

            var p = InitProperty<PropertyNumericWrapper>(animalDetailModel.Name, NumericType.Intger);
            // A missing integer is shown as 0. Edited values are narrowed with an explicit (int)
            // cast before they are stored.
            p.SetValue(animalDetailModel.Value.GetValueOrDefault(), s =>
            {
                animalDetailModel.Value = (int)s;
            });
            return p;
        }
    }
}
