/*
 * Groups the per-area API service contracts behind one aggregate, so a caller holding an
 * IApiService reaches cards, animal, dashboard, setup, sorting, terminal and data-fetching calls
 * through read-only properties instead of separate dependencies.
 */
namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface IApiService
    {
        ICardsApiService Cards { get; }

        ICowCardApiService CowCard { get; }

        IDashboardApiService Dashboard { get; }

        IEntityApiService Entity { get; }

        IGroupCardApiService GroupCard { get; }

        IGroupRoutineApiService GroupRoutine { get; }

        ILedOperationApiService LedOperation { get; }

        IReportsAndListsApiService ReportsAndLists { get; }

        ISetupApiService Setup { get; }

        ISireApiService Sire { get; }

        ISortingApiService Sorting { get; }

        IWorkingListApiService WorkingList { get; }

        ITerminalApiService Terminal { get; }

        IDataFetcherService DataFetcher { get; }
    }
}
