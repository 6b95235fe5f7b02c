/*
 * Loads the report list from the data service and groups the headers by category into section
 * wrappers. It then adds teaser sections for the missing categories that the user's plan allows
 * and publishes the result through Groups. Every header gets the selection and favourite commands
 * attached while the list is built. A favourite toggle records the report key and new state, saves
 * it remotely, then rebuilds the list; the recorded state is written onto the matching freshly
 * loaded header and then cleared. Initialize loads once, later visits reload in OnNavigateTo, and
 * cache change events are subscribed there and unsubscribed in OnNavigateFrom and OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Infra.Interface;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.System.BizModel;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.Reports
{
    [Versioning(ViewModelType.ReportsBrowserViewModel, "1.0")]
    public class ReportsBrowserViewModel : BaseViewModel<InitParams>
    {
        /// <summary>
        /// Lets the first OnNavigateTo after Initialize skip a second load, since Initialize has
        /// just loaded the list.
        /// </summary>
        private bool _isFirstTime;
        /// <summary>
        /// Key and favourite state of the last toggled report, kept until the next build copies it
        /// onto the reloaded header; null when nothing is pending.
        /// </summary>
        private Tuple<int, bool> _reportKeyWithIsFavouriteState;
        private List<ReportsBrowserWrapper> _groups;
        private ICommand _selectedReportCommand;
        private ICommand _setIsFavouriteCommand;

        public ReportsBrowserViewModel()
        {
            Groups = new List<ReportsBrowserWrapper>();
        }

        public bool IsFinishingPlan => AppServices.BizModelRepository.IsFinishingPackage;

        public List<ReportsBrowserWrapper> Groups
        {
            get { return _groups; }
            set
            {
                SetProperty(ref _groups, value);
            }
        }



        public ICommand SelectedReportCommand => _selectedReportCommand ?? (_selectedReportCommand = new MvxAsyncCommand<ReportHeaderModel>(OnSelectedReportCommand));

        private async Task OnSelectedReportCommand(ReportHeaderModel report)
        {
            // Null reports and reports the user cannot enter are ignored, with no tracking and no
            // navigation.
            if (report == null || !report.CanEnter)
            {
                return;
            }



            AppServices.AnalyticBizModelProvider.TrackEvent("navigate_to_report", report.Name, IsFinishingPlan);

            // The expected-calving report has its own view; every other key opens the generic
            // reports view with the key as EntityId.
            if (report.Key == AppConsts.Reports.ExpectedCalving)
            {
                await AppServices.NavigationService.NavigateToView<InitParams>(ViewModelType.ExpectedCalvingViewModel, new InitParams { EntityId = report.Key });
            }
            else
            {
                await AppServices.NavigationService.NavigateToView<InitParams>(ViewModelType.ReportsViewModel, new InitParams { EntityId = report.Key });
            }



        }


        public ICommand SetIsFavouriteCommand => _setIsFavouriteCommand ?? (_setIsFavouriteCommand = new MvxAsyncCommand<ReportHeaderModel>(OnSetIsFavouriteCommand));
    
        private async Task OnSetIsFavouriteCommand(ReportHeaderModel report)
        {
            IsLoading = true;

            // The pending state is recorded before the remote call and outside the try block, so
            // the rebuild in RefreshReports can reapply it to the new header objects.
            await UpdateReportWithNewFavouriteState(report);

            try
            {
                WebResult<ReportIsFavouriteResponse> response =
                  await AppServices.DataService.SetReportIsFavorite(report.Key,report.IsFavorite);

                if(!response.SucessWithData)
                {
                  ErrorHelper.ShowReportFavoriteError(response.ErrorMessage, TextSource["General_Failed"]);
                  // When the save fails, the local flag is flipped back and Groups is re-announced
                  // so the row shows its previous state; no reload happens.
                  report.IsFavorite = !report.IsFavorite;
                  await RaisePropertyChanged(() => Groups);
                  return;
                }

                string eventName = report.IsFavorite ? "report_add_to_favorite" : "report_remove_from_favorite";
                AppServices.AnalyticBizModelProvider.TrackEvent(eventName, string.Empty, IsFinishingPlan);

                // Reloads the whole list so the sections reflect the change; any exception is
                // logged, and the finally block clears the busy flag.
                await RefreshReports();


                IsLoading = false;
                AppServices.NotifyUserProvider.ShowDone();
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception); 
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task UpdateReportWithNewFavouriteState(ReportHeaderModel report)
        {
            _reportKeyWithIsFavouriteState = new Tuple<int, bool>(report.Key, report.IsFavorite);
            await RaisePropertyChanged(() => Groups);
        } 

        /// <summary>
        /// Adds this page's parameters to the trial link before opening it; a null or empty result
        /// opens nothing.
        /// </summary>
        private Task OnStartPremiumTrail(string link)
        {
            link = AppServices.BizModelRepository.FillUrlParameters(link, "Reports");
            return NavigateToWebPage(link);
        }

        private async Task NavigateToWebPage(string url)
        {
            if (!string.IsNullOrEmpty(url))
            {
                await AppServices.NavigationService.NavigateToView<string>(ViewModelType.WebPageViewModel, url);
            }
        }

        public override async Task Initialize()
        {
            _isFirstTime = true;
            await RefreshReports();
            AppServices.AnalyticBizModelProvider.TrackView("reports_menu", IsFinishingPlan);
        }


        public async Task RefreshReports()
        {
            try
            {
                IsLoading = true;
                // The list is cleared in place with no change notice; on an error result nothing
                // is rebuilt and Groups stays empty.
                Groups.Clear();
                // While the call runs, a network error can retry the whole refresh through this
                // callback; finally removes it again, even when the call throws.
                RegisterForNetWorkError(() => RefreshReports());
                WebResult<List<ReportHeaderModel>> reportsResult = await AppServices.DataService.GetAllReports(false);
                if (!reportsResult.HasError)
                {
                    await BuildReports(reportsResult.Data);
                }

            }
            finally
            {
                UnRegisterForNetWorkError();
                IsLoading = false;
            }
        }

        private async Task BuildReports(List<ReportHeaderModel> reports)
        {
            if (reports == null)
            {
                return;
            }

            // Grouping and wrapper building run on a pool thread, and Groups is assigned from
            // there once the list is complete.
            await Task.Run(() =>
          {
              foreach (var report in reports)
              {
                  // Each header gets the shared command instances, so a row's tap and its
                  // favourite toggle call back into this view model.
                  report.SelectedReportAction = SelectedReportCommand;
                  report.SetFavoriteAction = SetIsFavouriteCommand;

              }
             

              // One entry per category that has at least one report; the teaser step below skips
              // these categories.
              var reportGroup = reports
                      .GroupBy(g => g.Category)
                      .ToDictionary(rp => rp.Key, rp => rp.ToList());


              var premiumTrialInfo = AppServices.LoginService.LoginData?.PremiumTrialInfo;
              var currentApplicationPlan = AppServices.LoginService.LoginData?.BizModeParameters?.ApplicationBundle;

                var regularReports =
                  reportGroup
                      .Select(pair => new ReportsBrowserWrapper(pair.Key, pair.Value, premiumTrialInfo));


                var reportCategories =
                    Enum.GetValues(typeof(ReportCategory))
                        .Cast<ReportCategory>()
                        .ToList();


                if (AppServices.BizModelRepository.IsFinishingPackage)
                {
                    // An empty category list means a finishing-package user gets no teaser
                    // sections at all.
                    reportCategories.Clear();
                }
                // Teasers are considered for every category except Null that has no reports;
                // categories the plan does not allow become null and are dropped after the union.
                // For example, with the Advanced plan and reports only in Health and Milk, a
                // single Group teaser is added.
                var teasersReports = reportCategories
                    .Where(g=>g != ReportCategory.Null && !reportGroup.ContainsKey(g))
                    .Select(category =>
                    {
                        if (!IsTeaserAvailableForCategory(currentApplicationPlan, category))
                        {
                            return null;
                        }

                        // The trial button shows only in Health or Group teasers, and only when a
                        // trial link exists and the user may still activate a trial.
                        var showStartTrial = 
                                        (category == ReportCategory.Health || category == ReportCategory.Group)
                                            && !string.IsNullOrEmpty(AppServices.LoginService.LoginData?.PremiumTrialInfo
                                                                          ?.Link) &&
                                            AppServices.BizModelRepository.IsUserCanActivatePremiumTrial();

                        var teaserGroupWrapper = new ReportsBrowserWrapper(category, new List<ITemplate>
                        {
                            new ReportTeaserModel(category, showStartTrial)
                            {
                                ClickStartPermiumTrailCommand = new MvxAsyncCommand(() => OnStartPremiumTrail(premiumTrialInfo?.Link)),
                            }
                        },premiumTrialInfo);

                        return teaserGroupWrapper;
                    });

                // Regular sections come first and teaser sections follow; the deferred teaser
                // query runs here, so teaser models and their commands are created at this point.
                var regularAndTeaserReports = regularReports.Union(teasersReports)
                                              .Where(g => g != null).ToList();


                // Runs before Groups is assigned, so bound views see the pending favourite state
                // on the new header objects.
                HandleNewFavouriteReportInGroups(regularAndTeaserReports);
                Groups = regularAndTeaserReports;
            });
        }

        private void HandleNewFavouriteReportInGroups(List<ReportsBrowserWrapper> groups)
        {
            if (_reportKeyWithIsFavouriteState == null)
            {
                return;
            }

            foreach (ReportsBrowserWrapper reportsBrowserWrapper in groups)
            {
                // Looks for the header with the pending key among each section's rows, skipping
                // teaser rows, and sets its favourite flag. The pending state is then cleared, so
                // later rebuilds take the server's value.
                var reportThatUpdated = reportsBrowserWrapper.Rows.FirstOrDefault(r => r is ReportHeaderModel rh && rh.Key == _reportKeyWithIsFavouriteState.Item1) as ReportHeaderModel;
                if (reportThatUpdated != null)
                {
                    reportThatUpdated.IsFavorite = _reportKeyWithIsFavouriteState.Item2;
                }
            }

            _reportKeyWithIsFavouriteState = null;
        }



        private bool IsTeaserAvailableForCategory(ApplicationPlan? applicationPlan, ReportCategory category)
        {
            // Without a plan, no teaser is offered. A plan value here means LoginData and its
            // BizModeParameters were present when BuildReports read them, and the YoungStock case
            // relies on that.
            if (!applicationPlan.HasValue)
            {
                return false;
            }

            // Starter allows Health and Group teasers and Advanced only Group. YoungStock allows
            // only the YoungStock teaser, and only while no separate young-stock bundle is set.
            // Any other plan gets none.
            switch (applicationPlan)
            {
                case ApplicationPlan.Starter:
                    return category == ReportCategory.Health || category == ReportCategory.Group;
                case ApplicationPlan.Advanced:
                    return category == ReportCategory.Group;
                case ApplicationPlan.YoungStock:
                    return category == ReportCategory.YoungStock && AppServices.LoginService.LoginData.BizModeParameters.YoungStockApplicationBundle == ApplicationPlan.None;
            }

            return false;
        }



        

     

        /// <summary>
        /// Subscribes on every visit, and OnNavigateFrom removes the handler, so subscriptions stay
        /// balanced across visits; as an async void method, nothing awaits its refresh.
        /// </summary>
        public override async void OnNavigateTo()
        {
            base.OnNavigateTo();
            Title = TextSource["ReportBrowser_ViewTitle"];
            AppServices.CacheService.ReportsChanged += ReportsChanged;

            // Skips the reload on the first visit, since Initialize already loaded the list.
            if (_isFirstTime)
            {
                _isFirstTime = false;

                return;
            }

           await RefreshReports();
        }

        /// <summary>
        /// Rebuilds without clearing Groups or showing the busy state, and only when the result has
        /// no error and carries data. Exceptions are logged here because nothing awaits this async
        /// void handler.
        /// </summary>
        private async void ReportsChanged()
        {
            try
            {
               WebResult<List<ReportHeaderModel>> reportsResult = await AppServices.DataService.GetAllReports(false);
               if (!reportsResult.HasError && reportsResult.HasData)
                {
                   await BuildReports(reportsResult.Data);
                }
            }
            catch (Exception exception)
            {
                AppServices.LogService.HandleException(exception);
            }
        }
        public override void OnNavigateFrom()
        {
            base.OnNavigateFrom();
            Title = string.Empty;
            AppServices.CacheService.ReportsChanged -= ReportsChanged;
        }
 
        public void ShowMenu()
        {
            AppServices.NavigationService.NavigateToView(ViewModelType.MenuViewModel);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes again so a destroyed instance no longer receives cache change events.
            AppServices.CacheService.ReportsChanged -= ReportsChanged;
        }
    }
}
