/*
 * Records a weaning event with an optional destination group picked from a list. Initialize loads
 * WeaningEventMetadataModel, and SetMetaData builds the group list with a placeholder entry first.
 * Save is enabled only while a real group is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.EventActions
{
  [Versioning(ViewModelType.WeaningActionViewModel, "1.0")]
  public class WeaningActionViewModel
    : ActionBaseViewModel
  {
    private SelectItemModel<GroupsMetaDataModel> _groupSelectedItem;
    private List<SelectItemModel<GroupsMetaDataModel>> _groupsItemsSource;

    public WeaningActionViewModel()
    {
      GroupsItemsSource = new List<SelectItemModel<GroupsMetaDataModel>>();
    }

    public List<SelectItemModel<GroupsMetaDataModel>> GroupsItemsSource
    { get => _groupsItemsSource; set => SetProperty(ref _groupsItemsSource, value); }


    public SelectItemModel<GroupsMetaDataModel> GroupSelectedItem
    {
      get => _groupSelectedItem;
      set
      {
        // ValidSaveButton runs on every assignment, so the button follows each change of
        // selection.
        SetProperty(ref _groupSelectedItem, value);
        ValidSaveButton();
      }
    }

    protected override async Task OnSaveCommand()
    {
      var mod = new WeaningEventModel()
      {
        Type = EventType.Weaning,
      };

      // DestinationGroup is set only from a selected item that has a model; the placeholder has
      // none.
      if (GroupSelectedItem?.Model != null)
        mod.DestinationGroup = GroupSelectedItem.Model.Id;

      await SendEventAction(mod);
    }

    public override async Task Initialize()
    {
      await base.Initialize();
      await GetMetaData<WeaningEventMetadataModel>();
    }

    protected override void SetMetaData<T>(T res)
    {
      // When there are no groups, the empty list from the constructor stays in place, the
      // selection stays null and Save stays disabled.
      if (res is WeaningEventMetadataModel metaData && metaData?.Groups != null)
      {
        GroupsItemsSource = SearchHelper.GetSelectItemsSource(metaData.Groups, s => s.Name);
        // The placeholder has a caption but no Model and is selected first. For example, groups A
        // and B give the list [placeholder, A, B], and Save stays disabled until A or B is chosen.
        GroupsItemsSource.Insert(0, new SelectItemModel<GroupsMetaDataModel> { Caption = TextSource["EventActionView_SelectDestination"] });
        GroupSelectedItem = GroupsItemsSource.FirstOrDefault();
      }
      ValidSaveButton();
    }

    protected override void ValidSaveButton()
    {
      // Save needs both a selection and its Model, so the placeholder never enables it.
      IsSaveButtonEnabled = GroupSelectedItem != null && GroupSelectedItem.Model != null;
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      // The backing fields are cleared directly, which bypasses SetProperty and the setter's
      // ValidSaveButton call.
      _groupSelectedItem = null;
      _groupsItemsSource = null;
    }
  }
}
