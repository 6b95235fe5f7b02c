/*
 * Hands out one instance of each API service interface, resolved from the MvvmCross IoC container
 * the first time its property is read and then kept in a private field for later reads. The
 * constructor resolves nothing, so the container needs a registration only before the matching
 * property is first used. Callers reach every endpoint group through this one object, for example
 * Cards, CowCard or DataFetcher.
 */
using Seldetro.Core.Interfaces.ApiServices;
using MvvmCross;

namespace Seldetro.Core.Services.ApiServices
{
    public class ApiService : IApiService
    {
        #region Attributes
        /// <summary>
        /// Each field caches one resolved service and starts out null; a null field means the
        /// matching property has not yet got a value from the container.
        /// </summary>
        private ICardsApiService _cardsApiService;
        private ICowCardApiService _cowCardApiService;
        private IDashboardApiService _dashboardApiService;
        private IEntityApiService _entityApiService;
        private IGroupCardApiService _groupCardApiService;
        private IGroupRoutineApiService _groupRoutineApiService;
        private ILedOperationApiService _ledOperationApiService;
        private IReportsAndListsApiService _reportsAndListsApiService;
        private ISetupApiService _setupApiService;
        private ISireApiService _sireApiService;
        private ISortingApiService _sortingApiService;
        private IWorkingListApiService _workingListApiService;
        /// <summary>
        /// Backs the Terminal property, despite its field name.
        /// </summary>
        private ITerminalApiService _parlorManagement;
        private IDataFetcherService _dataFetcher;

        #endregion

        #region Properties
        /// <summary>
        /// The ?? makes resolution lazy: the first read finds the field null, calls Resolve and
        /// stores the result, and later reads return the field. If Resolve ever yields null, the
        /// field stays null and the next read resolves again. Every property below follows the same
        /// pattern.
        /// </summary>
        public ICardsApiService Cards => _cardsApiService ?? (_cardsApiService = Mvx.IoCProvider.Resolve<ICardsApiService>());

        public ICowCardApiService CowCard => _cowCardApiService ?? (_cowCardApiService = Mvx.IoCProvider.Resolve<ICowCardApiService>());

        public IDashboardApiService Dashboard => _dashboardApiService ?? (_dashboardApiService = Mvx.IoCProvider.Resolve<IDashboardApiService>());

        public IEntityApiService Entity => _entityApiService ?? (_entityApiService = Mvx.IoCProvider.Resolve<IEntityApiService>());

        public IGroupCardApiService GroupCard => _groupCardApiService ?? (_groupCardApiService = Mvx.IoCProvider.Resolve<IGroupCardApiService>());

        public IGroupRoutineApiService GroupRoutine => _groupRoutineApiService ?? (_groupRoutineApiService = Mvx.IoCProvider.Resolve<IGroupRoutineApiService>());

        public ILedOperationApiService LedOperation => _ledOperationApiService ?? (_ledOperationApiService = Mvx.IoCProvider.Resolve<ILedOperationApiService>());

        public IReportsAndListsApiService ReportsAndLists => _reportsAndListsApiService ?? (_reportsAndListsApiService = Mvx.IoCProvider.Resolve<IReportsAndListsApiService>());

        public ISetupApiService Setup => _setupApiService ?? (_setupApiService = Mvx.IoCProvider.Resolve<ISetupApiService>());

        public ISireApiService Sire => _sireApiService ?? (_sireApiService = Mvx.IoCProvider.Resolve<ISireApiService>());

        public ISortingApiService Sorting => _sortingApiService ?? (_sortingApiService = Mvx.IoCProvider.Resolve<ISortingApiService>());

        public IWorkingListApiService WorkingList => _workingListApiService ?? (_workingListApiService = Mvx.IoCProvider.Resolve<IWorkingListApiService>());

        public ITerminalApiService Terminal => _parlorManagement ?? (_parlorManagement = Mvx.IoCProvider.Resolve<ITerminalApiService>());
        public IDataFetcherService DataFetcher => _dataFetcher ?? (_dataFetcher = Mvx.IoCProvider.Resolve<IDataFetcherService>());
        #endregion

        #region Constructor
        public ApiService()
        {
        }
        #endregion

    }
}
