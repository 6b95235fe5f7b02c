/*
 * Lets the user search general event types by name and submits the chosen type's id. Initialize
 * requests GeneralMetaDataModel. SetMetaData passes its types, or an empty list, to
 * InitSuggestionsList, which resets the autocomplete model, hooks its text and selection events
 * and loads suggestions. Those events re-check the save button, which is enabled only while a
 * suggestion is selected. OnDestroy unhooks the handlers and disposes the search model.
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

namespace Seldetro.Core.ViewModels.EventActions
{
    [Versioning(ViewModelType.GeneralEventActionViewModel, "1.0")]
    public class GeneralEventActionViewModel : ActionBaseViewModel
    {
        private AutoCompleteSearchModel<GeneralEventTypeModel> _infoSearch;

        public GeneralEventActionViewModel()
        {
            InfoSearch = new AutoCompleteSearchModel<GeneralEventTypeModel>(false);
        }

        public AutoCompleteSearchModel<GeneralEventTypeModel> InfoSearch
        {
            get => _infoSearch;
            set
            {
                // Assigns the field directly and raises the change on every set, even when the
                // value is unchanged.
                _infoSearch = value;
                RaisePropertyChanged(nameof(InfoSearch));
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await GetMetaData<GeneralMetaDataModel>();

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Returns early once the model has been disposed and cleared, so a second OnDestroy
            // does nothing more.
            if (InfoSearch==null)
            {
                return;
            }
            InfoSearch.SelectedItemChanged -= InfoSearch_SelectedItemChanged;
            InfoSearch.TextChanged -= InfoSearch_TextChanged;
            InfoSearch.Dispose();
            InfoSearch = null;
        }

        protected override void SetMetaData<T>(T res)
        {
            // The base handling runs before the suggestion list is built.
            base.SetMetaData(res);
            var metadata = res as GeneralMetaDataModel;
            // A null result or a result of another type gives an empty list, so no type can be
            // chosen and Save stays disabled.
            var list = metadata?.Types ?? new List<GeneralEventTypeModel>();
            InitSuggestionsList(list);
        }

        protected override void ValidSaveButton()
        {
            IsSaveButtonEnabled = InfoSearch.SelectedItem != null;
        }

        protected override async Task OnSaveCommand()
        {
            // Relies on Save being enabled only while InfoSearch has a selected item.
            var generalEventModel = new GeneralEventModel
            {
                Type = EventType.General,
                TypeId = InfoSearch.SelectedItem.Model.Id
            };

            await SendEventAction(generalEventModel);
        }

        private void InitSuggestionsList(List<GeneralEventTypeModel> items)
        {
            InfoSearch.Reset();
            // Removing before adding keeps a single subscription per event when SetMetaData runs
            // more than once.
            InfoSearch.TextChanged -= InfoSearch_TextChanged;
            InfoSearch.TextChanged += InfoSearch_TextChanged;
            InfoSearch.SelectedItemChanged -= InfoSearch_SelectedItemChanged;
            InfoSearch.SelectedItemChanged += InfoSearch_SelectedItemChanged;
            // Suggestions are matched and shown by each type's Name.DisplayValue.
            InfoSearch.SuggestionsList = SearchHelper.GetSearchSuggestions(items, s => s.Name.DisplayValue);
            ValidSaveButton();
        }

        private void InfoSearch_TextChanged(string obj)
        {
            ValidSaveButton();
        }

        private void InfoSearch_SelectedItemChanged(SelectItemModel<GeneralEventTypeModel> item)
        {
            ValidSaveButton();
            // Hides the keyboard only when a suggestion was chosen, not when the selection was
            // cleared.
            if (item!=null)
            {
                AppServices.ApplicationProvider.HideKeyBoard();
            }
        }
    }
}
