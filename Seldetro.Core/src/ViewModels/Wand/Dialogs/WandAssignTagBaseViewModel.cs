/*
 * Drives a dialog that pairs a scanned tag number with an animal chosen by name. A subclass sets
 * TagNumber, calls Initialize with the tag type and then InitAnimalCompleteSearchModel, which
 * loads the animals and attaches text and selection handlers to a new search model. Typing
 * recolours the assign button when the text exactly matches an animal name. AssignCommand pairs
 * the tag through the wand reader, reports the outcome through the supplied callback and raises
 * OnDismiss on success; ClearViewModel detaches the handlers.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Search;
using Seldetro.Core.Models.Wand;
using Seldetro.Core.Models.Wand.WandReaders;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Wand.Dialogs
{
    [Versioning(ViewModelType.WandAssignTagBaseViewModel, "1.0")]
    public abstract class WandAssignTagBaseViewModel : BaseViewModel<InitParams>, IDialogViewModel
    {
        /// <summary>
        /// Picks which slot of the result item receives TagNumber in OnAssign: RfId fills
        /// EidTagNumber and any other value fills FlexTagNumber. It holds the enum's default value
        /// until Initialize runs.
        /// </summary>
        private TagType _tagType;
        /// <summary>
        /// Filled by InitAnimalCompleteSearchModel, and only when the load has no error and has
        /// data; TextChanged and OnAssign both look names up in it.
        /// </summary>
        private List<SearchEntity> _animalsSource;
        private readonly WandReader _wandReader;
        private readonly Func<WandResultReportItem, bool, Task> _addWandResultReportItemAction;
        private AutoCompleteSearchModel<string> _animalIdAutoCompleteSearchModel;
        private string _iconName;
        private string _itemColor;
        private string _tagNumber;
        private string _errorMessage;
        /// <summary>
        /// Starts at the same idle colour that TextChanged sets when no animal name matches.
        /// </summary>
        private string _assignButtonBackground = "#D1EBF7";
        private ICommand _assignCommand;

        public delegate void HideKeyboardDelegate();
        public delegate void DismissDialogDelegate();

        /// <summary>
        /// Raised when a suggestion is chosen, after the platform keyboard has already been hidden.
        /// </summary>
        public event HideKeyboardDelegate OnHideKeyboard;
        public event DismissDialogDelegate OnDismiss;

        public AutoCompleteSearchModel<string> AnimalIdAutoCompleteSearchModel
        {
            get => _animalIdAutoCompleteSearchModel;
            set => SetProperty(ref _animalIdAutoCompleteSearchModel, value);
        }

        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        public string ItemColor
        {
            get => _itemColor;
            set => SetProperty(ref _itemColor, value);
        }

        public string AssignButtonBackground
        {
            get => _assignButtonBackground;
            set => SetProperty(ref _assignButtonBackground, value);
        }

        public string TagNumber
        {
            get => _tagNumber;
            set => SetProperty(ref _tagNumber, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public ICommand AssignCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every reader gets the same
                // command instance.
                return _assignCommand ?? (_assignCommand = new MvxAsyncCommand(OnAssign));
            }
        }

        public WandAssignTagBaseViewModel(WandReader wandReader, Func<WandResultReportItem, bool, Task> addWandResultReportItemAction)
        {
            _wandReader = wandReader;
            _addWandResultReportItemAction = addWandResultReportItemAction;
        }

        protected void Initialize(TagType tagType)
        {
            _tagType = tagType;
        }

        /// <summary>
        /// Detaches both handlers from the current search model only; it does nothing if no model
        /// was created because the load failed.
        /// </summary>
        public void ClearViewModel()
        {
            if (AnimalIdAutoCompleteSearchModel != null)
            {
                AnimalIdAutoCompleteSearchModel.TextChanged -= AnimalIdAutoCompleteSearchModel_TextChanged;
                AnimalIdAutoCompleteSearchModel.SelectedItemChanged -= AnimalIdAutoCompleteSearchModel_SelectedItemChanged;
            }
        }

        protected async Task InitAnimalCompleteSearchModel()
        {
            var result = await AppServices.DataService.GetSearchEntities();
            // On a failed or empty load the search model stays null, so no handlers are attached
            // and OnAssign returns at its first check.
            if (!result.HasError && result.HasData)
            {
                // Only entities flagged as animals are kept; if Data or Result is null, the list
                // becomes null.
                _animalsSource = result.Data?.Result?.Where(e => e.IsAnimal).Select(e => e).ToList();
                // Each suggestion carries the animal's display name as its model, the same string
                // that TextChanged and OnAssign compare against.
                AnimalIdAutoCompleteSearchModel = new AutoCompleteSearchModel<string>(true)
                {
                    SelectedItem = null,
                    Text = null,
                    Mode = SearchMode.StartWith,
                    SuggestionsList =
                        SearchHelper.GetSearchSuggestions(_animalsSource, s => s.EntityName.DisplayValue)
                            .Select(s => new SelectItemModel<string>
                            {
                                Caption = s.Caption,
                                Index = s.Index,
                                Model = s.Model.EntityName.DisplayValue
                            })
                            .ToList()
                };

                // Handlers go onto the instance just stored in the property, which is the one
                // ClearViewModel later detaches them from.
                AnimalIdAutoCompleteSearchModel.TextChanged += AnimalIdAutoCompleteSearchModel_TextChanged;
                AnimalIdAutoCompleteSearchModel.SelectedItemChanged += AnimalIdAutoCompleteSearchModel_SelectedItemChanged;
            }
        }

        private void AnimalIdAutoCompleteSearchModel_SelectedItemChanged(SelectItemModel<string> item)
        {
            if (item != null)
            {
                AppServices.ApplicationProvider.HideKeyBoard();
                OnHideKeyboard?.Invoke();
            }
        }

        private void AnimalIdAutoCompleteSearchModel_TextChanged(string text)
        {
            AnimalIdAutoCompleteSearchModel.SearchTerm = text;
            // The match is exact and case-sensitive on the display name: with an animal named 123,
            // typing 12 finds nothing and typing 123 finds it. Null or empty text skips the
            // lookup.
            var foundItem = !string.IsNullOrEmpty(text) ? _animalsSource.FirstOrDefault(entity => entity.EntityName.DisplayValue == text) : null;
            // The button gets its active colour only while the text names a known animal.
            AssignButtonBackground = foundItem == null ? "#D1EBF7" : "#1999D6";
        }

        private async Task OnAssign()
        {
            // The finally block resets IsLoading on every exit, including the early returns and
            // any exception from pairing or the report callback.
            IsLoading = true;
            try
            {
                // The typed search text, not the selected suggestion, decides the animal, so a
                // full name typed by hand works without picking from the list.
                if (string.IsNullOrEmpty(AnimalIdAutoCompleteSearchModel?.Text) || _wandReader == null || _addWandResultReportItemAction == null)
                {
                    return;
                }

                // get the animal's id
                var animal = _animalsSource.FirstOrDefault(entity => entity.EntityName.DisplayValue == AnimalIdAutoCompleteSearchModel.Text);
                // Text that matches no animal exactly ends the command without changing
                // ErrorMessage.
                if (animal == null)
                {
                    return;
                }

                var resultItem = new WandResultReportItem
                {
                    AnimalId = animal.EntityId,
                    AnimalName = animal.EntityName.DisplayValue,
                    Title = animal.EntityName.DisplayValue
                };

                if (_tagType == TagType.RfId)
                {
                    resultItem.EidTagNumber = TagNumber;
                }
                else
                {
                    resultItem.FlexTagNumber = TagNumber;
                }

                // PairTags returns an error text, where null or empty means success; the text is
                // kept in ErrorMessage and copied into the report entry.
                ErrorMessage = await _wandReader.PairTags(TagNumber, resultItem.AnimalId, EventType.ReplaceTag, _tagType);

                resultItem.ErrorMessage = ErrorMessage;
                resultItem.HasError = !string.IsNullOrEmpty(ErrorMessage);

                // add the pair action to the report
                await _addWandResultReportItemAction(resultItem, false);

                // The entry is reported whether or not pairing failed, but the dialog is dismissed
                // only on success, leaving ErrorMessage readable after a failure.
                if (string.IsNullOrEmpty(ErrorMessage))
                {
                    // close the assignment dialog
                    OnDismiss?.Invoke();
                }
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
