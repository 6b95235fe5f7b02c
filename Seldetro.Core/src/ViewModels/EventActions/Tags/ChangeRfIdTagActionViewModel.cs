/*
 * Holds two screens that replace an animal's tag with a number picked from suggestions or typed
 * in. The RFID screen sends a ReplaceTag event. The RENREVEL screen also accepts NFC reads and
 * sends a ChangeRenrevelTag event. Both follow the same flow: Initialize requests
 * ReplaceTagEventMetadataModel, and SetMetaData resets the search box, loads the matching
 * unassigned tags as suggestions and wires its events. The search text decides whether Save is
 * enabled, while Save prefers the selected suggestion's number. OnDestroy disposes and clears the
 * owned models.
 */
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
  [Versioning(ViewModelType.ChangeRfIdTagActionViewModel, "1.0")]
  public class ChangeRfIdTagActionViewModel
    : ActionBaseViewModel
  {
    private AutoCompleteSearchModel<TagModel> _tagCompleteSearchModel;

    public ChangeRfIdTagActionViewModel()
    {
      TagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>(false);
    }

    public AutoCompleteSearchModel<TagModel> TagCompleteSearchModel
    {
      get => _tagCompleteSearchModel;
      set => SetProperty(ref _tagCompleteSearchModel, value);
    }

    /// <summary>
    /// The TagNumber is taken from the selected suggestion when it has a model, otherwise from the
    /// raw text.
    /// </summary>
    protected override async Task OnSaveCommand()
    {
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
      // Only ReplaceTagEventMetadataModel is handled; anything else returns before suggestions or
      // handlers are set up.
      if (!(res is ReplaceTagEventMetadataModel metaData))
      {
        return;
      }

      // The suggestions come from the unassigned RFID tags only.
      InitTagCompleteSearchModel(metaData.UnassignedRfidTags);

      // Hooked after Text was reset to null, which is why ValidSaveButton is called explicitly at
      // the end.
      TagCompleteSearchModel.TextChanged += _ =>
      {
        ValidSaveButton();
      };

      TagCompleteSearchModel.SelectedItemChanged += item =>
      {
        // The keyboard is hidden only when an actual suggestion is picked.
        if (item != null)
        {
          AppServices.ApplicationProvider.HideKeyBoard();
        }
      };

      ValidSaveButton();
    }

    private void InitTagCompleteSearchModel(System.Collections.Generic.List<TagModel> unassignedTags)
    {
      // A null list is treated as empty, so suggestions become an empty set instead of failing.
      unassignedTags = unassignedTags ?? new System.Collections.Generic.List<TagModel>();
      // The selection and the text are cleared before the new suggestions are assigned, so nothing
      // from an earlier state carries over into the save.
      TagCompleteSearchModel.SelectedItem = null;
      TagCompleteSearchModel.Text = null;
      TagCompleteSearchModel.SuggestionsList = SearchHelper.GetSearchSuggestions(unassignedTags, s => s.TagNumber);
    }

    protected override void ValidSaveButton()
    {
      // Save is allowed for any non-empty text, whether typed or set by a selection.
      IsSaveButtonEnabled = !string.IsNullOrEmpty(TagCompleteSearchModel?.Text);
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      if (TagCompleteSearchModel != null)
      {
        // The model is nulled after Dispose, so later ValidSaveButton calls find no text.
        TagCompleteSearchModel.Dispose();
        TagCompleteSearchModel = null;
      }
    }
  }

  /// <summary>
  /// Changes the animal's RENREVEL tag; unlike the other tag screens, the event type is ChangeRenrevelTag.
  /// </summary>
  [Versioning(ViewModelType.ChangeRenrevelTagActionViewModel, "1.0")]
  public class ChangeRenrevelTagActionViewModel
    : ActionBaseViewModel
  {
    private AutoCompleteSearchModel<TagModel> _tagCompleteSearchModel;

    /// <summary>
    /// Owned by this screen: created in the constructor, disposed and cleared in OnDestroy.
    /// </summary>
    private NFC.NfcViewModel _nfcViewModel;
    public NFC.NfcViewModel NfcViewModel
    {
      get => _nfcViewModel;
      set => SetProperty(ref _nfcViewModel, value);
    }
    public ChangeRenrevelTagActionViewModel()
    {
      TagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>(false);

      // OnTagRead is registered as the read callback, with the scanning state adjusted
      // automatically.
      NfcViewModel = new NFC.NfcViewModel(OnTagRead, autoAdjustIsScanning: true);
    }

    public AutoCompleteSearchModel<TagModel> TagCompleteSearchModel
    {
      get => _tagCompleteSearchModel;
      set => SetProperty(ref _tagCompleteSearchModel, value);
    }

    protected override async Task OnSaveCommand()
    {
      // Save sends ChangeRenrevelTag with a RENREVEL tag; the number is taken from the selected
      // suggestion if there is one, otherwise from the text.
      var mod = new TagReplacementEventModel
      {
        Type = EventType.ChangeRenrevelTag,
        Tag = new TagModel()
        {
          TagType = TagType.Renrevel,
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
      if (!(res is ReplaceTagEventMetadataModel metaData))
      {
        return;
      }

      // Suggestions come only from the unassigned RENREVEL tags.
      InitTagCompleteSearchModel(metaData.UnassignedRenrevelTags);

      TagCompleteSearchModel.TextChanged += _ =>
      {
        ValidSaveButton();
      };

      // Null selections are skipped, so clearing the box leaves the keyboard alone.
      TagCompleteSearchModel.SelectedItemChanged += item =>
      {
        if (item != null)
        {
          AppServices.ApplicationProvider.HideKeyBoard();
        }
      };

      ValidSaveButton();
    }

    private void InitTagCompleteSearchModel(System.Collections.Generic.List<TagModel> unassignedTags)
    {
      // A null list becomes empty, so the box still works with no suggestions.
      unassignedTags = unassignedTags ?? new System.Collections.Generic.List<TagModel>();
      TagCompleteSearchModel.SelectedItem = null;
      TagCompleteSearchModel.Text = null;
      TagCompleteSearchModel.SuggestionsList = SearchHelper.GetSearchSuggestions(unassignedTags, s => s.TagNumber);
    }

    protected override void ValidSaveButton()
    {
      // Only the text gates Save; a selection alone does not enable it.
      IsSaveButtonEnabled = !string.IsNullOrEmpty(TagCompleteSearchModel?.Text);
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
      // The NFC model is disposed before the search model, so a late read has no reader left to
      // call back into.
      if (NfcViewModel != null)
      {
        NfcViewModel.Dispose();
        NfcViewModel = null;
      }
      if (TagCompleteSearchModel != null)
      {
        TagCompleteSearchModel.Dispose();
        TagCompleteSearchModel = null;
      }
    }

    private void OnTagRead(string tag)
    {
      // Scanning is turned off first, so one tag read gives one value.
      NfcViewModel.IsNfcScanning = false;
      // Null becomes an empty string, so the helper always receives a string and the box gets
      // whatever digits it extracts.
      tag = tag ?? string.Empty;
      var digitsOnly = RegexHelper.GetDigitsOnlyFromString(tag);
      TagCompleteSearchModel.Text = digitsOnly;
    }
  }
}
