/*
 * Records a tag replacement for an animal. The user picks a tag type, then chooses or types a tag
 * number in the matching autocomplete box, or reads a Renrevel tag over NFC. The constructor
 * creates both autocomplete models and the NFC helper. Initialize requests the metadata, then
 * builds the tag-type list and selects its first entry; SetMetaData fills each box's suggestions
 * with the unassigned tags of its type. Changing the type clears both boxes, saving builds a
 * ReplaceTagEventModel from the box for the chosen type, and OnDestroy detaches handlers and
 * disposes the helpers.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Models;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Events.NonLactation.Tags;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.ViewModels.NFC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.EventActions.Tags
{
    /// <summary>
    /// Screen for recording that an animal's RFID or visual (Renrevel) tag was replaced, offering
    /// unassigned tags as suggestions and NFC reading for the visual tag.
    /// </summary>
    [Versioning(ViewModelType.ReplaceTagActionViewModel, "1.0")]
    public class ReplaceTagActionViewModel : ActionBaseViewModel
    {
        //##############################################################################

        List<SelectItemModel<TagType>> _tagTypeItemSource;
        /// <summary>
        /// Currently chosen tag type; it decides which autocomplete box is read on save and whether
        /// NFC is shown.
        /// </summary>
        SelectItemModel<TagType> _tagTypeSelectedItem;
        /// <summary>
        /// Reads tags over NFC and reports them to OnTagRead.
        /// </summary>
        NfcViewModel _nfcViewModel;

        //##############################################################################

        AutoCompleteSearchModel<TagModel> _rfidTagCompleteSearchModel;
        /// <summary>
        /// Renrevel box; it is also the one filled by NFC reads.
        /// </summary>
        AutoCompleteSearchModel<TagModel> _renrevelTagCompleteSearchModel;

        //##############################################################################

        public List<SelectItemModel<TagType>> TagTypeItemSource
        {
            get
            {
                return _tagTypeItemSource;
            }

            set
            {
                SetProperty(ref _tagTypeItemSource, value);
            }
        }

        public SelectItemModel<TagType> TagTypeSelectedItem
        {
            get
            {
                return _tagTypeSelectedItem;
            }

            set
            {
                SetProperty(ref _tagTypeSelectedItem, value);
                // NfcVisible depends on the selected type, so the view is told to re-read it.
                RaisePropertyChanged(() => this.NfcVisible);
                // Both boxes are reset so that a number chosen under the previous type cannot be
                // sent with the new one.
                ClearSelections();

            }
        }

        public NfcViewModel NfcViewModel
        {
            get
            {
                return _nfcViewModel;
            }

            set
            {
                SetProperty(ref _nfcViewModel, value);
            }
        }

        public bool NfcVisible
        {
            get
            {
                // NFC reading is offered only for Renrevel tags; RFID tags are picked from suggestions
                // or typed.
                return NfcViewModel.IsNfcVisible && TagTypeSelectedItem?.Model == TagType.Renrevel;
            }
        }

        //#############################################################################

        public AutoCompleteSearchModel<TagModel> RfidTagCompleteSearchModel
        {
            get
            {
                return _rfidTagCompleteSearchModel;
            }

            set
            {
                SetProperty(ref _rfidTagCompleteSearchModel, value);
            }
        }

        public AutoCompleteSearchModel<TagModel> RenrevelTagCompleteSearchModel
        {
            get
            {
                return _renrevelTagCompleteSearchModel;
            }

            set
            {
                SetProperty(ref _renrevelTagCompleteSearchModel, value);
            }
        }

        //#############################################################################
        public ReplaceTagActionViewModel()
        {
            RfidTagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>();
            RenrevelTagCompleteSearchModel = new AutoCompleteSearchModel<TagModel>();
            // Registers OnTagRead as the callback for tag reads.
            NfcViewModel = new NfcViewModel(OnTagRead, true);
        }

        //##############################################################################

        public async override Task Initialize()
        {
            await base.Initialize();
            await GetMetaData<ReplaceTagEventMetadataModel>();
            // Selecting the default type here triggers ClearSelections, so both boxes start empty.
            SetSortBy();
        }

        protected override void SetMetaData<T>(T res)
        {
            // Metadata of any other type is ignored, leaving the boxes without suggestions.
            if (!(res is ReplaceTagEventMetadataModel model))
            {
                return;
            }

            InitTagCompleteSearchModel(model.UnassignedRfidTags, RfidTagCompleteSearchModel);
            InitTagCompleteSearchModel(model.UnassignedRenrevelTags, RenrevelTagCompleteSearchModel);

            // Every edit in either box re-runs the save-button check.
            RenrevelTagCompleteSearchModel.TextChanged += _ => { ValidSaveButton(); };
            RfidTagCompleteSearchModel.TextChanged += _ => { ValidSaveButton(); };

            // Picking a suggestion hides the keyboard; the same handler is detached in OnDestroy.
            RfidTagCompleteSearchModel.SelectedItemChanged += HideKeyboardFunc;
            RenrevelTagCompleteSearchModel.SelectedItemChanged += HideKeyboardFunc;
            ValidSaveButton();
        }

        protected override async Task OnSaveCommand()
        {
            // Without a selected type, nothing is sent.
            if (TagTypeSelectedItem?.Model != null)
            {
                var tagType = TagTypeSelectedItem.Model;

                var eventModel = new ReplaceTagEventModel()
                {
                    Type = EventType.ReplaceTag,
                    Tag = new TagModel() { TagType = tagType }
                };

                // RfId reads the RFID box; every other tag type reads the Renrevel box.
                InitEventBeforeSend(eventModel, tagType == TagType.RfId ?
                    RfidTagCompleteSearchModel : RenrevelTagCompleteSearchModel);

                await SendEventAction(eventModel);
            }
        }

        protected override void ValidSaveButton()
        {
            // Saving is enabled regardless of what the boxes hold.
            IsSaveButtonEnabled = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Detached before the models are disposed and dropped.
            RfidTagCompleteSearchModel.SelectedItemChanged -= HideKeyboardFunc;
            RenrevelTagCompleteSearchModel.SelectedItemChanged -= HideKeyboardFunc;

            if (RfidTagCompleteSearchModel != null)
            {
                RfidTagCompleteSearchModel.Dispose();
                RfidTagCompleteSearchModel = null;
            }

            if (RenrevelTagCompleteSearchModel != null)
            {
                RenrevelTagCompleteSearchModel.Dispose();
                RenrevelTagCompleteSearchModel = null;
            }

            if (NfcViewModel != null)
            {
                NfcViewModel.Dispose();
                NfcViewModel = null;
            }
        }

        //#################################### Private Function #########################

        private void InitTagCompleteSearchModel(List<TagModel> unassignedTags, AutoCompleteSearchModel<TagModel> tagAutoComplete)
        {
            // A missing list becomes empty so that a suggestions list is still built.
            if (unassignedTags == null)
            {
                unassignedTags = new List<TagModel>();
            }

            // Resets the box and matches suggestions by tag number in StartWith mode.
            tagAutoComplete.Mode = SearchMode.StartWith;
            tagAutoComplete.SelectedItem = null;
            tagAutoComplete.Text = null;
            tagAutoComplete.SuggestionsList = SearchHelper.GetSearchSuggestions(unassignedTags,
                      s => s.TagNumber);
        }

        void HideKeyboardFunc(SelectItemModel<TagModel> item)
        {
            // Clearing a selection to null, as ClearSelections does, leaves the keyboard alone.
            if (item != null)
            {
                AppServices.ApplicationProvider.HideKeyBoard();
            }
        }

        private void SetSortBy()
        {
            var tagTypes = Enum.GetValues(typeof(TagType)).Cast<TagType>().ToList();

            // Labels come from translation keys of the form "Enum_TagType_<value>", e.g.
            // "Enum_TagType_Renrevel".
            TagTypeItemSource = SearchHelper.GetSelectItemsSource(tagTypes, s => TextSource[$"Enum_{nameof(TagType)}_{s}"]);
            // The first enum value becomes the default type; setting it also clears both boxes.
            TagTypeSelectedItem = TagTypeItemSource.FirstOrDefault();
        }

        private void InitEventBeforeSend(ReplaceTagEventModel eventModel, AutoCompleteSearchModel<TagModel> tagModel)
        {
            // A chosen suggestion supplies both the number and the Id of the existing tag. Free
            // text supplies only the number, leaving Id as the new TagModel has it.
            if (tagModel.SelectedItem?.Model != null)
            {
                eventModel.Tag.TagNumber = tagModel.SelectedItem.Model.TagNumber;
                eventModel.Tag.Id = tagModel.SelectedItem.Model.Id;
            }
            else
            {
                eventModel.Tag.TagNumber = tagModel.Text;
            }
        }

        void ClearSelections()
        {
            RfidTagCompleteSearchModel.SearchTerm = string.Empty;
            RfidTagCompleteSearchModel.SelectedItem = null;

            RenrevelTagCompleteSearchModel.SearchTerm = string.Empty;
            RenrevelTagCompleteSearchModel.SelectedItem = null;
        }

        void OnTagRead(string tag)
        {
            // Scanning is marked finished before the result is handled, including a null read.
            NfcViewModel.IsNfcScanning = false;

            if (tag == null)
            {
                // A null read is treated as empty so that digit extraction always gets a string.
                tag = string.Empty;
            }

            // Only digits are kept, e.g. "A-0123" fills the Renrevel box with "0123".
            var digitsOnly = RegexHelper.GetDigitsOnlyFromString(tag);
            // The number goes into Text, not SelectedItem, so on save it is sent as a typed number
            // without an Id.
            RenrevelTagCompleteSearchModel.Text = digitsOnly;

        }
    }
}
