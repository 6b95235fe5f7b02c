/*
 * Drives a card's chart panel: it holds the graph types the entity may show, the selected type,
 * that type's setting view model, the fetched graph result and the legend that changes as the user
 * touches chart points. SetPossibleGraphTypes fills the choices and picks a selection.
 * SetChartType, or a return from setup, then calls RefreshChartData, which resolves a cached or
 * newly loaded setting, fetches data through the abstract GetGraphResult, cleans the series and
 * picks the legend update handler. The setup command puts the current setting in the shared app
 * repository, subscribes to RefreshMessage and opens the setup page; the message brings the edited
 * setting back through SetLocalSetup. Subclasses supply data access and override SetLegend to
 * render the legend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Chart.Setup.Branch;
using Seldetro.Core.Models.Chart.Setup.Cow;
using Seldetro.Core.Models.Chart.Setup.Group;
using Seldetro.Core.Models.Chart.ShiftMilk;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.NavigationsArgs;
using Seldetro.Core.ViewModels.Cards.Infra;
using Seldetro.Core.ViewModels.Chart;
using Seldetro.Core.ViewModels.Chart.BranchCharts;
using Seldetro.Core.ViewModels.Chart.CowCharts;
using Seldetro.Core.ViewModels.Chart.GroupChars;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Seldetro.Core.ViewModels.Cards
{
	[Versioning(ViewModelType.BaseChartViewModel, "1.0")]
	public abstract class BaseChartViewModel : BaseViewModel<InitParams>, ICardChartViewModel
	{
		/// <summary>
		/// Day counts sent as the days argument of GetGraphResult for health, reproduction and
		/// shift milk graphs; every other graph type sends null.
		/// </summary>
		private const int HealthGraphDefaultDaysCount = 40;
		private const int ReproductionGraphDefaultDaysCount = 32;
		private const int ShiftMilkGraphDefaultDaysCount = 30;
		/// <summary>
		/// Token of the RefreshMessage subscription made when setup opens. It is null while no
		/// subscription is held, so OnSetupCommand subscribes once and RemoveSetupModelMessage
		/// knows what to drop.
		/// </summary>
		private MvxSubscriptionToken _localSetupToken;
		/// <summary>
		/// Set true at the start of each refresh and false when the refresh yields no graph result,
		/// so setup cannot open for a graph without data.
		/// </summary>
		private bool _canNavigateSetup;
		/// <summary>
		/// Implemented by each card type to fetch one graph for an entity id and a graph id.
		/// SetGraphResult always passes null series and events, and passes a day count only for
		/// some graph types.
		/// </summary>
		public abstract Task<WebResult<GraphResultModel>> GetGraphResult(int cowId, int graphId, string series = null, string events = null, string days = null);

		/// <summary>
		/// Setting view models cached per graph type by SetCurrentChartSetting. A forced full
		/// refresh empties the cache and OnDestroy sets it to null.
		/// </summary>
		protected Dictionary<GraphType, IChartSettingViewModel<BaseSetupModel>> _chartSettings;

		public override void ViewCreated()
		{
			base.ViewCreated();
			// Each new view starts with blank legend values and HasData false, so no stale chart
			// shows before the first refresh completes.
			ClearChartData();
		}

		/// <summary>
		/// Receives the translated name of each newly selected graph.
		/// </summary>
		public Action<string> SetLeftTextToolbar { get; private set; }
		/// <summary>
		/// Set true when the setup page opens and reset when SetLocalSetup handles the returning
		/// message.
		/// </summary>
		public bool IgnoreOrientation { get; private set; }
		public GraphResultModel GraphResult { get; protected set; }
		/// <summary>
		/// One-shot initial selection. SetPossibleGraphTypes reads it once and resets it to None.
		/// </summary>
		public GraphType InitGraphValue { get; set; }
		public bool NavigatedToSubPage { get; set; }
		protected bool HasSetupMenu { get; set; } = true;
		protected bool EnforceSetupMustHaveAtLeastOneChoice { get; set; }

		#region viewModel properties

		/// <summary>
		/// The owning card supplies the entity id, type and plan, the finishing flag and the
		/// toolbar used here.
		/// </summary>
		protected readonly IBaseEntityCardViewModel _parentCard;

		private bool _isVisibleSelectedGraphView;
		public bool IsVisibleSelectedGraphView
		{
			get => _isVisibleSelectedGraphView;
			set
			{
				_isVisibleSelectedGraphView = value;
				RaisePropertyChanged(() => IsVisibleSelectedGraphView);
			}
		}

		private bool _isEventsVisible;
		public bool IsEventsVisible
		{
			get => _isEventsVisible;
			set => SetProperty(ref _isEventsVisible, value);
		}
		private ChartTypeItem _selectedGraph;

		public ChartTypeItem SelectedGraph
		{
			get => _selectedGraph;
			set
			{
				// After storing the value the setter updates the toolbar text and the shift milk
				// flag, then flags each item in GraphTypesItems as selected only when its graph
				// type matches, so the picker highlights the current type.
				SetProperty(ref _selectedGraph, value);
				SetLeftTextToolbar?.Invoke(_selectedGraph.NameTranslation);
				IsShiftMilkGraphSelected = _selectedGraph?.GraphType == GraphType.ShiftMilkGraph;
				if (GraphTypesItems.IsNullOrEmpty())
				{
					return;
				}
				foreach (var item in GraphTypesItems)
				{
					item.IsSelected = item.GraphType == _selectedGraph.GraphType;
				}
			}
		}

		private bool _isShiftMilkGraphSelected;
	    public bool IsShiftMilkGraphSelected
	    {
	        get => _isShiftMilkGraphSelected;
	        set => SetProperty(ref _isShiftMilkGraphSelected, value);
	    }
		private List<ChartTypeItem> _graphTypesItems;
		public List<ChartTypeItem> GraphTypesItems
		{
			get => _graphTypesItems;
			set => SetProperty(ref _graphTypesItems, value);
		}



		private IChartSettingViewModel<BaseSetupModel> _currentChartSetting;
		public IChartSettingViewModel<BaseSetupModel> CurrentChartSetting
		{
			get => _currentChartSetting;
			set
			{
				// A non-null setting rebuilds its legend, copies those items into LegendItems and
				// asks SetLegend to render them. Assigning null leaves LegendItems unchanged.
				SetProperty(ref _currentChartSetting, value);
				if (_currentChartSetting == null)
					return;
				_currentChartSetting.BuildLegend();
				LegendItems = _currentChartSetting.LegendItems;
				SetLegend();
			}
		}
		private List<ChartLegendItem> _legendItems;

		public List<ChartLegendItem> LegendItems
		{
			get => _legendItems;
			set => SetProperty(ref _legendItems, value);
		}
		private string _categoryValue;

		public string CategoryValue
		{
			get => _categoryValue;
			set => SetProperty(ref _categoryValue, value);
		}

		private bool _hasData;

		public bool HasData
		{
			get => _hasData;
			set => SetProperty(ref _hasData, value);
		}

		private CoreOrientation _orientation;
		public CoreOrientation Orientation
		{
			get => _orientation;
			set
			{
				// SetProperty returns true only when the value changes, so the message and the
				// analytics event fire only on a real rotation. The landscape check runs on every
				// assignment and hides the graph type picker.
				if (SetProperty(ref _orientation, value))
				{
					RaiseOrientationChangedMessage();
					AppServices.AnalyticBizModelProvider.TrackEvent("graph_change_rotation", Orientation.ToString(), _parentCard.IsFinishingEntity);
				}
				if (_orientation == CoreOrientation.Landscape)
				{
					IsVisibleSelectedGraphView = false;
				}
			}
		}



		// Calculated Graphs Series
		public StandardGraphModel CalcSTDRumination { get; set; }
		public StandardGraphModel CalcSTDActivity { get; set; }

		private GraphConsistencyInfo _consistencyInfo;
		public GraphConsistencyInfo ConsistencyInfo
		{
			get => _consistencyInfo;
			set => SetProperty(ref _consistencyInfo, value);
		}
		#endregion

		/// <summary>
		/// BaseChartViewModel
		/// </summary>
		/// <param name="parentCard"></param>
		protected BaseChartViewModel(IBaseEntityCardViewModel parentCard, Action<string> setLeftTextToolbar) : base()
		{
			// Collections start empty so bindings and cache lookups work before the first refresh.
			ConsistencyInfo = new GraphConsistencyInfo();
			LegendItems = new List<ChartLegendItem>();
			_chartSettings = new Dictionary<GraphType, IChartSettingViewModel<BaseSetupModel>>();
		    GraphTypesItems = new List<ChartTypeItem>();

			_parentCard = parentCard;
			SetLeftTextToolbar = setLeftTextToolbar;
		}
		#region actions & commands

		private IMvxAsyncCommand _setChartTypeCommand;
		public ICommand SetChartTypeCommand
		{
			get
			{
				// Created once on first access and reused afterwards.
				_setChartTypeCommand = _setChartTypeCommand ?? new MvxAsyncCommand<ChartTypeItem>(SetChartType);
				return _setChartTypeCommand;
			}
		}

		private IMvxAsyncCommand _setupCommand;
		public ICommand SetupCommand
		{
			get
			{
				_setupCommand = _setupCommand ?? new MvxAsyncCommand(OnSetupCommand);
				return _setupCommand;
			}
		}

		#endregion

		/// <summary>
		/// Handles the RefreshMessage sent when the setup page closes. It drops the subscription
		/// first, so each setup visit gets at most one callback. Only when the message asks for a
		/// refresh does it take the edited setting back from the shared repository and reload
		/// without registering a network retry.
		/// </summary>
		public void SetLocalSetup(RefreshMessage setupMessage)
		{
			IgnoreOrientation = false;
			RemoveSetupModelMessage();
			if (setupMessage == null || !setupMessage.ToRefresh)
			{
				return;
			}
			CurrentChartSetting = AppServices.AppRepository.CurrentChartSetting;
			RefreshChartData(false).SafeFireAndForget();
		}

		/// <summary>
		/// Order matters here: the setting is resolved before the fetch because the shift milk path
		/// of SetGraphResult writes into the current setting, and series are cleaned before the
		/// extension step. Exceptions are logged, not rethrown. The finally block unregisters the
		/// retry and clears IsLoading even on the early return.
		/// </summary>
		public async Task RefreshChartData(bool register = true, bool needToForceFullRefresh = false)
		{
			NavigatedToSubPage = false;
			_canNavigateSetup = true;
			try
			{
				IsLoading = true;

				if (register)
				{
					// On a network error the stored action runs the whole refresh again with
					// default arguments, so it registers itself again.
					RegisterForNetWorkError(() => RefreshChartData());
				}

				GraphResult = null;
				ClearChartData();
				if (needToForceFullRefresh)
				{
					// Dropping the cache makes SetCurrentChartSetting reload setup from the data
					// service for every type.
					_chartSettings?.Clear();
				}
				await SetCurrentChartSetting();
				await SetGraphResult();
				// Without a result, HasData stays false from ClearChartData and setup is blocked.
				if (GraphResult == null)
				{
					_canNavigateSetup = false;
					return;
				}
				FixGraphSeriesValues();
				await RefreshChartDataExtension();
				HasData = true;
			}
			catch (Exception ex)
			{
				AppServices.LogService.HandleException(ex);
			}
			finally
			{
				UnRegisterForNetWorkError();
				IsLoading = false;
			}
		}
		/// <summary>
		/// Base step after a successful fetch; it only picks the legend handler.
		/// </summary>
		public virtual Task RefreshChartDataExtension()
		{
			UpdateLegendAction();
			return Task.FromResult(0);
		}

		public virtual void SetLegend(bool showBarLegend = false)
		{
			//Must be overriden for each chart
		}

		protected Action<string, DateTime, SeriesNames, bool> _updateLegendAction;

		/// <summary>
		/// Picks the method that UpdateLegend forwards chart touches to. For example,
		/// RoutineRuminationConsistency maps to UpdateLegendConsistency, ShiftMilkGraph to
		/// UpdateShiftMilkLegend, and any unlisted type to UpDateLegendDateAndTime.
		/// </summary>
		public void UpdateLegendAction()
		{
			switch (SelectedGraph.GraphType)
			{
				case GraphType.BranchHeatStressGraph:
					_updateLegendAction = UpDateLegendDateAndTime;
					break;
				case GraphType.BranchConsistencyGraph:
				case GraphType.RoutineRuminationConsistency:
				case GraphType.DailyHeatStress:
					_updateLegendAction = UpdateLegendConsistency;
					break;
				case GraphType.ShiftMilkGraph:
					_updateLegendAction = UpdateShiftMilkLegend;
					break;
				default:
					_updateLegendAction = UpDateLegendDateAndTime;
					break;
			}
		}

		/// <summary>
		/// Reuses a cached setting that has setup; otherwise it loads setup for the types in the
		/// switch below. With no selection, default(GraphType) is the lookup key.
		/// </summary>
		public virtual async Task SetCurrentChartSetting()
		{
			var graphType = SelectedGraph?.GraphType ?? default(GraphType);
			if (_chartSettings != null && _chartSettings.ContainsKey(graphType))
			{
				CurrentChartSetting = _chartSettings[graphType];
			}
			else
			{
				CurrentChartSetting = null;
			}
			// A cached setting without setup is also reloaded, not reused.
			if (CurrentChartSetting == null || !CurrentChartSetting.HasSetup)
			{
				switch (graphType)
				{
					case GraphType.ReproductionGraph:
						CurrentChartSetting = await SetSetupModel<HeatSetupModel, HeatChartSettingViewModel>();
						break;
					case GraphType.FinishingHealthGraph:
						CurrentChartSetting = await SetSetupModel<HealthFinishingSetupModel, HealthFinishingChartSettingViewModel>();
						break;
					case GraphType.HealthGraph:
						CurrentChartSetting = await SetSetupModel<HealthSetupModel, HealthChartSettingViewModel>();
						break;
					case GraphType.ShiftMilkGraph:
						CurrentChartSetting = await SetSetupModel<ShiftMilkSetupModel, ShiftMilkChartSettingViewModel>();
						break;
					case GraphType.RoutineHeatStress:
						CurrentChartSetting = await SetSetupModel<GroupHeatStressSetupModel, RoutineHeatStressSettingViewModel>();
						break;
					case GraphType.DailyHeatStress:
						CurrentChartSetting = await SetSetupModel<GroupDailyHeatStressSetupModel, DailyHeatStressSettingViewModel>();
						break;
					case GraphType.FinishingGroupDailyHeatStressGraph:
						CurrentChartSetting = await SetSetupModel<FinishingGroupDailyHeatStressSetupModel, FinishingDailyHeatStressSettingViewModel>();
						break;
					case GraphType.BranchHeatStressGraph:
						CurrentChartSetting = await SetSetupModel<BranchHeatStressSetupModel, BranchHeatStressSettingViewModel>();
						break;
				}

				//cache setting view model
				if (CurrentChartSetting != null)
				{
					// Types outside the switch end with a null setting and get the fixed legend
					// from AddLegendItems instead.
					_chartSettings?.AddOrUpdate(graphType, CurrentChartSetting);
				}
				else
				{
					AddLegendItems();
				}
			}
		}

		/// <summary>
		/// GraphResult ends null when no graph is selected, when the request fails or returns no
		/// data, or when it has no series; failure also shows a server error. A shift milk result
		/// with series first fills the setting from its series and then returns early.
		/// </summary>
		public virtual async Task SetGraphResult()
		{
			GraphResultModel tempGraphResult = null;
			if (SelectedGraph != null)
			{
				string series = null;
				string events = null;
				string days = null;
				switch (SelectedGraph.GraphType)
				{
					case GraphType.HealthGraph:
					case GraphType.FinishingHealthGraph:
						//Currently default value is 40 days
						days = HealthGraphDefaultDaysCount.ToString();
						break;
					case GraphType.ReproductionGraph:
						//Currently default value is 32 days
						days = ReproductionGraphDefaultDaysCount.ToString();
						break;
					case GraphType.ShiftMilkGraph:
						days = ShiftMilkGraphDefaultDaysCount.ToString();
						break;
				}

				// The integer value of the graph type enum is sent as the graph id.
				var resultModelWebResult = await GetGraphResult(_parentCard.EntityId, (int)SelectedGraph.GraphType, series, events, days);
				if (resultModelWebResult.HasError || !resultModelWebResult.HasData)
				{
					ErrorHelper.ShowInternalServerError();
				}
				else
				{
					//Shift milk fix
					if (SelectedGraph.GraphType == GraphType.ShiftMilkGraph && resultModelWebResult.Data is ShiftMilkGraphResultModel shiftMilkResult && shiftMilkResult.Series.IsNotNullOrEmpty())
					{
						//Update setup from result
						UpdateShiftMilkSettingsFromGraphResult(shiftMilkResult);
						GraphResult = shiftMilkResult;
						return;
					}
					else
					{
						//Only if any results have been corrected are any series results displayed
						if (resultModelWebResult.Data.Series.IsNotNullOrEmpty())
						{
							tempGraphResult = resultModelWebResult.Data;
						}
					}
				}
			}
			GraphResult = tempGraphResult;
		}
		/// <summary>
		/// Called for each touched point and forwarded to the handler chosen by UpdateLegendAction.
		/// It does nothing before a handler is chosen or after OnDestroy.
		/// </summary>
		public virtual void UpdateLegend(string val, DateTime date, SeriesNames seriesName, bool isWarning)
		{
			_updateLegendAction?.Invoke(val, date, seriesName, isWarning);
		}

		/// <summary>
		/// Blanks each legend value, warning colour and marker colour, plus the category caption,
		/// then hides events. After OnDestroy LegendItems is null, and the method returns before
		/// touching IsEventsVisible.
		/// </summary>
		public virtual void ClearLegendData()
		{
			if (LegendItems == null)
				return;
			foreach (var legendItem in LegendItems)
			{
				legendItem.Value = "";
				legendItem.SetWarningColor(false);
				CategoryValue = "";
				legendItem.MarkerColor = string.Empty;
			}
			IsEventsVisible = false;
		}
		/// <summary>
		/// Choosing the already selected item only closes the picker. Otherwise the new selection
		/// clears the legend and reloads. The analytics event is in finally, so reselections and
		/// failures are recorded too.
		/// </summary>
		public virtual async Task SetChartType(ChartTypeItem graphType)
		{
			try
			{
				IsVisibleSelectedGraphView = false;
				if (SelectedGraph == graphType)
				{
					return;
				}

				SelectedGraph = graphType;
				ClearLegendData();
				await RefreshChartData();
			}
			catch (Exception ex)
			{
				AppServices.LogService.HandleException(ex);
			}
			finally
			{
				AppServices.AnalyticBizModelProvider.TrackEvent("graph_change_type", SelectedGraph?.GraphType.ToString(), _parentCard.IsFinishingEntity);
			}
		}


		public virtual void UpDateLegendDateAndTime(string val, DateTime date, SeriesNames seriesName, bool isWarning)
		{
			// For example, 5 March at 14:07 gives "Mar 5, 14:07" under an English culture.
			CategoryValue = date.ToString("MMM d, H:mm");
			var legendItem = LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);
			// Series without a legend item, or whose item is empty, leave the legend unchanged
			// apart from the caption.
			if (legendItem == null || legendItem.IsEmpty)
			{
				return;
			}
			if (!string.IsNullOrEmpty(legendItem.ValueFormat))
			{
				// ValueFormat takes the raw text as argument 0, so a format such as "{0} kg" turns
				// "12.5" into "12.5 kg".
				val = string.Format(legendItem.ValueFormat, val);
			}
			legendItem.SetWarningColor(isWarning);
			// Text containing "nan" in any case, such as "NaN", is shown as blank.
			legendItem.Value = val.ToLower().Contains("nan") ? string.Empty : val;
		}

		/// <summary>
		/// Updates the value as usual, then colours the marker by the type of the data point behind
		/// the touched value.
		/// </summary>
		public void UpdateShiftMilkLegend(string val, DateTime date, SeriesNames seriesName, bool isWarning)
		{
			UpDateLegendDateAndTime(val, date, seriesName, isWarning);
			if (!(GraphResult is ShiftMilkGraphResultModel graphResult))
				return;

			var legendItem = LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);
			var shift = graphResult.Series.FirstOrDefault(x => x.ShiftName == seriesName);
			// val here is the unformatted argument, because the call above changed only its own
			// copy. A point matches on exact date and on Y rounded to one decimal: Y 12.34 becomes
			// "12.3" and matches val "12.3".
			var point = shift?.Values.FirstOrDefault(x =>  x.Date == date && x.Y.HasValue && String.Format("{0}", Math.Round((double)x.Y, 1)) == val);
			if (legendItem != null && point != null)
			{
				// Na clears the marker, Calculated and Manual get their own fixed colours, and any
				// other type keeps the current marker colour.
				legendItem.MarkerColor = point.Type == LegendPointModelType.Na
					? string.Empty
					: point.Type == LegendPointModelType.Calculated
						? "#E42420"
						: point.Type == LegendPointModelType.Manual
							? "#FFBAB2"
							: legendItem.MarkerColor;
			}
		}
		/// <summary>
		/// Same steps as UpDateLegendDateAndTime, but as a separate virtual method, so subclasses
		/// can override consistency legends on their own.
		/// </summary>
		public virtual void UpdateLegendConsistency(string val, DateTime date, SeriesNames seriesName, bool isWarning)
		{
			CategoryValue = date.ToString("MMM d, H:mm");
			var legendItem = LegendItems.FirstOrDefault(l => l.Setting.SeriesName == seriesName);
			if (legendItem == null || legendItem.IsEmpty)
			{
				return;
			}
			if (!string.IsNullOrEmpty(legendItem.ValueFormat))
			{
				val = string.Format(legendItem.ValueFormat, val);
			}
			legendItem.SetWarningColor(isWarning);
			legendItem.Value = val.ToLower().Contains("nan") ? string.Empty : val;
		}
		/// <summary>
		/// Creates a fresh setting view model through its parameterless constructor and loads setup
		/// for the selected type. On a load error, only shift milk gets a setup model; other types
		/// return the view model without one.
		/// </summary>
		protected async Task<ViewModel> SetSetupModel<Model, ViewModel>()
			where Model : BaseSetupModel
			where ViewModel : ChartSettingViewModel<Model>
		{
			var vm = Activator.CreateInstance<ViewModel>();
			var setupModelResult = await AppServices.DataService.GetSetup<Model>(SelectedGraph.GraphType);
			if (!setupModelResult.HasError)
			{
				vm.SetSetupModel(setupModelResult.Data);
			}
			else if (SelectedGraph.GraphType == GraphType.ShiftMilkGraph) //In this special case, setup does not exist
			{
				// The empty list lets UpdateShiftMilkSettingsFromGraphResult build the series from
				// the graph result later.
				vm.SetSetupModel(new ShiftMilkSetupModel { Series = new List<ShiftMilkSetupSeries>() });
			}

			return vm;
		}

		/// <summary>
		/// Builds one item per allowed type, with its index, and flags the last item. Selection
		/// priority is the one-shot InitGraphValue, then the current selection if it is still
		/// offered, then the first item. With a single type, the toolbar's left icon is hidden and
		/// given a no-op command.
		/// </summary>
		public virtual void SetPossibleGraphTypes()
		{
			IsVisibleSelectedGraphView = false;
			var graphTypes = AppServices.BizModelRepository.GetGraphTypes(_parentCard.EntityApplicationPlan, _parentCard.EntityType, AppServices.LoginService.LoginData.IsBizModel);
			var items = new List<ChartTypeItem>();
			for (var i = 0; i < graphTypes.Count; i++)
			{
				items.Add(new ChartTypeItem(graphTypes[i], i));
				if (i == graphTypes.Count - 1)
				{
					items[i].IsLast = true;
				}
			}
			GraphTypesItems = items;
			if (GraphTypesItems.Count <= 0)
			{
				return;
			}

			ChartTypeItem selectedItem;
			if (InitGraphValue != default(GraphType))
			{
				// Finishing entities get the finishing health graph in place of the standard
				// health graph.
				if (_parentCard.IsFinishingEntity && InitGraphValue == GraphType.HealthGraph)
				{
					InitGraphValue = GraphType.FinishingHealthGraph;
				}
				selectedItem = GraphTypesItems.FirstOrDefault(gt => gt.GraphType == InitGraphValue);
				// If the requested type is not offered, selectedItem is null and SelectedGraph
				// keeps its previous value.
				InitGraphValue = GraphType.None;
			}
			else if (SelectedGraph != null && GraphTypesItems.Any(gt => gt.GraphType == SelectedGraph.GraphType))
			{
				selectedItem = items.FirstOrDefault(gt => gt.GraphType == SelectedGraph.GraphType);
			}
			else
			{
				selectedItem = items.FirstOrDefault();
			}

			if (selectedItem != null)
			{
				SelectedGraph = selectedItem;
			}

			if (GraphTypesItems.Count == 1 && _parentCard?.ToolbarViewModel != null)
			{
				_parentCard.ToolbarViewModel.HasLeftIcon = false;
				_parentCard.ToolbarViewModel.OnClickLeftIcon = new MvxCommand(() => { });
			}
		}

		/// <summary>
		/// When the card comes from the presenter, state is kept. Otherwise it releases the
		/// subscription and all chart state, after which UpdateLegend and ClearLegendData do
		/// nothing.
		/// </summary>
		public override void OnDestroy()
		{
			base.OnDestroy();
			if (_parentCard.FromPresenter)
			{
				return;
			}
			RemoveSetupModelMessage();
			LegendItems = null;
			GraphResult = null;
			CurrentChartSetting = null;
			_chartSettings = null;
			_updateLegendAction = null;
		}

		/// <summary>
		/// Fixed legend for graph types that end without a setting model; any type not listed gets
		/// an empty list. The consistency cases restyle the average rumination item as a line with
		/// its own title and icon, and drop its value format so the raw value shows.
		/// </summary>
		protected virtual void AddLegendItems()
		{
			var list = new List<ChartLegendItem>();
			switch (SelectedGraph.GraphType)
			{
				case GraphType.RoutineRumination:
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineRuminationCalculation));
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineAverageRuminationCalculation));
					break;
				case GraphType.RoutineActivity:
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineActivityCalculation));
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRoutineAverageActivityCalculation));
					break;
				case GraphType.DailyHeatStress:
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.AverageDailyRuminationByDailySummaryCalculation));
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRuminationVariabilityByDailySummaryCalculation));
					break;
				case GraphType.RoutineRuminationConsistency:
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.GroupRuminationVariabilityByDailySummaryCalculation));
					var averageDailyRuminationByDailySummaryCalculation = ChartHelper.GetChartLegendItem(SeriesNames.AverageDailyRuminationByDailySummaryCalculation);
					averageDailyRuminationByDailySummaryCalculation.Title = TextSource["GroupChartView_LegendAverageDailyRum"];
					averageDailyRuminationByDailySummaryCalculation.Setting.SeriesType = SeriesTypes.Line;
					averageDailyRuminationByDailySummaryCalculation.IconName = "graph_series_line";
					averageDailyRuminationByDailySummaryCalculation.ValueFormat = null;
					list.Add(averageDailyRuminationByDailySummaryCalculation);
					break;
				case GraphType.BranchConsistencyGraph:
				case GraphType.FinishingGroupConsistencyGraph:
					list.Add(ChartHelper.GetChartLegendItem(SeriesNames.VariabilityOfDailyRumination));
					var averageDailyRumination = ChartHelper.GetChartLegendItem(SeriesNames.AverageDailyRumination);
					averageDailyRumination.Title = TextSource["GroupChartView_LegendAverageDailyRum"];
					averageDailyRumination.Setting.SeriesType = SeriesTypes.Line;
					averageDailyRumination.IconName = "graph_series_line";
					averageDailyRumination.ValueFormat = null;
					list.Add(averageDailyRumination);
					break;
			}
			LegendItems = list;
		}
		public void ClearChartData()
		{
			ClearLegendData();
			HasData = false;
		}


		private void RaiseOrientationChangedMessage()
		{
			AppServices.MvxMessenger.Publish(new OrientationChangedMessage(this) { Orientation = Orientation });
		}
		/// <summary>
		/// Blocked when the last refresh had no data or there is no setting. The setup page reads
		/// the setting from the shared repository, and the main-thread subscription brings the
		/// result back to SetLocalSetup.
		/// </summary>
		private async Task OnSetupCommand()
		{
			try
			{
				if (!_canNavigateSetup || CurrentChartSetting == null)
				{
					AppServices.DebugTraceProvider.Warn("Chart Setting", "No Data");
					return;
				}
				IgnoreOrientation = true;
				if (_localSetupToken == null)
				{
					_localSetupToken = AppServices.MvxMessenger.SubscribeOnMainThread<RefreshMessage>(SetLocalSetup);
				}
				AppServices.AppRepository.CurrentChartSetting = CurrentChartSetting;
				NavigatedToSubPage = true;
				var actionEvents = new ActionEventToolbarParams
				{
					HasMenu = HasSetupMenu,
					HasSavePreferencesButton = false,
					EnforceSetupMustHaveAtLeastOneChoice = EnforceSetupMustHaveAtLeastOneChoice
				};
				await AppServices.NavigationService.NavigateToView<InitParamsWithType<ActionEventToolbarParams>>(ViewModelType.ChartSetupViewModel, 
					new InitParamsWithType<ActionEventToolbarParams>() { BooleanValue = _parentCard.IsFinishingEntity, Paramater = actionEvents});

			}
			catch (Exception exception)
			{
				AppServices.LogService.HandleException(exception);
			}
		}
		/// <summary>
		/// A series whose points all have null Y gets its first point set to 0; for example, three
		/// null points become 0, null, null. Conductivity change and milk change percentage series
		/// then drop their null points, and j-- rechecks the element that moved into the removed
		/// slot.
		/// </summary>
		private void FixGraphSeriesValues()
		{
			if (GraphResult?.Series == null)
				return;
			for (var i = 0; i < GraphResult.Series.Count; i++)
			{
				//Update value 0 when all points return NULL
				var graph = GraphResult.Series[i];
				if (graph.Values.Any())
				{
					if (graph.Values.All(point => !point.Y.HasValue))
					{
						graph.Values[0].Y = 0;
					}
				}

				//Remove point with no val
				switch (graph.SeriesName)
				{
					case SeriesNames.ConductivityChange:
					case SeriesNames.MilkChangePercentage:
						for (var j = 0; j < graph.Values.Count; j++)
						{
							if (!graph.Values[j].Y.HasValue)
							{
								graph.Values.RemoveAt(j);
								j--;
							}
						}
						break;
				}
			}		
		}

		/// <summary>
		/// Acts only on a shift milk setting. When its setup has no series, it makes one selected
		/// setup series per result series, by position, and writes the same name onto each result
		/// series so shift lookups in UpdateShiftMilkLegend match. The legend is rebuilt in either
		/// case.
		/// </summary>
		private void UpdateShiftMilkSettingsFromGraphResult(ShiftMilkGraphResultModel graphResult)
		{
			if (!(CurrentChartSetting is ShiftMilkChartSettingViewModel setting) || graphResult.Series.IsNullOrEmpty())
			{
				return;
			}

			if (setting.ProtectedSetupModel.Series.IsNullOrEmpty())
			{
				setting.ProtectedSetupModel.Series = new List<ShiftMilkSetupSeries>();
				foreach (var serie in graphResult.Series)
				{
					// For example, the third result series becomes Shift3.
					var seriesName = (SeriesNames)Enum.Parse(typeof(SeriesNames), "Shift" + (graphResult.Series.IndexOf(serie) + 1));
					if (serie != null)
					{
						serie.SeriesName = seriesName.ToString();
					}

					serie.ShiftName = seriesName;
					setting.ProtectedSetupModel.Series.Add(new ShiftMilkSetupSeries() { Name = serie.SeriesName, IsSelected = true });
				}
			}

			setting.BuildLegend();
			LegendItems = setting.LegendItems;
			SetLegend();
		}

		/// <summary>
		/// Unsubscribes only when a token is held and the messenger reports subscribers; clearing
		/// the token lets the next setup visit subscribe again.
		/// </summary>
		private void RemoveSetupModelMessage()
		{
			if (AppServices.MvxMessenger.HasSubscriptionsFor<RefreshMessage>() && _localSetupToken != null)
			{
				AppServices.MvxMessenger.Unsubscribe<RefreshMessage>(_localSetupToken);
				_localSetupToken = null;
			}
		}
	}
}
