/*
 * Lets the user pick, type or scan over NFC a RENREVEL tag number and sends it as a ReplaceTag
 * event. Initialize asks the base class for ReplaceTagEventMetadataModel, and the result reaches
 * SetMetaData. SetMetaData fills the suggestion list and wires the search box events. Typed text
 * and NFC reads both end up in the search model's Text, and that text alone decides whether Save
 * is enabled. On save, a selected suggestion's tag number takes precedence over the raw text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels.NFC;

namespace Seldetro.Core.ViewModels.EventActions.Tags
{
  /// <summary>
  /// Assigns an RENREVEL tag, chosen from suggestions, typed in, or read over NFC.
  /// </summary>
  [Versioning(ViewModelType.AssignRenrevelTagActionViewModel, "1.0")]
  public class AssignRenrevelTagActionViewModel
    : ActionBaseViewModel
  {
    private AutoCompleteSearchModel<TagModel> _tagCompleteSearchModel;
    private NfcViewModel _nfcViewModel;

    public AssignRenrevelTagActionViewModel()
    {
      TagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>(false);
      // OnTagRead is bound as the read callback here, so scans can update the search text until
      // OnDestroy disposes and clears this model.
      NfcViewModel = new NfcViewModel(OnTagRead, autoAdjustIsScanning: true);
    }

    public NfcViewModel NfcViewModel
    {
      get => _nfcViewModel;
      set => SetProperty(ref _nfcViewModel, value);
    }

    public AutoCompleteSearchModel<TagModel> TagCompleteSearchModel
    {
      get => _tagCompleteSearchModel;
      set => SetProperty(ref _tagCompleteSearchModel, value);
    }

    protected override async Task OnSaveCommand()
    {
      // Returns without sending anything after OnDestroy has set the search model to null.
      if (TagCompleteSearchModel == null) return;

      // A chosen suggestion's TagNumber wins; otherwise the typed or scanned Text is sent, so a
      // number that is not among the suggestions can still be saved.
      var mod = new TagReplacementEventModel
      {
        Type = EventType.ReplaceTag,
        Tag = new TagModel()
        {
          TagType = TagType.Renrevel,
          TagNumber = TagCompleteSearchModel.SelectedItem?.Model != null
                      ? TagCompleteSearchModel.SelectedItem.Model.TagNumber
                      : TagCompleteSearchModel.Text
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

      // This handler is attached after InitTagCompleteSearchModel has reset Text to null, so that
      // reset does not pass through it; the ValidSaveButton call at the end covers the starting
      // state instead.
      TagCompleteSearchModel.TextChanged += _ =>
      {
        ValidSaveButton();
      };

      TagCompleteSearchModel.Mode = SearchMode.StartWith;
      TagCompleteSearchModel.SelectedItemChanged += item =>
                                                   {
                                                     // Only a real selection hides the keyboard; a
                                                     // selection cleared to null leaves it as it is.
                                                     if (item != null) AppServices.ApplicationProvider.HideKeyBoard();
                                                   };
      ValidSaveButton();
    }

    protected override void ValidSaveButton()
    {
      // Only the text is checked, so a selection whose text is empty still leaves Save disabled.
      IsSaveButtonEnabled = !string.IsNullOrEmpty(TagCompleteSearchModel?.Text);
    }

    private void InitTagCompleteSearchModel(List<TagModel> unassignedTags)
    {
      // A null list becomes an empty one, so the box still accepts typed input with no
      // suggestions.
      unassignedTags = unassignedTags ?? new List<TagModel>();
      TagCompleteSearchModel.SelectedItem = null;
      TagCompleteSearchModel.Text = null;
      TagCompleteSearchModel.SuggestionsList = SearchHelper.GetSearchSuggestions(unassignedTags, s => s.TagNumber);
    }

    public override void OnDestroy()
    {
      base.OnDestroy();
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
      // Scanning is stopped on the first read, before the text is updated.
      NfcViewModel.IsNfcScanning = false;
      // Null is turned into an empty string before digit extraction, so the helper never receives
      // null.
      tag = tag ?? string.Empty;
      var digitsOnly = RegexHelper.GetDigitsOnlyFromString(tag);
      TagCompleteSearchModel.Text = digitsOnly;
    }
  }
}
