using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Dashboard;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.KPI;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.System.BizModel;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels
{
    /// <summary>
    /// Builds the dashboard as a list of report categories, each holding the user's favorite
    /// reports and, where KPI data covers the category, a KPI summary. It reloads on each return to
    /// the view and whenever the cache service raises report or KPI change events.
    /// </summary>
    [Versioning(ViewModelType.DashboardViewModel, "1.0")]
    [SuppressMessage("ReSharper", "AsyncVoidLambda")]
    [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
    [SuppressMessage("ReSharper", "EmptyConstructor")]
    public class DashboardViewModel : BaseViewModel<InitParams>
    {
        #region Fields

        /// <summary>
        /// Set by Initialize so that the first OnNavigateTo skips its refresh, because Initialize
        /// has just loaded the same data; that first navigation clears it again.
        /// </summary>
        private bool _isFirstTime;
        /// <summary>
        /// Once set, it is never reset here, so the premium trial activation dialog is offered at
        /// most once per view model instance.
        /// </summary>
        private bool _dialogAlreadyShow;
        private ICommand _selectedReportCommand;
        private ObservableCollection<DashboardCategoryWrapper> _categoryList;

        #endregion Fields


        #region Command Properties
        public bool IsInSuspendMode => AppServices.BizModelRepository.IsSuspendMode;
        public bool IsFinishingPlan => AppServices.BizModelRepository.IsFinishingPackage;
        /// <summary>
        /// Created lazily on first access and then reused, so bindings always get the same command
        /// object.
        /// </summary>
        public ICommand SelectedReportCommand => _selectedReportCommand ?? (_selectedReportCommand = new MvxAsyncCommand<ReportHeaderModel>(OnSelectedReportCommand));

        #endregion

        #region View Properties
        public ObservableCollection<DashboardCategoryWrapper> CategoryList
        {
            get => _categoryList;
            set => SetProperty(ref _categoryList, value);
        }
        #endregion
        #region Methods
        public override async Task Initialize()
        {
            try
            {
                _isFirstTime = true;
                await base.Initialize();
                await Refresh();
                await CheckIfPremiumTrialChanged();
                // Removing the handler before adding it keeps it from being attached twice if
                // Initialize runs again on this instance.
                AppServices.CacheService.PremiumTrialChanged -= OnCheckIfPremiumTrialChanged;
                AppServices.CacheService.PremiumTrialChanged += OnCheckIfPremiumTrialChanged;
            }
            catch (Exception ex)
            {
                AppServices.LogService.LogInfoAndBreak(ex.ToString());
            }
        }

        /// <summary>
        /// Detaches the handlers attached in Initialize and OnNavigateTo; ReportsChanged is
        /// detached only in OnNavigateFrom.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            AppServices.CacheService.PremiumTrialChanged -= OnCheckIfPremiumTrialChanged;
            AppServices.CacheService.FavoriteKpiChanged -= OnKpiChanged;
            AppServices.CacheService.DashboardKpiChanged -= OnKpiChanged;
        }

        public override async void OnNavigateTo()
        {
            base.OnNavigateTo();
            AppServices.AnalyticBizModelProvider.TrackView("dashboard", IsFinishingPlan);

            // Uses the farm name when there is one; a null LoginData or an empty name falls back
            // to the localized dashboard menu text.
            Title = !string.IsNullOrEmpty(AppServices.LoginService.LoginData?.FarmName) ? AppServices.LoginService.LoginData.FarmName : TextSource["Menu_Dashboard"];

            // These handlers stay attached only while the view is shown, since OnNavigateFrom
            // detaches them, so cache events drive refreshes only while the dashboard is visible.
            AppServices.CacheService.ReportsChanged += ReportsChanged;
            AppServices.CacheService.FavoriteKpiChanged += OnKpiChanged;
            AppServices.CacheService.DashboardKpiChanged += OnKpiChanged;
            // The first navigation after Initialize returns here without reloading.
            if (_isFirstTime)
            {
                _isFirstTime = false;
                return;
            }
            try
            {
                await Refresh();
            }
            catch (Exception ex)
            {
                AppServices.LogService.LogInfoAndBreak(ex.ToString());
            }
        }

        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            Title = string.Empty;
            AppServices.CacheService.ReportsChanged -= ReportsChanged;
            AppServices.CacheService.FavoriteKpiChanged -= OnKpiChanged;
            AppServices.CacheService.DashboardKpiChanged -= OnKpiChanged;
        }

        private async void ReportsChanged()
        {
            try
            {
                await RefreshDashboard();
            }
            catch (Exception ex)
            {
                AppServices.LogService.LogInfoAndBreak(ex.ToString());
            }
        }

        private async Task RefreshDashboard()
        {
            // Both requests start before the await, so reports and KPIs load at the same time.
            var res = AppServices.DataService.GetAllReports(false);
            var resKpi = GetFavoriteKpis();

            await Task.WhenAll(res, resKpi);

            // When the reports request fails or returns no data, CategoryList keeps its previous
            // contents.
            if (res.Result.SucessWithData)
            {
                var list = res.Result.Data.ToList();
                await BuildCategories(list, resKpi.Result);
            }
        }

        private async void OnKpiChanged()
        {
            try
            {
                await KpiChanged();
            }
            catch (Exception ex)
            {
                AppServices.LogService.LogInfoAndBreak(ex.ToString());
            }
        }


        /// <summary>
        /// Adapts the parameterless cache event to the task-returning check.
        /// </summary>
        private async void OnCheckIfPremiumTrialChanged()
        {
            await CheckIfPremiumTrialChanged();
        }
        private async Task CheckIfPremiumTrialChanged()
        {
            // A null result means no trial status is cached, and then no dialog is shown.
            var premiumTrial = await CacheHelper.GetObject<PremiumTrialStatusModel>("PremiumTrial", null, CacheType.UserAccount, false, null);
            if (premiumTrial != null && premiumTrial.Status == PremiumTrialStatus.AwaitingApproval && AppServices.BizModelRepository.IsUserCanActivatePremiumTrial() && !_dialogAlreadyShow)
            {
                _dialogAlreadyShow = true;
                // When the user confirms, the cached status object is set to Active and sent to
                // the data service.
                AppServices.NotifyUserProvider.ShowActivatePremiumTrialDialog(async () =>
                {
                    premiumTrial.Status = PremiumTrialStatus.Active;
                    await AppServices.DataService.EditPremiumTrial(premiumTrial);
                });
            }
        }

        private async Task KpiChanged()
        {
            await RefreshDashboard();
        }

        /// <summary>
        /// Unlike RefreshDashboard, this sets IsLoading and registers itself as the retry action
        /// for network errors. The finally block clears both, even when a request throws.
        /// </summary>
        private async Task Refresh()
        {
            await Task.Run(async () =>
            {
                try
                {
                    RegisterForNetWorkError(Refresh);

                    IsLoading = true;

                    var taskAllReports = AppServices.DataService.GetAllReports(false);
                    var resKpi = GetFavoriteKpis();

                    await Task.WhenAll(taskAllReports, resKpi);

                    if (taskAllReports.Result.SucessWithData)
                    {
                        await BuildCategories(taskAllReports.Result.Data, resKpi.Result);
                    }
                }

                finally
                {
                    UnRegisterForNetWorkError();

                    IsLoading = false;
                }
            });
        }

        /// <summary>
        /// Groups reports by category and skips ReportCategory.Null. A category is kept only if it
        /// has a favorite report or a KPI entry. Only categories that appear in the report list are
        /// visited, so a category found only in KPI data gets no tile.
        /// </summary>
        private Task BuildCategories(IReadOnlyCollection<ReportHeaderModel> list, IReadOnlyCollection<KpiModel> kpi)
        {
            return Task.Run(() =>
            {
                // Copies the input to a list so that the grouping works on a snapshot.
                list = list.ToList();
                var result = new List<DashboardCategoryWrapper>();

                var cats = list.GroupBy(i => i.Category)
                    .ToDictionary(t => t.Key, t => t.ToList());

                foreach (var cat in cats.Keys.Except(new List<ReportCategory> { ReportCategory.Null }))
                {
                    var favorite = cats[cat].Where(c => c.IsFavorite).ToList();
                    // If several KPIs of one category are present, the first one is used.
                    var kpiOfCat = kpi?.FirstOrDefault(k => k.Category == cat);

                    if (!favorite.IsNullOrEmpty() || kpiOfCat != null)
                    {
                        DashboardCategoryWrapper categoryWrapper;
                        if (kpiOfCat != null)
                        {
                            // For a placeholder entry from GetFavoriteKpis the key is
                            // Enum_KpiName_None.
                            var resourceKey = $"Enum_{nameof(KpiName)}_{kpiOfCat.Name}";
                            var kpiName = this.TextSource[resourceKey];
                            // Placeholder entries show an empty value, while a real KPI without a
                            // value shows "--".
                            var noKpiValue = kpiOfCat.Name == KpiName.None ? string.Empty : "--";
                            // For example, a RoundedValue of 42 with type Percentage becomes "42%"
                            // below, and a null MainValue on a real KPI becomes "--".
                            var kpiValueSource = kpiOfCat.MainValue?.RoundedValue?.ToString() ?? noKpiValue;
                            // An empty placeholder value is shown in white. Any other value takes
                            // its color from ColorCode, and a null ColorCode is treated as
                            // Negative.
                            var mainValueColor = !kpiValueSource.Equals(noKpiValue)
                                ? ReportHelper.GetIconColorByKpiColorCode(kpiOfCat.ColorCode ?? KpiColorCode.Negative)
                                : "#FFFFFF";
                            var mainValuePostfix = kpiOfCat.MainValue?.Type == KpiValueType.Percentage ? "%" : string.Empty;

                            categoryWrapper =
                                new DashboardCategoryWrapper(cat, OnSelectedReportCommand, OnSelectedKpiCommand,
                                        kpiOfCat.Name)
                                {
                                    ReportItems = new ObservableCollection<ReportHeaderModel>(favorite),
                                    KpiName = kpiName,
                                    MainValue = kpiValueSource.Equals(noKpiValue) ? kpiValueSource : $"{kpiValueSource}{mainValuePostfix}",
                                    MainValueColor = mainValueColor,
                                    ShowAddButton = false
                                };
                        }
                        else
                        {
                            // Categories without a KPI use the shorter constructor and keep the
                            // wrapper's defaults for the add button and value fields.
                            categoryWrapper = new DashboardCategoryWrapper(cat, OnSelectedReportCommand)
                            {
                                ReportItems = new ObservableCollection<ReportHeaderModel>(favorite)
                            };
                        }

                        result.Add(categoryWrapper);
                    }
                }

                // Replaces the whole collection, so the view gets a single property change rather
                // than per-item updates.
                this.CategoryList = new ObservableCollection<DashboardCategoryWrapper>(result);
            });
        }

        /// <summary>
        /// Returns the favorite KPIs plus one placeholder for each category in the KPI data that
        /// has no favorite, so every such category gets a KPI slot on the dashboard.
        /// </summary>
        private async Task<List<KpiModel>> GetFavoriteKpis()
        {
            var resKpi = await AppServices.DataService.GetAllKpi();
            if (resKpi.SucessWithData)
            {
                var result = resKpi.Data.FindAll(kpi => kpi.IsFavorite).ToList();
                foreach (var reportCategory in resKpi.Data.Select(kpi => kpi.Category).Distinct())
                {
                    // For example, if the data holds categories A and B and only A has a favorite,
                    // the result is A's favorite plus a None placeholder for B.
                    if(result.All(kpi => kpi.Category != reportCategory))
                        result.Add(new KpiModel()
                                   {
                                       Name = KpiName.None,
                                       Category = reportCategory,
                                       ColorCode = KpiColorCode.Intermediate,
                                       Graph = null,
                                       IsFavorite = true,
                                       MainValue = null
                                   });
                }
                return result;
            }

            // On failure an empty list is returned, and BuildCategories then shows only the
            // categories that have favorite reports.
            return await Task.FromResult(new List<KpiModel>());
        }

        private async Task OnSelectedReportCommand(ReportHeaderModel report)
        {
            // Suspend mode is checked before the report itself, so the suspend message appears
            // even for a null report.
            if (this.IsInSuspendMode)
            {
                AppServices.BizModelRepository.ShowSuspendModeMessage();

                return;
            }

            // A null report or one that cannot be entered is ignored without any message.
            if (report == null || !report.CanEnter)
            {
                return;
            }

            AppServices.AnalyticBizModelProvider.TrackEvent("navigate_to_report", report.Name, this.IsFinishingPlan);

            // The report key is passed as the EntityId for the reports view.
            await AppServices.NavigationService.NavigateToView<InitParams>(ViewModelType.ReportsViewModel, new InitParams { EntityId = report.Key });
        }

        private async Task OnSelectedKpiCommand(ReportCategory report)
        {
            // When the KPI browser is not available for this category, the tap does nothing.
            if (AppServices.BizModelRepository.IsKpiBrowserAvailable(report))
            {
                await AppServices.NavigationService.NavigateToView(ViewModelType.KpiBrowserViewModel, report);
            }
        }
        #endregion
    }
}
