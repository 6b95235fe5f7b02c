/*
 * Lets the user pick a destination group for a dry-off event and submits it. Initialize requests
 * DryOffEventMetaDataModel. SetMetaData builds the group items and preselects the group flagged
 * IsDefault. Save is enabled only while an item is selected. OnDestroy clears both the list and
 * the selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.Lactation;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.DryOffActionViewModel, "1.0")]
    public class DryOffActionViewModel : ActionBaseViewModel
    {
        private List<SelectItemModel<GroupsMetaDataModel>> _itemsSource;

        public DryOffActionViewModel()
        {
            // Starts with an empty list so ItemsSource is not null before metadata arrives.
            ItemsSource=new List<SelectItemModel<GroupsMetaDataModel>>();
        }

        public List<SelectItemModel<GroupsMetaDataModel>> ItemsSource
        {
            get => _itemsSource;
            set => SetProperty(ref _itemsSource, value);
        }

        private SelectItemModel<GroupsMetaDataModel> _selectedItem;

        public SelectItemModel<GroupsMetaDataModel> SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Every selection change re-evaluates whether Save is enabled.
                SetProperty(ref _selectedItem, value);
                ValidSaveButton();
            }
        }

        protected override async Task OnSaveCommand()
        {
            var dryOff = new DryOffEventModel
            {
                Type = EventType.DryOff
            };

            // DestinationGroup is left unset when the selected item carries no model.
            if (SelectedItem?.Model != null)
            {
                dryOff.DestinationGroup = SelectedItem.Model.Id;
            }

            await SendEventAction(dryOff);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetMetaData<DryOffEventMetaDataModel>();
        }

        protected override void ValidSaveButton()
        {
            IsSaveButtonEnabled = SelectedItem != null;
        }

        protected override void SetMetaData<T>(T res)
        {
            // When metadata is missing or Groups is null, the existing list and selection are
            // kept. If no group is flagged IsDefault, SelectedItem becomes null and Save stays
            // disabled.
            if (res is DryOffEventMetaDataModel metaData && metaData.Groups != null)
            {
                ItemsSource = SearchHelper.GetSelectItemsSource(metaData.Groups, s => s.Name);
                SelectedItem = ItemsSource.FirstOrDefault(g => g.Model.IsDefault);
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ItemsSource = null;
            // Going through the setter also disables Save through ValidSaveButton.
            SelectedItem = null;
        }
    }
}
