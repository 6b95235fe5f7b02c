/*
 * Loads the about screen's data and turns it into display properties. Initialize records the view
 * and calls Refresh. Refresh fetches an AboutModel and reads trial, plan and user details from the
 * login and business-model services. It fills the title, version, linked and state texts from
 * TextSource, then calls FillPopulationPlansAsync, which reads the just-assigned About to build
 * the ApplicationPlans lines. The commands open the terms link in a browser, open the
 * premium-trial page in the in-app web view, show the third-party PDF, or close the view.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.System;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.About
{
    [Versioning(ViewModelType.AboutViewModel, "1.0")]
    public class AboutViewModel : BaseViewModel<InitParams>
    {
        private AboutModel _about;
        private ICommand _openTermsConditionsWebCommand;
        private bool _showTermsConditions;
        private ICommand _closeCommand;
        private ICommand _openPremiumTrialWebSiteCommand;
        private IMvxAsyncCommand _openThirdPartyInfoCommand;
        private string _aboutTitle;
        private string _mobileVersion;
        private string _userNameInfo;
        private bool _isSuspended;
        private bool _isThirdPartyNeeded;
        private string _linkedText;
        private List<ApplicationPlanModel> _applicationPlans;
        private string _bizStateText;
        private bool _isLinked;
        private bool _isAppPlansListVertical;
        private bool _isPremiumTrialRunning;
        private bool _canActivePremiumTrial;
        private string _daysLeftPremiumTrial;

        public AboutModel About
        {
            get => _about;
            set => SetProperty(ref _about, value);
        }

        /// <summary>
        /// The license link is chosen from FarmModePlan when the command runs, not when it is
        /// created. It opens in the external browser through ApplicationProvider.
        /// </summary>
        public ICommand OpenTermsConditionsWebCommand => _openTermsConditionsWebCommand ?? (_openTermsConditionsWebCommand =
        new MvxCommand(() =>
        {
            var weblink = AppConsts.Url.GetLicenseAgreementLink(AppServices.LoginService.FarmModePlan);
            AppServices.ApplicationProvider.OpenWebBrowser(weblink);
        }));



        public bool ShowTermsConditions
        {
            get => _showTermsConditions;
            set => SetProperty(ref _showTermsConditions, value);
        }

        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(OnCloseCommand));

        public ICommand OpenPremiumTrialWebSiteCommand => _openPremiumTrialWebSiteCommand ?? (_openPremiumTrialWebSiteCommand = new MvxAsyncCommand(OnOpenPremiumTrialWebSiteCommand));

        public IMvxAsyncCommand OpenThirdPartyInfoCommand => _openThirdPartyInfoCommand ??= new MvxAsyncCommand(OpenThirdPartyInfo);

        public string AboutTitle
        {
            get => _aboutTitle;
            set => SetProperty(ref _aboutTitle, value);
        }

        public string MobileVersion
        {
            get => _mobileVersion;
            set => SetProperty(ref _mobileVersion, value);
        }

        public string UserNameInfo
        {
            get => _userNameInfo;
            set => SetProperty(ref _userNameInfo, value);
        }

        /// <summary>
        /// Unlike the SetProperty-based properties, this setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged. IsThirdPartyNeeded, IsPremiumTrialRunning
        /// and CanActivePremiumTrial follow the same pattern.
        /// </summary>
        public bool IsSuspended
        {
            get => _isSuspended;
            set
            {
                _isSuspended = value;
                RaisePropertyChanged(nameof(IsSuspended));
            }
        }

        public bool IsThirdPartyNeeded
        {
            get => _isThirdPartyNeeded;
            set
            {
                _isThirdPartyNeeded = value;
                RaisePropertyChanged(nameof(IsThirdPartyNeeded));
            }
        }

        public string LinkedText
        {
            get => _linkedText;
            set => SetProperty(ref _linkedText, value);
        }

        public List<ApplicationPlanModel> ApplicationPlans
        {
            get => _applicationPlans;
            set => SetProperty(ref _applicationPlans, value);
        }

        public string BizStateText
        {
            get => _bizStateText;
            set => SetProperty(ref _bizStateText, value);
        }

        public bool IsLinked
        {
            get => _isLinked;
            set => SetProperty(ref _isLinked, value);
        }

        public bool IsAppPlansListVertical
        {
            get => _isAppPlansListVertical;
            set
            {
                _isAppPlansListVertical = value;
                RaisePropertyChanged(() => IsAppPlansListVertical);
            }
        }

        public bool IsPremiumTrialRunning
        {
            get => _isPremiumTrialRunning;
            set
            {
                _isPremiumTrialRunning = value;
                RaisePropertyChanged(nameof(IsPremiumTrialRunning));
            }
        }

        public bool CanActivePremiumTrial
        {
            get => _canActivePremiumTrial;
            set
            {
                _canActivePremiumTrial = value;
                RaisePropertyChanged(nameof(CanActivePremiumTrial));
            }
        }

        public string DaysLeftPremiumTrial
        {
            get => _daysLeftPremiumTrial;
            set => SetProperty(ref _daysLeftPremiumTrial, value);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            AppServices.AnalyticBizModelProvider.TrackView("about");

            await Refresh();
        }

        /// <summary>
        /// IsLoading stays true for the whole call. The finally block clears it and removes the
        /// network-error registration even after the early return on a failed fetch, or after an
        /// exception.
        /// </summary>
        public async Task Refresh()
        {
            try
            {
                IsLoading = true;

                // This is set before the fetch, so the terms link visibility is right even when
                // loading fails.
                ShowTermsConditions = !IsViewOnlyUser;

                RegisterForNetWorkError(Refresh);

                var res = await AppServices.DataService.GetAbout();
                // An error result, or a result without data, shows the generic server error and
                // leaves About and every derived property at its previous value.
                if (res.HasError || !res.HasData)
                {
                    ErrorHelper.ShowInternalServerError();
                    return;
                }

                About = res.Data;
                // The trial can be offered only when the login data has a non-empty trial link and
                // the repository allows activation. A null LoginData or PremiumTrialInfo gives
                // false.
                CanActivePremiumTrial = !string.IsNullOrEmpty(AppServices.LoginService.LoginData?.PremiumTrialInfo?.Link) && AppServices.BizModelRepository.IsUserCanActivatePremiumTrial();
                var runningPremiumTrial = AppServices.LoginService.LoginData?.PremiumTrialInfo?.RemainingDays;
                IsPremiumTrialRunning = runningPremiumTrial != null;
                // For example, 0 remaining days shows the localized EndingToday text and 5 shows
                // "5". With no trial running, DaysLeftPremiumTrial keeps its previous value.
                if (runningPremiumTrial != null)
                    DaysLeftPremiumTrial = runningPremiumTrial.Value == 0 ? TextSource[nameof(TextKey.EndingToday)] : runningPremiumTrial.ToString();

                IsLinked = About.Linked;

                IsThirdPartyNeeded = About.ThirdParty != null && !string.IsNullOrEmpty(About.ThirdParty.Name);

                // Basic and Premium share the farm-mode title. Every other plan gets the general
                // title, and a missing text becomes an empty string.
                switch (AppServices.LoginService.FarmModePlan)
                {
                    case FarmMode.Basic:
                    case FarmMode.Premium:
                        AboutTitle = TextSource[nameof(TextKey.AboutView_Title_FarmMode)] ?? "";
                        break;
                    default:
                        AboutTitle = TextSource[nameof(TextKey.AboutView_Title)] ?? "";
                        break;
                }

                UserNameInfo = AppServices.LoginService.UserName;

                MobileVersion = AppServices.DeviceProvider.GetAppVersion();

                IsSuspended = About.State == SystemState.Suspend;

                LinkedText = About.Linked
                    ? TextSource[nameof(TextKey.AboutView_LinkedEnabled)]
                    : TextSource[nameof(TextKey.AboutView_LinkedDisabled)];

                // The key is "Enum_BizModelState_" followed by the string form of About.BizModel.
                BizStateText = TextSource[$"Enum_{nameof(BizModelState)}_{About.BizModel}"];

                await FillPopulationPlansAsync();
            }
            finally
            {
                UnRegisterForNetWorkError();
                IsLoading = false;
            }
        }

        /// <summary>
        /// Navigation failures are logged through LogService and not rethrown.
        /// </summary>
        private async Task OnCloseCommand()
        {
            try
            {
                await AppServices.NavigationService.CloseViewModel(this);
            }
            catch (Exception e)
            {
                AppServices.LogService.HandleException(e);
            }
        }

        /// <summary>
        /// Nothing happens when there is no trial link. Otherwise FillUrlParameters, given "About",
        /// adjusts the link, and the page opens in WebPageViewModel rather than the external
        /// browser.
        /// </summary>
        private async Task OnOpenPremiumTrialWebSiteCommand()
        {
            var weblink = AppServices.LoginService.LoginData?.PremiumTrialInfo?.Link;
            if (!string.IsNullOrEmpty(weblink))
            {
                var fixedUrl = AppServices.BizModelRepository.FillUrlParameters(weblink, "About");
                await AppServices.NavigationService.NavigateToView(ViewModelType.WebPageViewModel, fixedUrl);
            }
        }

        /// <summary>
        /// The list is replaced with a new empty one first, so an absent PopulationPlan shows no
        /// plans. The early return below then skips IsAppPlansListVertical and the final
        /// notification.
        /// </summary>
        private Task FillPopulationPlansAsync()
        {
            return Task.Run(() =>
            {
                ApplicationPlans = new List<ApplicationPlanModel>();
                var dic = new Dictionary<Population, ApplicationPlan>();
                if (About.PopulationPlan != null)
                {
                    if (About.PopulationPlan.YoungStock != null)
                    {
                        // YoungStock arrives as a string. Text equal to the name of
                        // ApplicationPlan.None maps to None, and any other non-null text maps to
                        // ApplicationPlan.YoungStock.
                        dic.Add(Population.YoungStock, About.PopulationPlan.YoungStock == ApplicationPlan.None.ToString() ? ApplicationPlan.None : ApplicationPlan.YoungStock);
                    }

                    if (About.PopulationPlan.Cows != null)
                    {
                        dic.Add(Population.Cows, About.PopulationPlan.Cows.Value);
                    }

                    if (About.PopulationPlan.Heifers != null)
                    {
                        dic.Add(Population.Heifers, About.PopulationPlan.Heifers.Value);
                    }
                }

                if (dic.IsNullOrEmpty())
                    return;

                // This is true when AllEqual reports one plan across every population other than
                // YoungStock and Finishing. In that case those populations are shown as one shared
                // line.
                var isRecognitionPlan =
                    dic.Where(p => p.Key != Population.YoungStock && p.Key != Population.Finishing)
                        .Select(p => p.Value).AllEqual();

                var recognitionPlanSetted = false;

                // Example: Cows and Heifers both on plan P give one line with P's text. Cows on P
                // and Heifers on Q give "P text (Cows text)" and "Q text (Heifers text)". A
                // YoungStock entry of None adds no line.
                foreach (var item in dic)
                {
                    var plan = (string)null;
                    if (item.Key == Population.YoungStock)
                    {
                        if (item.Value == ApplicationPlan.YoungStock)
                            plan = TextSource[item.Value.ToString()];
                    }else if (item.Key == Population.Finishing)
                    {
                        if (item.Value == ApplicationPlan.Finishing)
                            plan = TextSource[item.Value.ToString()];
                    }

                    else if (isRecognitionPlan)
                    {
                        // Only the first shared-plan population produces a line. Later ones leave
                        // plan null and are skipped below.
                        if (!recognitionPlanSetted)
                        {
                            plan =
                                TextSource[
                                    $"Enum_{nameof(ApplicationPlan)}_{item.Value}"] ?? "";
                            recognitionPlanSetted = true;
                        }
                    }
                    else
                    {
                        plan = $"{TextSource[$"Enum_{nameof(ApplicationPlan)}_{item.Value}"]} ({TextSource[item.Key.ToString()]})";
                    }

                    if(!string.IsNullOrEmpty(plan))
                        ApplicationPlans.Add(new ApplicationPlanModel { Plan = plan });
                }

                // More than one line switches the layout to vertical; for example, YoungStock plus
                // a shared Cows/Heifers line gives two lines and true.
                IsAppPlansListVertical = ApplicationPlans.Count > 1;

                // List<T> raises no change events, so lines added after the assignment above reach
                // the view only through this notification.
                RaisePropertyChanged(() => ApplicationPlans);
            });
        }
        
        private async Task OpenThirdPartyInfo()
        {
            var parameters = new PdfViewerParameters { PdfType = PdfViewerType.ThirdPartyInfo };
            await AppServices.NavigationService.NavigateToView(ViewModelType.PdfViewerViewModel, parameters);
        }


    }

}
