/*
 * Shared base for abortion actions. Initialize loads AbortionEventMetadataModel through
 * GetMetaData, and the SetMetaData override fills the group picker and preselects a group. On
 * save, the subclass's GetAbortionEvent builds the event that SendEventAction sends. The save
 * button is enabled only while a group is selected.
 */
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Infra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions
{
    public abstract class BaseAbortionActionViewModel : ActionBaseViewModel
    {
        public BaseAbortionActionViewModel()
        {
            // Starts empty so that bindings see a list before the metadata arrives.
            GroupsItemsSource = new List<SelectItemModel<GroupsMetaDataModel>>();
        }
        private AbortionEventMetadataModel _metaData;
        public AbortionEventMetadataModel  MetaData
        {
            get => _metaData;
            set => SetProperty(ref _metaData, value);
        }

        private List<SelectItemModel<GroupsMetaDataModel>> _groupsItemsSource;
        public List<SelectItemModel<GroupsMetaDataModel>> GroupsItemsSource
        {
            get => _groupsItemsSource;
            set => SetProperty(ref _groupsItemsSource, value);
        }

        private SelectItemModel<GroupsMetaDataModel> _groupSelectedItem;
        public SelectItemModel<GroupsMetaDataModel> GroupSelectedItem
        {
            get => _groupSelectedItem;
            set => SetProperty(ref _groupSelectedItem, value);
        }

        protected abstract BaseEventModel GetAbortionEvent();
       
        protected override async Task OnSaveCommand()
        {
            BaseEventModel abortionModel = GetAbortionEvent();
            await SendEventAction(abortionModel);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetMetaData<AbortionEventMetadataModel>();
        }

        protected override void SetMetaData<T>(T res)
        {

            // Other types, and the null passed after a server error, are ignored, leaving the
            // groups and selection as they were.
            if (res is AbortionEventMetadataModel)
            {
                MetaData = res as AbortionEventMetadataModel;
                InitCowsGroups();
                ValidSaveButton();
            }
        }

        private void InitCowsGroups()
        {
            GroupsItemsSource = SearchHelper.GetSelectItemsSource(MetaData?.Groups, s => s.Name);
            // The default group is picked first, otherwise the first group. With no groups, the
            // selection stays null and save stays disabled.
            GroupSelectedItem = GroupsItemsSource.FirstOrDefault(g => g.Model.IsDefault);
            if (GroupSelectedItem == null && GroupsItemsSource.Any())
            {
                GroupSelectedItem = GroupsItemsSource.FirstOrDefault();
            }
        }

        protected override void ValidSaveButton()
        {
            IsSaveButtonEnabled = GroupSelectedItem != null;
        }
        public override void OnDestroy()
        {
            // Clears the picker state and metadata after base teardown.
            base.OnDestroy();
            GroupsItemsSource = null;
            GroupSelectedItem = null;
            MetaData = null;
        }
    }
}
