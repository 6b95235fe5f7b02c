/*
 * Lets the user pick or type an RFID tag number and sends it as a ReplaceTag event, with
 * suggestions taken from the unassigned RFID tags. Initialize fetches
 * ReplaceTagEventMetadataModel, and SetMetaData then resets the search box, loads the suggestions
 * and wires its events. Save stays enabled only while the box holds text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.ViewModels.EventActions.Tags
{
  [Versioning(ViewModelType.AssignRfIdTagActionViewModel, "1.0")]
  public class AssignRfIdTagActionViewModel
    : ActionBaseViewModel
  {
    private AutoCompleteSearchModel<TagModel> _tagCompleteSearchModel;

    public AssignRfIdTagActionViewModel()
    {
      TagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>(false);
    }

    public AutoCompleteSearchModel<TagModel> TagCompleteSearchModel
    {
      get => _tagCompleteSearchModel;
      set => SetProperty(ref _tagCompleteSearchModel, value);
    }

    protected override async Task OnSaveCommand()
    {
      // The selected suggestion's TagNumber takes precedence; without one, the free text typed
      // into the box is sent.
      var mod = new TagReplacementEventModel
      {
        Type = EventType.ReplaceTag,
        Tag = new TagModel()
        {
          TagType = TagType.RfId,
          TagNumber =
            TagCompleteSearchModel.SelectedItem?.Model != null
            ? TagCompleteSearchModel.SelectedItem.Model.TagNumber
            : TagCompleteSearchModel.Text,
        }
      };

      await SendEventAction(mod);
    }

    public override async Task Initialize()
    {
      await base.Initialize();
      await GetMetaData<ReplaceTagEventMetadataModel>();
    }

    protected override void SetMetaData<T>(T res)
    {
      // Any other metadata type returns early, so no suggestions are loaded and no handlers are
      // attached.
      if (!(res is ReplaceTagEventMetadataModel metaData))
      {
        return;
      }

      InitTagCompleteSearchModel(metaData.UnassignedRfidTags);

      // Attached after the reset to null, so ValidSaveButton is called once more at the end for
      // the initial state.
      TagCompleteSearchModel.TextChanged += _ =>
      {
        ValidSaveButton();
      };

      TagCompleteSearchModel.SelectedItemChanged += item =>
      {
        // Null selections are ignored, so clearing the selection does not hide the keyboard.
        if (item != null)
        {
          AppServices.ApplicationProvider.HideKeyBoard();
        }
      };

      ValidSaveButton();
    }

    protected override void ValidSaveButton()
    {
      IsSaveButtonEnabled = !string.IsNullOrEmpty(TagCompleteSearchModel?.Text);
    }

    private void InitTagCompleteSearchModel(List<TagModel> unassignedTags)
    {
      unassignedTags = unassignedTags ?? new List<TagModel>();
      // StartWith mode is set before the suggestions are assigned, so suggestions are matched by
      // their leading characters.
      TagCompleteSearchModel.Mode = SearchMode.StartWith;
      TagCompleteSearchModel.SelectedItem = null;
      TagCompleteSearchModel.Text = null;
      TagCompleteSearchModel.SuggestionsList = SearchHelper.GetSearchSuggestions(unassignedTags, s => s.TagNumber);
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      if (TagCompleteSearchModel != null)
      {
        // Disposed and then nulled, so ValidSaveButton's null-conditional check sees no text
        // afterwards.
        TagCompleteSearchModel.Dispose();
        TagCompleteSearchModel = null;
      }
    }
  }
}
