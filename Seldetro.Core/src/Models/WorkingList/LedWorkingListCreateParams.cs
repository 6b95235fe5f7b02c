/*
 * Bundles a working-list metadata object with its LED model as one parameter set.
 */
namespace Seldetro.Core.Models.WorkingList
{
    public class LedWorkingListCreateParams
    {
        public LedWorkingListMetadata Metadata { get; set; }
        public LedWorkingListModel LedModel { get; set; }
    }
}
