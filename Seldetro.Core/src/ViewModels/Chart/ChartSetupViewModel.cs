/*
 * Drives the chart settings screen. Initialize reads the toolbar options from the navigation
 * parameter and takes the app's current chart setting. It snapshots that setting with Copy, builds
 * the optional save/restore menu, picks a title by graph type and lists the visible series rows.
 * Save sends the setup to the data service and closes the screen. Reset loads server defaults
 * through SetData, then closes the screen. Cancel restores the snapshot, and Apply closes without
 * saving. The save, reset and apply paths publish a RefreshMessage through
 * RaiseLocalSetupModelMessage, which first copies shift milk row selections into the model.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.ViewModels.Setup;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.Chart
{
    [Versioning( type: ViewModelType.ChartSetupViewModel , version: "1.0" )]
    public class ChartSetupViewModel : BaseSetupViewModel<InitParamsWithType<ActionEventToolbarParams>>
    {
        #region Fields

        private ObservableCollection<SetupMenu> _menu;

        #endregion

        #region Properties

        public ObservableCollection<SetupMenu> Menu
        {
            get { return _menu; }
            // Raises no change notification, unlike CloseMenu.
            set { _menu = value; }
        }

        public bool IsFinishingEntity { get; set; }

        /// <summary>
        /// When this value turns to true the setup must be one key selected
        /// </summary>
        public bool EnforceSetupMustHaveAtLeastOneChoice { get; set; }

        public string MenuTitle => TextSource[ "CowChartSetupView_MoreActions" ];

        public bool CloseMenu
        {
            get { return _closeMenu; }
            // Raises a change on every set, even when the value is already true, so each save or
            // reset notifies again.
            set
            {
                _closeMenu = value;
                RaisePropertyChanged( nameof( CloseMenu ) );
            }
        }

        #endregion

        #region Privates

        private bool _closeMenu;
        private IChartSettingViewModel<BaseSetupModel> _currentChartSetting;
        #endregion

        #region Inizialization
        public override async Task Initialize ( )
        {
            await base.Initialize();
            // Without a navigation parameter the toolbar flags and
            // EnforceSetupMustHaveAtLeastOneChoice keep their defaults.
            if ( NavigationParameter != null )
            {
                IsFinishingEntity = NavigationParameter.BooleanValue;
                ToolbarWrapper.HasMenu = NavigationParameter.Paramater.HasMenu;
                ToolbarWrapper.HasSavePreferencesButton = NavigationParameter.Paramater.HasSavePreferencesButton;
                EnforceSetupMustHaveAtLeastOneChoice = NavigationParameter.Paramater.EnforceSetupMustHaveAtLeastOneChoice;
            }

            _currentChartSetting = AppServices.AppRepository.CurrentChartSetting;

            // The snapshot is taken before any row is shown for editing, so OnCancel and
            // DidDataChange have the state the screen opened with.
            await _currentChartSetting.Copy();

            if ( ToolbarWrapper.HasMenu )
            {
                Menu = new ObservableCollection<SetupMenu>()
                {
                    new SetupMenu()
                    {
                        Color = "#01646E" ,
                        Title = TextSource[ "CowChartSetupView_SaveSetup" ] ,
                        IconName = "save" ,
                        Command = SaveCommand
                    } ,
                    new SetupMenu()
                    {
                        Color = "#01646E" ,
                        Title = TextSource[ "CowChartSetupView_RestoreDefault" ] ,
                        IconName = "restore" ,
                        Command = ResetCommand
                    }
                };
            }

            // A graph type with no case leaves Title as it was. For example,
            // FinishingGroupDailyHeatStressGraph, which FinishingDailyHeatStressSettingViewModel
            // reports, has no case here.
            switch ( _currentChartSetting.ChartGraphType )
            {
                case GraphType.ReproductionGraph:
                    Title = TextSource[ "CowChartSetupView_HeatTitle" ];
                    break;
                case GraphType.HealthGraph:
                case GraphType.FinishingHealthGraph:
                    Title = TextSource[ "CowChartSetupView_HealthTitle" ];
                    break;
                case GraphType.ShiftMilkGraph:
                    Title = TextSource[ "CowChartSetupView_ShiftMilkTitle" ];
                    break;
                case GraphType.RoutineHeatStress:
                    Title = TextSource[ "CowChartSetupView_GroupHeatStressTitle" ];
                    break;
                case GraphType.BranchHeatStressGraph:
                case GraphType.DailyHeatStress:
                    Title = TextSource[ "CowChartSetupView_DailyHeatStressTitle" ];
                    break;
                case GraphType.ExpectedCalving:
                    Title = TextSource[ "ExpectedCalvingChartSetupView_SeriesTitle" ];
                    break;
            }
            ToolbarWrapper.Title = Title;
            MainSectionText = TextSource[ "CowChartSetupView_SeriesTitle" ];

            // Only visible rows are listed; a null result at any step falls back to an empty list.
            var wrap = _currentChartSetting?.GetSeriesInfoWrapper()?.Where( item => item.IsVisible )?.ToList()
                ?? new System.Collections.Generic.List<SetupInfoWrapper>();

            if ( EnforceSetupMustHaveAtLeastOneChoice )
            {
                // Each row gets a callback so that a change in selection can re-run
                // UpdateSelectableItems and lock the last selected row.
                wrap.ForEach( i => i.RefreshSelectedState = UpdateSelectableItems );                
            }
            MainRowsInfo = new ObservableCollection<SetupInfoWrapper>( wrap );          
        }

        #endregion

        #region Commands

        protected override async Task OnResetCommand ( )
        {
            try
            {
                IsLoading = true;
                TrackChartEvent( "restore" );

                // Asks the data service for the default setup of the current graph type.
                var result = await AppServices.DataService.ResetSetupAsObject( _currentChartSetting.ChartGraphType );

                // When no defaults come back, the model stays as edited, but OnSave still
                // publishes and closes.
                if ( result != null && result.Data != null )
                {
                    // The result is discarded; JSON that deserializes to null leaves
                    // ProtectedSetupModel null.
                    _ = _currentChartSetting.SetData( result.Data.ToString() );
                    // The rows follow the defaults, so the shift milk rows copied back on save keep them.
                    MainRowsInfo = new ObservableCollection<SetupInfoWrapper>( _currentChartSetting.GetSeriesInfoWrapper() );
                }

                await OnSave();
                CloseMenu = true;
            }
            catch ( Exception ex )
            {
                // A failure is logged and the screen stays open; finally still clears IsLoading.
                AppServices.LogService.HandleException( ex );
            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override async Task OnSaveCommand ( )
        {
            try
            {
                // The base save logic runs before IsLoading is raised and before the setup is
                // sent.
                await base.OnSaveCommand();
                IsLoading = true;
                var result = await AppServices.DataService.SetSetup( _currentChartSetting.ChartGraphType , _currentChartSetting.ProtectedSetupModel );

                // On a server error the user sees a message and the screen stays open. No
                // analytics event or refresh is sent.
                if ( result.HasError )
                {
                    AppServices.NotifyUserProvider.ShowError( TextSource[ "General_Failed" ] ,
                                                              TextSource[ "General_InternalServerError" ] );
                    return;
                }

                TrackChartEvent( "save" );
                CloseMenu = true;
                await OnSave();
            }
            finally
            {
                IsLoading = false;
            }
        }

        protected override async Task OnCancel ( )
        {
            // The snapshot is restored before the message goes out, so listeners that read the
            // setting see the state the screen opened with.
            _currentChartSetting.ResetToOriginal();

            TrackChartEvent( "cancel" );
            // False tells listeners that no refresh is needed.
            AppServices.MvxMessenger.Publish( new RefreshMessage( this , false ) );

            await base.OnCancel();
        }

        protected override async Task OnApplyWithoutSavingCommand ( )
        {
            TrackChartEvent( "apply" );
            // Publishes without calling SetSetup, so the change applies locally only;
            // DidDataChange decides whether a refresh is requested.
            RaiseLocalSetupModelMessage();
            await base.OnApplyWithoutSavingCommand();
        }

        /// <summary>
        /// Keeps at least one row selected. With rows A, B and C and only A selected, A gets
        /// CanBeSelected false so it cannot be cleared. Once B is also selected, the count is 2 and
        /// every row is selectable again. With none selected, all rows stay selectable.
        /// </summary>
        private void UpdateSelectableItems()
        {
            var selected = MainRowsInfo.Where( i => i.IsSelected ).ToList();
           
            if ( selected.Count == 1 )
            {
                selected[ 0 ].CanBeSelected = false;
                return;
            }         
               
            MainRowsInfo.ForEach( i => i.CanBeSelected = true );
        }

        #endregion

        #region Private Methods

        private void RaiseLocalSetupModelMessage ( bool? needRefresh = null )
        {
            // Runs first so shift milk selections made on the rows are in the model before it is
            // compared with the snapshot.
            UpdateSetupModelForShiftMilkChart();

            // Every shown caller passes nothing, so the change check against the snapshot always
            // decides the flag.
            needRefresh ??= _currentChartSetting.DidDataChange();

            AppServices.MvxMessenger.Publish( new RefreshMessage( this , needRefresh.Value ) );
        }

        private async Task OnSave ( )
        {
            RaiseLocalSetupModelMessage();
            AppServices.ApplicationProvider.HideKeyBoard();
            // Closing follows the message, so listeners receive the refresh before the screen goes
            // away.
            await AppServices.NavigationService.CloseViewModel( this );
        }

        /// <summary>
        /// Save user action in analyics
        /// </summary>
        private void TrackChartEvent ( string analyticKey ) => AppServices.AnalyticBizModelProvider.TrackEvent( _currentChartSetting.ChartGraphType.ToString() , analyticKey , IsFinishingEntity );

        private void UpdateSetupModelForShiftMilkChart()
        {
            // Only a shift milk setup with a series list gets row selections copied back; any
            // other case returns unchanged.
            if ( _currentChartSetting.ChartGraphType != GraphType.ShiftMilkGraph
                || !( _currentChartSetting.ProtectedSetupModel is ShiftMilkSetupModel shiftMilkSetupModel )
                || shiftMilkSetupModel.Series == null )
            {
                return;
            }

            foreach ( ShiftMilkSetupSeries series in shiftMilkSetupModel.Series )
            {
                // Rows are matched to series by title equal to the series name, and the first
                // match wins. A series with no matching row keeps its current selection.
                var selectedSeries = MainRowsInfo.FirstOrDefault( x => x.Title == series.Name );
                if ( selectedSeries != null )
                {
                    series.IsSelected = selectedSeries.IsSelected;
                }
            }
        }

        #endregion
    }
}
