/*
 * Runs the sorting report screen for one shift at a time. Initialize loads a placeholder current
 * shift. RefreshReport fetches up to LimitReport rows for the shift, stores the response and fills
 * the header counters from its meta data. It then has the strategy for the selected view-by option
 * build pens, which are shown sorted by pen id. GetShiftsHistory fills the shift menu newest
 * first, and each entry's command switches CurrentShift and reloads. Shift selection, view-by
 * changes and Refresh all reload the current shift, then drop any open animal dialog and set
 * NeedToClearView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Attributes;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.SortingGate;
using MvvmCross.Commands;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.ViewModels.SortingGate.SortingReport
{
    [Versioning(ViewModelType.SortingReportViewModel, "1.0")]
    public class SortingReportViewModel : BaseViewModel<InitParams>
    {
        #region Private Members

        private SortingReportResponseModel _reportResponse;
        private List<ShiftMenu> _shiftMenus;
        private ShiftMenu _currentShift;
        private string _sortingGateIconName;
        private string _sortedFromPlannedAnimals;
        private string _sortedUnidentifiedAnimalsIconName;
        private string _sortedUnidentifiedAnimalsNumber;
        private SortingReportViewByFilterModel _sortingReportViewByFilterModel;
        private bool _needToClearView;
        private List<SortingReportPenModel> _sortingReportPens;
        private AnimalDialogViewModel _animalDialogViewModel;
        private bool _isRefreshing;

        /// <summary>
        /// Row limit sent with every sorting report request.
        /// </summary>
        private int LimitReport => 1000;
        #endregion
            
        #region Public Members

        public List<ShiftMenu> ShiftMenus
        {
            get { return _shiftMenus; }
            set
            {
                SetProperty(ref _shiftMenus, value);
            }
        }

        public ShiftMenu CurrentShift
        {
            get { return _currentShift; }
            set
            {
                SetProperty(ref _currentShift, value);
            }
        }

        public string SortingGateIconName
        {
            get { return _sortingGateIconName; }
            set
            {
                SetProperty(ref _sortingGateIconName, value);
            }
        }

        public string SortedFromPlannedAnimals
        {
            get { return _sortedFromPlannedAnimals; }
            set
            {
                SetProperty(ref _sortedFromPlannedAnimals, value);
            }
        }

        public string SortedUnidentifiedAnimalsIconName
        {
            get { return _sortedUnidentifiedAnimalsIconName; }
            set
            {
                SetProperty(ref _sortedUnidentifiedAnimalsIconName, value);
            }
        }

        public string SortedUnidentifiedAnimalsNumber
        {
            get { return _sortedUnidentifiedAnimalsNumber; }
            set
            {
                SetProperty(ref _sortedUnidentifiedAnimalsNumber, value);
            }
        }

        public SortingReportViewByFilterModel SortingReportViewByFilterModel
        {
            get { return _sortingReportViewByFilterModel; }
            set
            {
                _sortingReportViewByFilterModel = value;
                RaisePropertyChanged(() => SortingReportViewByFilterModel);
            }
        }

        public bool NeedToClearView
        {
            get { return _needToClearView; }
            set { SetProperty(ref _needToClearView, value); }
        }

        public List<SortingReportPenModel> SortingReportPens
        {
            get { return _sortingReportPens; }
            set
            {
                SetProperty(ref _sortingReportPens, value);
            }
        }

        public ISortingReportFactory SortingReport { get; set; }

        /// <summary>
        /// Reset to null on leaving the screen and after each reload, so a dialog for an animal
        /// from the previous report is not kept.
        /// </summary>
        public AnimalDialogViewModel AnimalDialogViewModel
        {
            get
            {
                return _animalDialogViewModel;
            }
            set
            {
                _animalDialogViewModel = value;
                RaisePropertyChanged(nameof(AnimalDialogViewModel));
            }
        }

        /// <summary>
        /// Set to false here only at the end of Refresh; this class never sets it to true.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        public bool IsQuickSortAvailable
        {
            get
            {
                // False when no login data is present.
                return AppServices.LoginService.LoginData?.IsSortingEnabled ?? false;
            }
        }
        #endregion

        public SortingReportViewModel()
        {
            ShiftMenus = new List<ShiftMenu>();
            // Choosing a view-by option calls OnSelectedViewCommand, which reloads the report with
            // the new strategy.
            SortingReportViewByFilterModel = new SortingReportViewByFilterModel
            {
                SelectedViewAction = OnSelectedViewCommand
            };
            SortingReportPens = new List<SortingReportPenModel>();
        }

        #region Overriden methods

        public override async Task Initialize()
        {
            await base.Initialize();

            // The title is the bare current-shift text, so RefreshReport tracks the view as
            // current; it decides that by title prefix.
            CurrentShift = new ShiftMenu
            {
                ShiftId = 0,
                Title = TextSource["CurrentShift"]
            };

            await RefreshReport(CurrentShift);
        }

        /// <summary>
        /// Id 0, the current shift before the shifts are known, fetches the server's current
        /// report.
        /// </summary>
        async Task RefreshReport(ShiftMenu currentShift)
        {
            try
            {
                IsLoading = true;

                // History titles built in SetShifts for the current shift start with the same
                // text, so they are tracked as current too.
                var columName = currentShift.Title.StartsWith(TextSource["CurrentShift"]) ? "sort_report_current" : "sort_report_past";
                AppServices.AnalyticBizModelProvider.TrackView(columName);

                // The view-by event is sent only once an option is selected; before that, only the
                // view is tracked.
                var reportViewValue = SortingReportViewByFilterModel?.ViewByOptionSelectedItem?.Model.ToString();
                if (!string.IsNullOrEmpty(reportViewValue))
                {
                    AppServices.AnalyticBizModelProvider.TrackEvent("sort_gate", columName, reportViewValue);
                }
                // A negative id skips the fetch, so the header and pens keep their previous
                // values.
                if (currentShift.ShiftId >= 0)
                {
                    var reportResponse = await AppServices.DataService.GetSortingReport(currentShift.ShiftId, LimitReport);
                    // On failure the error is logged and the report already shown stays.
                    if (reportResponse.HasError || !reportResponse.HasData)
                    {
                        AppServices.LogService.Error("API", reportResponse.ErrorMessage);
                    }
                    else
                    {
                        // Stored before the header and content steps, which both read it.
                        _reportResponse = reportResponse.Data;
                        SetReportHeader(currentShift.Title);
                        await SetReportContent();
                    }
                }
            }
            finally
            {
                // Runs even if a step throws, so the loading state is always cleared.
                UnRegisterForNetWorkError();
                IsLoading = false;
            }
        }
        private void SetReportHeader(string shiftTitle)
        {
            // A history title such as "<current-shift text> | date" collapses to the bare
            // current-shift text; other titles are kept.
            CurrentShift.Title = shiftTitle.Contains(TextSource["CurrentShift"]) ? TextSource["CurrentShift"] : shiftTitle;
            SortingGateIconName = "sorting";

            // The denominator reduces to RowCount. With 12 sorted and a RowCount of 40, the text
            // is "12/40".
            SortedFromPlannedAnimals = $"{_reportResponse.Meta.SortedAnimalsCount}" +
                                       $"/{_reportResponse.Meta.SortedAnimalsCount + _reportResponse.Meta.RowCount - _reportResponse.Meta.SortedAnimalsCount}";
            SortedUnidentifiedAnimalsIconName = "unidentified_animals";
            // An empty string hides the counter when there are no unidentified animals.
            SortedUnidentifiedAnimalsNumber = _reportResponse.Meta.UndefinedAnimalsCount > 0 ? $"{_reportResponse.Meta.UndefinedAnimalsCount}" : string.Empty;
        }
        private async Task SetReportContent()
        {
            // A new strategy is created on every load, and the back reference is set before it
            // builds pens.
            SortingReport = BaseSortingReport.CreateSortingReport(SortingReportViewByFilterModel.ViewByOptionSelectedItem.Model);
            SortingReport.ViewModel = this;
            var sortingReportPens = await SortingReport.GetSortingReportPens(_reportResponse);
            // Assigning a new list instance, instead of refilling the old one, lets SetProperty
            // see a changed value and notify bindings.
            SortingReportPens = new List<SortingReportPenModel>(sortingReportPens.OrderBy(p => p.SortingPenId));
        }
        public override void OnNavigateTo()
        {
            base.OnNavigateTo();
            this.Title = TextSource["Menu_SortingReport"];
        }
        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            this.Title = string.Empty;
            AnimalDialogViewModel = null;
        }
        #endregion

        #region Async methods
        public async Task GetShiftsHistory()
        {
            try
            {
                // Cleared before the request, so a failed request leaves the menu empty. The same
                // list instance is filled, not replaced.
                ShiftMenus.Clear();

                var shiftsHistoryResult = await AppServices.DataService.GetShiftsHistory();
                if (shiftsHistoryResult.HasData && !shiftsHistoryResult.HasError)
                {
                    await SetShifts(shiftsHistoryResult.Data);
                }
                else
                {
                    // Only failures that carry a message are logged.
                    if (!string.IsNullOrEmpty(shiftsHistoryResult.ErrorMessage))
                    {
                        AppServices.LogService.Error("API", shiftsHistoryResult.ErrorMessage);
                    }
                }
            }
            finally
            {
                UnRegisterForNetWorkError();
            }
        }
        private Task SetShifts(Models.SortingGate.ShiftsHistoryModel shiftsHistory)
        {
            return Task.Run(() =>
            {
                // Newest shifts come first, and shifts without a start time are left out of the
                // menu.
                foreach (var shiftHistory in shiftsHistory.Shifts.OrderByDescending(s => s.StartDateTime))
                {
                    if (shiftHistory.StartDateTime != null)
                    {
                        var dateTimeFormatted = AppServices.DateTimeProvider.GetDateTimeFormatted(shiftHistory.StartDateTime.Value, "dd/MM/yyyy");
                        // For the current shift the title reads "<current-shift text> |
                        // dd/MM/yyyy"; otherwise it reads "<sorting-shift text> <name> |
                        // dd/MM/yyyy".
                        ShiftMenus.Add(new ShiftMenu
                        {
                            ShiftId = shiftHistory.Id,
                            Title = shiftHistory.IsCurrent
                                ? $"{TextSource["CurrentShift"]} | {dateTimeFormatted}"
                                : $"{TextSource["SortingShift"]} {shiftHistory.Name} | {dateTimeFormatted}",
                            Command = new MvxAsyncCommand<ShiftMenu>(async selectedShift =>
                            {
                                // The menu entry becomes CurrentShift before the reload, so this
                                // reload and later ones use it.
                                CurrentShift = selectedShift;
                                await RefreshReport(CurrentShift);
                                AnimalDialogViewModel = null;
                                NeedToClearView = true;
                            })
                        });
                    }
                }
            });
        }
        #endregion

        #region Commands
        ICommand _showViewByFilterCommand;
        /// <summary>
        /// Created on first read and cached in the field.
        /// </summary>
        public ICommand ShowViewByFilterCommand => _showViewByFilterCommand = _showViewByFilterCommand ?? new MvxCommand(() => 
        {
            SortingReportViewByFilterModel.IsVisible = !SortingReportViewByFilterModel.IsVisible;
        });

        /// <summary>
        /// The reload reads the new option from SortingReportViewByFilterModel inside RefreshReport
        /// and SetReportContent.
        /// </summary>
        private async Task OnSelectedViewCommand(SortingReportViewByOption selectedView)
        {
            await RefreshReport(CurrentShift);
            AnimalDialogViewModel = null;
            NeedToClearView = true;
        }

        /// <summary>
        /// A fresh dialog model is built and initialized with the animal before it is assigned, so
        /// bindings only see it after Init has run.
        /// </summary>
        public void OnSelectedAnimalCommand(AnimalItem animalItem)
        {  
           var animalDialogViewModel = new AnimalDialogViewModel();
           animalDialogViewModel.Init(animalItem);
           AnimalDialogViewModel = animalDialogViewModel;
        }

        /// <summary>
        /// Unlike ShowViewByFilterCommand, a new command object is built on every read.
        /// </summary>
        public ICommand RefreshCommand => new MvxAsyncCommand(Refresh);
        private async Task Refresh()
        {
            await RefreshReport(CurrentShift);
            AnimalDialogViewModel = null;
            NeedToClearView = true;
            // Cleared last, after the reload, the dialog reset and the clear flag.
            IsRefreshing = false;
        }
        #endregion
    }
}
