/*
 * Lets the user search entities of one type by text and closes with the chosen entity's id as the
 * result. Initialize reads the entity type from the navigation parameter, and only cows get a
 * placeholder text. Each change to SearchRequest runs SearchItems, which fetches the full entity
 * list, filters it locally and replaces Items.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Search;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Search
{
    [Versioning(ViewModelType.SearchViewModel, "1.0")]
    public class SearchViewModel : BaseViewModel<InitParamsWithType<EntityTypes>, SearchResult>
    {
        private string _searchRequest;
        private string _searchPlaceholder;

        private MvxAsyncCommand _backCommand;
        private MvxAsyncCommand _searchCommand;
        private MvxAsyncCommand<SearchEntity> _selectItemCommand;

        public override async Task Initialize()
        {
            await base.Initialize();
            EntityType = NavigationParameter.Paramater;

            SearchPlaceholder = EntityType == EntityTypes.Cow ? TextSource["Search_ByCowId"] : string.Empty;
        }

        private EntityTypes EntityType { get; set; }
        public MvxObservableCollection<SearchEntity> Items { get; set; } = new MvxObservableCollection<SearchEntity>();

        public string SearchRequest
        {
            get => _searchRequest;
            set
            {
                SetProperty(ref _searchRequest, value);
                // Every change of the text, including each keystroke and a clear to empty, runs a
                // new search; earlier searches are not cancelled, but a fetch whose text is no
                // longer current leaves the list alone.
                SearchCommand.Execute();
            }
        }
        public string SearchPlaceholder
        {
            get => _searchPlaceholder;
            set => SetProperty(ref _searchPlaceholder, value);
        }

        public MvxAsyncCommand BackCommand => _backCommand = _backCommand ?? new MvxAsyncCommand(Back);
        /// <summary>
        /// The third argument allows concurrent executions, so a new search starts even while an
        /// earlier fetch is still awaiting.
        /// </summary>
        public MvxAsyncCommand SearchCommand => _searchCommand = _searchCommand ?? new MvxAsyncCommand(SearchItems, null, true);
        public MvxAsyncCommand<SearchEntity> SelectItemCommand => _selectItemCommand = _selectItemCommand ?? new MvxAsyncCommand<SearchEntity>(SelectItem);

        private async Task SearchItems()
        {
            // Null, empty or whitespace-only text empties the list at once without any fetch.
            if (string.IsNullOrWhiteSpace(SearchRequest))
            {
                Items.Clear();
                return;
            }

            // Keeps the text as it was before the await so the check below can spot a newer
            // request.
            var request = SearchRequest;
            // The service takes no query, so every search downloads all entities and filtering
            // happens here.
            WebResult<CollectionResult<SearchEntity>> searchResultRequest = await AppServices.DataService.GetSearchEntities();
            if (request != SearchRequest)
                return;
            // A failed or empty fetch keeps whatever the list showed before.
            if (searchResultRequest.SucessWithData)
            {
                // Contains is ordinal and case-sensitive, so "A1" matches "A12" and "BA1", but
                // "a1" matches neither.
                var searchResults = searchResultRequest.Data.Result.Where(e => e.EntityType == EntityType &&
                                                                          e.DisplayTitle.Contains(SearchRequest))
                                                                          .ToList();
                Items.ReplaceWith(searchResults);
            }
        }

        /// <summary>
        /// Closing with null tells the caller nothing was picked; SelectItem below returns the
        /// entity's id instead.
        /// </summary>
        private Task Back()
            => AppServices.NavigationService.CloseViewModel<SearchViewModel, SearchResult>(this, null);

        private Task SelectItem(SearchEntity arg)
            => AppServices.NavigationService.CloseViewModel<SearchViewModel, SearchResult>(this, new SearchResult(arg.EntityId));
    }
}
