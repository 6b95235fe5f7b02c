/*
 * Collects a new animal's details over two wizard stages, sends them to the data service as a
 * female or male model, and closes on success. Initialize sets the title and first stage, then
 * loads the matching metadata, which fills the group list and tag suggestions and attaches the tag
 * selection handler. Every input setter clears the shown error, but only the name decides whether
 * Save is enabled. When the server rejects the save, its failures become field errors, and
 * FocuseSelectedIndex moves to the stage that holds the first one. OnDestroy unsubscribes and
 * disposes the NFC reader and the tag search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Events.MetaData;
using Seldetro.Core.Models.Group;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.ViewModels.NFC;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.AddEntity.Animal
{
    /// <summary>
    /// Two-stage wizard that adds a cow, or a male when navigated to with EntityTypes.Male: id,
    /// group, birth date and lactation on the first stage, RENREVEL tag (typed, suggested or read
    /// over NFC) and calving date on the second. A male is sent without lactation and calving date.
    /// </summary>
    [Versioning(ViewModelType.AddCowViewModel, "1.0")]
    public class AddCowViewModel : BaseAddEntityViewModel
    {
        /// <summary>
        /// Server field names of the inputs on the second stage; any other failing field is on
        /// the first.
        /// </summary>
        private static readonly string[] SecondStageFields = { "renrevelTag.tagNumber", "calvingDate" };

        /// <summary>
        /// Starts at Stage1 in Initialize and changes only through NextCommand and
        /// FocuseSelectedIndex.
        /// </summary>
        private WizardStage _selectedStage;
        private IMvxCommand _nextCommand;
        private NfcViewModel _nfcViewModel;
        private string _animalName;
        private List<SelectItemModel<LightGroupModel>> _groupsItemsSource;
        private SelectItemModel<LightGroupModel> _groupSelectedItem;
        private DateTime? _birthDate;
        /// <summary>
        /// Kept as the typed text and parsed to a number only when saving.
        /// </summary>
        private string _lactation;
        private AutoCompleteSearchModel<TagModel> _renrevelTagSearchModel;
        private DateTime? _calvingDate;

        public AddCowViewModel()
        {
            GroupsItemsSource = new List<SelectItemModel<LightGroupModel>>();
            RenrevelTagSearchModel = new AutoCompleteSearchModel<TagModel>(false) { Mode = SearchMode.StartWith };
            // Each NFC read goes to OnTagRead.
            NfcViewModel = new NfcViewModel(OnTagRead, autoAdjustIsScanning: true);
        }

        /// <summary>
        /// Without a navigation parameter this is false, so the screen then behaves as the female
        /// wizard.
        /// </summary>
        private bool IsMale => NavigationParameter?.EntityType == EntityTypes.Male;

        public WizardStage SelectedStage
        {
            get => _selectedStage;
            set => SetProperty(ref _selectedStage, value);
        }

        /// <summary>
        /// Moves to the other stage: forward from the first, back from the second.
        /// </summary>
        public IMvxCommand NextCommand => _nextCommand ?? (_nextCommand = new MvxCommand(OnNextCommand));

        public NfcViewModel NfcViewModel
        {
            get => _nfcViewModel;
            set => SetProperty(ref _nfcViewModel, value);
        }

        public string AnimalName
        {
            get => _animalName;
            set
            {
                // Only this setter re-checks Save, because the name is the only value
                // ValidSaveCommand looks at.
                SetProperty(ref _animalName, value);
                ClearError();
                ValidSaveCommand();
            }
        }

        public List<SelectItemModel<LightGroupModel>> GroupsItemsSource
        {
            get => _groupsItemsSource;
            set => SetProperty(ref _groupsItemsSource, value);
        }

        public SelectItemModel<LightGroupModel> GroupSelectedItem
        {
            get => _groupSelectedItem;
            set
            {
                SetProperty(ref _groupSelectedItem, value);
                ClearError();
            }
        }

        public DateTime? BirthDate
        {
            get => _birthDate;
            set
            {
                SetProperty(ref _birthDate, value);
                ClearError();
            }
        }

        public string Lactation
        {
            get => _lactation;
            set
            {
                SetProperty(ref _lactation, value);
                ClearError();
            }
        }

        public AutoCompleteSearchModel<TagModel> RenrevelTagSearchModel
        {
            get => _renrevelTagSearchModel;
            set => SetProperty(ref _renrevelTagSearchModel, value);
        }

        public DateTime? CalvingDate
        {
            get => _calvingDate;
            set
            {
                SetProperty(ref _calvingDate, value);
                ClearError();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The title depends on the navigation parameter alone, so it is set before the
            // metadata request.
            Title = TextSource[IsMale ? "AddMale" : "AddFemale"];
            SelectedStage = WizardStage.Stage1;
            // With the name still empty, the ValidSaveCommand call that follows leaves Save
            // disabled.
            await InitMetaData();
            ValidSaveCommand();
        }

        private async Task InitMetaData()
        {
            try
            {
                IsLoading = true;
                AnimalsMetadata metaData;
                if (IsMale)
                {
                    var males = await AppServices.DataService.GetMalesMetaData();
                    // A null or failed response gives null metadata. The method then returns
                    // early, leaving the empty group list, no tag suggestions and no selection
                    // handler attached.
                    metaData = males == null || males.HasError ? null : males.Data;
                }
                else
                {
                    var cows = await AppServices.DataService.GetCowMetaData();
                    metaData = cows == null || cows.HasError ? null : cows.Data;
                }
                if (metaData == null)
                    return;

                GroupsItemsSource = SearchHelper.GetSelectItemsSource(metaData.GroupList, g => g.Name);
                // A missing tag list is replaced by an empty one, so the search still gets a
                // suggestions list.
                RenrevelTagSearchModel.SuggestionsList = SearchHelper.GetSearchSuggestions(metaData.RenrevelTagList ?? new List<TagModel>(), t => t.TagNumber);
                // This handler is attached only after metadata loads, and OnDestroy detaches it.
                RenrevelTagSearchModel.SelectedItemChanged += OnRenrevelTagSelected;
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so Initialize still goes on to enable or
                // disable Save.
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private void OnNextCommand()
        {
            AppServices.ApplicationProvider.HideKeyBoard();
            // Any stage other than Stage1 goes back to Stage1, so the command toggles between the
            // two stages.
            SelectedStage = SelectedStage == WizardStage.Stage1 ? WizardStage.Stage2 : WizardStage.Stage1;
        }

        private void OnRenrevelTagSelected(SelectItemModel<TagModel> item)
        {
            // A null item, such as a cleared selection, leaves the keyboard as it is.
            if (item != null)
                AppServices.ApplicationProvider.HideKeyBoard();
        }

        private void OnTagRead(string tag)
        {
            // Scanning is switched off after each read.
            NfcViewModel.IsNfcScanning = false;
            // Only the digits of the read are kept, as the typed tag number would hold them.
            RenrevelTagSearchModel.Text = RegexHelper.GetDigitsOnlyFromString(tag ?? string.Empty);
        }

        protected override void ValidSaveCommand()
        {
            // Group, dates, lactation and tag are not checked here and may be empty when Save is
            // pressed.
            IsSaveCommandEnabeld = !string.IsNullOrWhiteSpace(AnimalName);
        }

        /// <summary>
        /// Shows the stage that holds the first failing field.
        /// </summary>
        protected override void FocuseSelectedIndex()
        {
            // Only the first error decides the stage. For example, errors for "calvingDate" then
            // "animalName" show Stage2. The match is exact and case-sensitive.
            var fieldName = ErrorsList?.FirstOrDefault()?.FieldName;
            if (string.IsNullOrEmpty(fieldName))
                return;
            SelectedStage = SecondStageFields.Contains(fieldName) ? WizardStage.Stage2 : WizardStage.Stage1;
        }

        protected override async Task OnSaveCommand()
        {
            try
            {
                IsLoading = true;
                // A picked suggestion takes priority over the typed text. For example, text "12"
                // with suggestion "1234" selected sends "1234". Only null or empty text leaves the
                // tag unset.
                var tagNumber = RenrevelTagSearchModel?.SelectedItem?.Model?.TagNumber ?? RenrevelTagSearchModel?.Text;
                var renrevelTag = string.IsNullOrEmpty(tagNumber) ? null : new TagModel { TagType = TagType.Renrevel, TagNumber = tagNumber };
                WebResult<ErrorModelResult> res;
                if (IsMale)
                {
                    // A group that was never chosen is sent as null.
                    res = await AppServices.DataService.AddMale(new NewMaleModel { AnimalName = AnimalName, Group = GroupSelectedItem?.Model, BirthDate = BirthDate, RenrevelTag = renrevelTag });
                }
                else
                {
                    var model = new NewFemaleModel
                    {
                        AnimalName = AnimalName,
                        Group = GroupSelectedItem?.Model,
                        BirthDate = BirthDate,
                        CalvingDate = CalvingDate,
                        RenrevelTag = renrevelTag
                    };
                    // A lactation that is not a whole number is left unset, and the server reports it.
                    if (int.TryParse(Lactation, out var lactation))
                        model.LactationNumber = lactation;

                    res = await AppServices.DataService.AddFemale(model);
                }
                // A null result ends the save without a message. The finally block still clears
                // loading and tracks the save.
                if (res is null)
                    return;
                if (res.HasError)
                {
                    // The male route sends its failures inside "Result", the female route the whole body.
                    SetErrorMessage(JsonHelper.DeSerializerResponse<ErrorModelResult>(res.ErrorMessage, IsMale ? "Result" : null));
                    return;
                }
                // A response without errors can still carry validation failures in its data. These
                // are shown the same way and keep the screen open.
                if (res.Data?.Failures != null && res.Data.Failures.Any())
                {
                    SetErrorMessage(res.Data);
                    return;
                }

                AppServices.NotifyUserProvider.ShowDone();
                // Passing false here means a successful save records only the "save" event, not
                // "cancel".
                await OnCloseCommand(false);
            }
            catch (Exception ex)
            {
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                IsLoading = false;
                // Tracked after every attempt, whether it succeeded or failed, and under "add_cow"
                // for males too.
                AppServices.AnalyticBizModelProvider.TrackEvent("add_cow", "save", NavigationParameter?.IsFinishingEnity);
            }
        }

        protected override Task OnCloseCommand(bool sendAnalytic)
        {
            // Only closes started with sendAnalytic true count as a cancel. The save path passes
            // false.
            if (sendAnalytic)
                AppServices.AnalyticBizModelProvider.TrackEvent("add_cow", "cancel", NavigationParameter?.IsFinishingEnity);
            AppServices.ApplicationProvider.HideKeyBoard();
            return AppServices.NavigationService.CloseViewModel(this);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Because each member is nulled after disposal, a second OnDestroy call skips both
            // blocks.
            if (NfcViewModel != null)
            {
                NfcViewModel.Dispose();
                NfcViewModel = null;
            }

            if (RenrevelTagSearchModel != null)
            {
                // The handler is detached before disposal so the search model keeps no reference
                // to this view model.
                RenrevelTagSearchModel.SelectedItemChanged -= OnRenrevelTagSelected;
                RenrevelTagSearchModel.Dispose();
                RenrevelTagSearchModel = null;
            }
        }
    }
}
