/*
 * Collects an optional culling reason and submits a culling event through SendEventAction.
 * Initialize runs the base setup, then requests CullingEventMetaDataModel through GetMetaData.
 * SetMetaData turns the metadata's reasons into picker items and always puts a placeholder entry
 * with a null Model first. Saving while the placeholder is selected sends the event with a null
 * ReasonId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.CullingActionViewModel, "1.0")]
    public class CullingActionViewModel : ActionBaseViewModel
    {
        private List<SelectItemModel<DynamicLocalizationModelValueId>> _culledReasonItemsSource;

        public List<SelectItemModel<DynamicLocalizationModelValueId>> CulledReasonItemsSource
        {
            get => _culledReasonItemsSource;
            set => SetProperty(ref _culledReasonItemsSource, value);
        }

        private SelectItemModel<DynamicLocalizationModelValueId> _culledReasonSelectedItem;

        public SelectItemModel<DynamicLocalizationModelValueId> CulledReasonSelectedItem
        {
            get => _culledReasonSelectedItem;
            set => SetProperty(ref _culledReasonSelectedItem, value);
        }

        protected override async Task OnSaveCommand()
        {
            // Stays null when nothing is selected or when the placeholder is selected, because the
            // placeholder's Model is null.
            DynamicLocalizationModelValueId reason = null;
            if (CulledReasonSelectedItem?.Model != null)
            {
                // Copies Value and Id into a new instance instead of passing the picker's own
                // model object on with the event.
                reason = new DynamicLocalizationModelValueId
                {
                    Value = CulledReasonSelectedItem.Model.Value,
                    Id = CulledReasonSelectedItem.Model.Id
                };
            }

            var culling = new CullingEventModel
            {
                Type = Models.Enums.EventType.Culling,
                ReasonId = reason
            };

            await SendEventAction(culling);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetMetaData<CullingEventMetaDataModel>();
        }

        /// <summary>
        /// When res is not culling metadata, or its CullingReasons is null, the list ends up
        /// holding only the placeholder. For example, two reasons produce three items, with the
        /// placeholder at index 0.
        /// </summary>
        protected override void SetMetaData<T>(T res)
        {
            if (res is CullingEventMetaDataModel metaData && metaData.CullingReasons != null)
            {
                CulledReasonItemsSource = SearchHelper.GetSelectItemsSource(metaData.CullingReasons,
                        (model) => model.Value.DisplayValue)
                    .ToList();
            }
            else
            {
                CulledReasonItemsSource = new List<SelectItemModel<DynamicLocalizationModelValueId>>();
            }

            // Insert needs a concrete List, which is why the helper's result is passed through
            // ToList above.
            CulledReasonItemsSource.Insert(0, new SelectItemModel<DynamicLocalizationModelValueId>
            {
                Index = -1,
                Caption = TextSource["EventActionView_SelectCulledReason"],
                Model = null
            });
            // Selects the placeholder. The list is never empty at this point, so FirstOrDefault
            // does not return null here.
            CulledReasonSelectedItem = CulledReasonItemsSource.FirstOrDefault();
        }
    }
}
