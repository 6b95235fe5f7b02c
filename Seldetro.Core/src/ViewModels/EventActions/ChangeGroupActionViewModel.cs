/*
 * Records a move to another group. Group metadata loaded in Initialize becomes a selection list
 * headed by a placeholder entry, and save is enabled only once a real group is chosen. Saving
 * sends a ChangeGroup event carrying the chosen group's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.ChangeGroupActionViewModel, "1.0")]
    public class ChangeGroupActionViewModel : ActionBaseViewModel
    {
        private SelectItemModel<GroupsMetaDataModel> _groupSelectedItem;
        private List<SelectItemModel<GroupsMetaDataModel>> _groupsItemsSource;

        public ChangeGroupActionViewModel()
        {
            GroupsItemsSource = new List<SelectItemModel<GroupsMetaDataModel>>();
        }

        public List<SelectItemModel<GroupsMetaDataModel>> GroupsItemsSource
        {
            get => _groupsItemsSource;
            set => SetProperty(ref _groupsItemsSource, value);
        }

        public SelectItemModel<GroupsMetaDataModel> GroupSelectedItem
        {
            get => _groupSelectedItem;
            set
            {
                SetProperty(ref _groupSelectedItem, value);
                // Save is re-evaluated on every selection change, including the initial assignment
                // of the placeholder.
                ValidSaveButton();
            }
        }

        protected override async Task OnSaveCommand()
        {
            // create the event model
            ChangeGroupEventModel eventModel = new ChangeGroupEventModel
            {
                Type = EventType.ChangeGroup
            };

            // NewGroupId is set only when a real group with a Model is selected, not for the
            // placeholder.
            if (GroupSelectedItem?.Model != null)
            {
                eventModel.NewGroupId = GroupSelectedItem.Model.Id;
            }

            await SendEventAction(eventModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await this.GetMetaData<ChangeGroupEventMetadataModel>();
        }

        protected override void SetMetaData<T>(T res)
        {
            ChangeGroupEventMetadataModel metaData = res as ChangeGroupEventMetadataModel;

            if (metaData?.Groups != null)
            {
                // Set groups (required)
                GroupsItemsSource = SearchHelper.GetSelectItemsSource(metaData.Groups, s => s.Name);
                // The placeholder has a caption but no Model. It is selected next, so save stays
                // disabled until the user picks an actual group.
                GroupsItemsSource.Insert(0, new SelectItemModel<GroupsMetaDataModel>
                {
                    Caption = TextSource["EventActionView_SelectDestination"]
                });

                GroupSelectedItem = GroupsItemsSource.FirstOrDefault();
            }

            ValidSaveButton();
        }

        protected override void ValidSaveButton()
        {
            // Checking Model rather than the item itself treats the placeholder as no selection.
            IsSaveButtonEnabled = GroupSelectedItem?.Model != null;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Fields are cleared directly, without raising property notifications.
            _groupSelectedItem = null;
            _groupsItemsSource = null;
        }
    }
}
