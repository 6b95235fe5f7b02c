/*
 * Holds the integer id of one search result, fixed at construction.
 */
namespace Seldetro.Core.ViewModels.Search
{
    public class SearchResult
    {
        public SearchResult(int id)
        {
            this.Id = id;
        }

        public int Id { get; }
    }
}
