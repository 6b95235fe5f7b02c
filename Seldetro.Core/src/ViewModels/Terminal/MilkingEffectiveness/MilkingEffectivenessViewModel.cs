/*
 * Loads and refreshes the milking effectiveness screen for one entity. Refresh requests four data
 * sets in parallel. It feeds metadata, cow and milk data into a MilkingKpiWrapper and abnormal
 * data into an AbnormalMilkingWrapper, creating each wrapper on first use and updating it in place
 * afterwards. Initialize and OnNavigateTo call Refresh with the loading indicator. While the view
 * is visible, a timer created in ViewAppeared and destroyed in ViewDisappeared re-runs Refresh
 * every five seconds through RefreshDataCommand. OnDestroy disposes both wrappers.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Terminal.MilkingEffectiveness;
using Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness.Wrappers;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using System.Timers;

namespace Seldetro.Core.ViewModels.Terminal.MilkingEffectiveness
{
    [Versioning(ViewModelType.MilkingEffectivenessViewModel, "1.0")]
    public class MilkingEffectivenessViewModel : BaseViewModel<InitParams>
    {
		#region Public Properties
		/// <summary>
		/// Re-read from NavigationParameter on every Refresh. If the parameter is missing, the
		/// previous value (initially 0) is used for the requests.
		/// </summary>
		public int EntityId { get; set; }

        /// <summary>
        /// True only when all four responses report data. The KPI part can still be built when only
        /// the abnormal data is missing.
        /// </summary>
        public bool HasData
        {
            get
            {
                return _hasData;
            }
            set
            {
                SetProperty(ref _hasData, value);     
            }
        }

        public AbnormalMilkingWrapper AbnormalMilkingWrapper
        {
            get
            {
                return _abnormalMilkingWrapper;
            }
            set
            {
                SetProperty(ref _abnormalMilkingWrapper, value);     
            }
        }

        public MilkingKpiWrapper MilkingKpiWrapper
        {
            get
            {
                return _milkingKpiWrapper;
            }
            set
            {
                SetProperty(ref _milkingKpiWrapper, value);   
            }
        }
		#endregion

		#region Private Fields
		/// <summary>
		/// In milliseconds, because it feeds Timer.Interval, so a refresh runs every 5 seconds.
		/// </summary>
		private const int RefreshTime = 5000;
        private bool _hasData;
        private AbnormalMilkingWrapper _abnormalMilkingWrapper;
        private MilkingKpiWrapper _milkingKpiWrapper;
        private MvxAsyncCommand _refreshDataCommand;
        #endregion

        #region Commands and Events
        /// <summary>
        /// Created lazily and reused. CanExecute is false while IsLoading. Timer refreshes pass no
        /// indicator, so only indicator loads hold this flag true.
        /// </summary>
        private MvxAsyncCommand RefreshDataCommand => _refreshDataCommand ?? (_refreshDataCommand = new MvxAsyncCommand(async () => await Refresh(), () => !IsLoading));
        private Timer _timer;

        /// <summary>
        /// Called from System.Timers.Timer.Elapsed, which runs on a thread-pool thread rather than
        /// the UI thread.
        /// </summary>
        private void RefreshData(object sender, ElapsedEventArgs e)
        {
            RefreshDataCommand.Execute();
        }
        #endregion

		#region Lifecycle
        /// <summary>
        /// Resets ViewModelInitialize before loading, and Refresh sets it back to true in its
        /// finally block.
        /// </summary>
        public override async void OnNavigateTo()
        {
            base.OnNavigateTo();
            ViewModelInitialize = false;
            Title = TextSource["MilkingEffectiveness"];
            await Refresh(true);
        }

        /// <summary>
        /// InitialiseDefaultTab runs only if the first Refresh created the KPI wrapper, that is, if
        /// metadata, cow and milk data all had data.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            await Refresh(true);
            MilkingKpiWrapper?.InitialiseDefaultTab();
        }

        /// <summary>
        /// Creates a new repeating timer on each appearance. AutoReset true makes it fire every
        /// RefreshTime until ViewDisappeared stops it.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            _timer = new Timer
            {
                Interval = RefreshTime,
                AutoReset = true
            };

            _timer.Elapsed += RefreshData;
            _timer.Enabled = true;
        }

		/// <summary>
		/// Relies on ViewAppeared having created _timer. Unhooking before disposing stops further
		/// ticks from calling RefreshData. Nulling the field lets the next ViewAppeared start
		/// fresh.
		/// </summary>
		public override void ViewDisappeared()
		{
            _timer.Elapsed -= RefreshData;
            _timer.Enabled = false;
            _timer.Dispose();
            _timer = null;
            base.ViewDisappeared();
        }

        /// <summary>
        /// The wrappers clear their own collections. The timer is handled in ViewDisappeared
        /// instead.
        /// </summary>
        public override void OnDestroy()
        {
            AbnormalMilkingWrapper?.Dispose();
            MilkingKpiWrapper?.Dispose();
            base.OnDestroy();
        }

        /// <summary>
        /// The network-error retry callback, the timer and the command all call this without the
        /// indicator. Only the lifecycle methods pass true.
        /// </summary>
        public async Task Refresh(bool showIndicator = false)
        {
            try
            {
                IsLoading = showIndicator;

                // Registers a retry that reloads silently. It is removed in the finally block,
                // whether the load succeeds or fails.
                RegisterForNetWorkError(() => Refresh());

                // Uses pattern matching, so a missing parameter or missing id logs and falls
                // through to the last known EntityId instead of throwing.
                if (NavigationParameter?.EntityId is int id)
                    EntityId = id;
                else
                    AppServices.LogService.LogInfoAndBreak("MilkingEffectivenessViewModel didn't receive entity id");

                var taskDataMetadata = AppServices.DataService.GetMilkingEffectivenessMetadata(EntityId);
                var taskCowsData = AppServices.DataService.GetMilkingEffectivenessCowsData(EntityId);
                var taskMilkData = AppServices.DataService.GetMilkingEffectivenessMilkData(EntityId);
                var taskAbnormalData = AppServices.DataService.GetMilkingEffectivenessAbnormalData(EntityId);
                // If any request faults, the await throws, both wrappers stay unchanged and the
                // finally block still resets the loading state.
                await Task.WhenAll(taskDataMetadata, taskCowsData, taskMilkData, taskAbnormalData);
                HasData = taskDataMetadata.Result.HasData && taskCowsData.Result.HasData && taskMilkData.Result.HasData && taskAbnormalData.Result.HasData;
                // The KPI section depends on three results and ignores the abnormal data, so it
                // can update even when HasData is false.
                if (taskDataMetadata.Result.HasData && taskCowsData.Result.HasData && taskMilkData.Result.HasData)
                {
                    var dataMetadata = taskDataMetadata.Result.Data;
                    var cowsData = taskCowsData.Result.Data;
                    var milkData = taskMilkData.Result.Data;
                    // The wrapper is reused after the first load, so its selected tab survives
                    // timer refreshes. Build is awaited in both branches.
                    if (MilkingKpiWrapper == null)
                        MilkingKpiWrapper = new MilkingKpiWrapper(dataMetadata, cowsData, milkData);
                    else
                        MilkingKpiWrapper.UpdateData(dataMetadata, cowsData, milkData);
                    await MilkingKpiWrapper.Build();
                }
                // Handled independently of the KPI block. Missing abnormal data leaves the
                // previous rows on screen.
                if (taskAbnormalData.Result.HasData)
                {
                    if (AbnormalMilkingWrapper == null)
                        AbnormalMilkingWrapper = new AbnormalMilkingWrapper(taskAbnormalData.Result.Data);
                    else
                        AbnormalMilkingWrapper.UpdateModel(taskAbnormalData.Result.Data);
                    await AbnormalMilkingWrapper.BuildItemList();
                }
            }
            finally
            {
                // Runs on success and failure alike, so IsLoading never stays stuck true.
                UnRegisterForNetWorkError();
                IsLoading = false;
                ViewModelInitialize = true;
            }
        }
        #endregion
    }
}
