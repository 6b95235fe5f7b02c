/*
 * Answers business-model and permission questions for the UI from the logged-in user's data: which
 * graph tabs an entity gets, whether the server is suspended, which package the account runs, and
 * what a farm role may do. InitBeefApplicationMode sets the package state and
 * InitSupportThirdPartySearchPrefix sets third-party search support; both keep their last value
 * until they are called again. FillUrlParameters expands bracketed placeholders in configured
 * links. The login service is resolved lazily from the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.System;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;
using MvvmCross;

namespace Seldetro.Core.Repositories
{
    public class BizModelRepository : IBizModelRepository
    {
        private ILoginService _loginService;
        public ILoginService LoginService => _loginService ?? (_loginService = Mvx.IoCProvider.Resolve<ILoginService>());

        public bool IsThirdPartySearchSupported { get; private set; }

        /// <summary>
        /// Cows and young stock get the animal list or the plan-dependent list, groups get the
        /// routine list, and any other entity type gets an empty list. applicationPlan matters only
        /// in the biz-model case.
        /// </summary>
        public List<GraphType> GetGraphTypes(ApplicationPlan applicationPlan, Models.Enums.EntityTypes entityType, bool isBizModel)
        {
            var graphs = new List<GraphType>();

            switch (entityType)
            {
                case Models.Enums.EntityTypes.Cow:
                case Models.Enums.EntityTypes.YoungStock:

                    if (!isBizModel)
                    {
                        return GetGraphTypesAnimals();
                    }

                    return GetGraphBizModelTypes(applicationPlan);

                case Models.Enums.EntityTypes.Group:

                    return GetGraphTypesGroups();

                default:
                    return graphs;
            }

        }

        /// <summary>
        /// Returns true whenever GetGraphTypes yields at least one entry, so only entity types
        /// other than cow, young stock and group hide the tab.
        /// </summary>
        public bool IsAnimalGraphTabVisible(ApplicationPlan applicationPlan, Models.Enums.EntityTypes entityType, bool isBizModel)
        {
            var graphTypes = GetGraphTypes(applicationPlan, entityType, isBizModel);
            return graphTypes.Any();
        }

        /// <summary>
        /// Returns false when login data is missing, because the null-propagated status never
        /// equals Suspend.
        /// </summary>
        public bool IsSuspendMode => LoginService.LoginData?.ServerStatus == SystemState.Suspend;

        public void ShowSuspendModeMessage()
        {
            AppServices.GetIocDependcy<INotifyUserProvider>().ShowError(TextSourceValueConverter.Instance.GetTranslation("AboutView_SuspendedTitle"), TextSourceValueConverter.Instance.GetTranslation("AboutView_SuspendedMessage"));
        }

        public bool IsUserCanActivatePremiumTrial()
        {
            // The type pattern also fails when any link in the chain is null, which leads to
            // false.
            if (LoginService?.LoginData?.User?.FarmRole is FarmRole role)
            {
                if (role == FarmRole.FarmManager || role == FarmRole.Admin)
                {
                    return true;
                }
            }

            return false;
        }

        public void InitSupportThirdPartySearchPrefix(List<string> herds)
        {
            IsThirdPartySearchSupported = herds.IsNotNullOrEmpty();
        }

        public ApplicationPackage ApplicationPackage { get; private set; }

        /// <summary>
        /// Coexist counts as having finishing, but IsFinishingPackage is true only for the pure
        /// Finishing package.
        /// </summary>
        public bool HasFinishingPackage => ApplicationPackage == ApplicationPackage.Finishing || ApplicationPackage == ApplicationPackage.Coexist;

        public bool IsFinishingPackage => ApplicationPackage == ApplicationPackage.Finishing;

        public void InitBeefApplicationMode(BizModeModel bizModeModel)
        {
            // A null model leaves the previous package unchanged.
            if (bizModeModel == null)
            {
                return;
            }

            // Any non-default main bundle combined with a Finishing finishing bundle gives
            // Coexist, and a default main bundle with Finishing gives Finishing. Without a
            // Finishing finishing bundle the package is always Breeding, whatever the main bundle
            // is.
            if (bizModeModel.ApplicationBundle != default(ApplicationPlan) && bizModeModel.FinishingApplicationBundle == ApplicationPlan.Finishing)
            {
                ApplicationPackage = ApplicationPackage.Coexist;
            }
            else if (bizModeModel.FinishingApplicationBundle == ApplicationPlan.Finishing)
            {
                ApplicationPackage = ApplicationPackage.Finishing;
            }
            else
            {
                ApplicationPackage = ApplicationPackage.Breeding;
            }
        }

        public string FillUrlParameters(string link, string origin)
        {
            var locService = AppServices.GetIocDependcy<ILocalizationService>();
            // A null link becomes empty, so the result is never null.
            link = link ?? "";

            // For example, "page?d=[DEVICE]&o=[ORIGIN]" with origin ContactUs becomes
            // "page?d=Mobile&o=ContactUs".
            if (link.Contains("[DEVICE]"))
            {
                link = link.Replace("[DEVICE]", "Mobile");
            }

            // [ORIGIN] stays in the text when origin is null or empty.
            if (link.Contains("[ORIGIN]") && !string.IsNullOrEmpty(origin))
            {
                link = link.Replace("[ORIGIN]", origin);
            }

            if (link.Contains("[LOCALE]"))
            {
                link = link.Replace("[LOCALE]", locService.UserLanguageCode);
            }

            if (link.Contains("[LANG]"))
            {
                link = link.Replace("[LANG]", locService.GetTwoDigitOfUserLanguageCode());
            }

            return link;
        }

        /// <summary>
        /// Unlike IsUserCanActivatePremiumTrial, this reads LoginData.User without null checks, and
        /// it also accepts SuperUser.
        /// </summary>
        public bool IsAdminOrFarmManager()
        {
            var userRole = LoginService.LoginData.User.FarmRole;

            switch (userRole)
            {
                case FarmRole.SuperUser:
                case FarmRole.Admin:
                case FarmRole.FarmManager:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Works as a deny list: every role not named here is allowed.
        /// </summary>
        public bool IsLedTaskAvailableForUser()
        {
            var userRole = LoginService.LoginData.User.FarmRole;

            switch (userRole)
            {
                case FarmRole.Null:
                case FarmRole.Farmer:
                case FarmRole.Thirdparty:
                case FarmRole.Trial:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Works as an allow list, and SuperUser is not in it, unlike in IsAdminOrFarmManager.
        /// </summary>
        public bool IsFarmUpdatePermitted()
        {
            var userRole = LoginService.LoginData.User.FarmRole;

            switch (userRole)
            {
                case FarmRole.Admin:
                case FarmRole.FarmManager:
                case FarmRole.HerdCoordinator:
                case FarmRole.NutritionAdvisor:
                case FarmRole.Owner:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the Milk category has no KPI browser.
        /// </summary>
        public bool IsKpiBrowserAvailable(ReportCategory reportCategory) => reportCategory != ReportCategory.Milk;


        private List<GraphType> GetGraphTypesGroups()
        {
            return new List<GraphType>()
            {
                GraphType.RoutineRumination,
                GraphType.RoutineActivity,
                GraphType.RoutineHeatStress,
                GraphType.DailyHeatStress,
                GraphType.RoutineRuminationConsistency
            };
        }

        private List<GraphType> GetGraphTypesAnimals()
        {
            return new List<GraphType>()
            {
                GraphType.HealthGraph,
                GraphType.ReproductionGraph,
                GraphType.ShiftMilkGraph
            };
        }

        /// <summary>
        /// Starter plans drop the health graph, and every other plan gets the same three graphs as
        /// GetGraphTypesAnimals.
        /// </summary>
        private List<GraphType> GetGraphBizModelTypes(ApplicationPlan applicationPlan)
        {
            var fullGraphs = new List<GraphType>()
            {
                GraphType.HealthGraph,
                GraphType.ReproductionGraph,
                GraphType.ShiftMilkGraph

            };
            var starterGraphs = new List<GraphType>()
            {
                GraphType.ReproductionGraph,
                GraphType.ShiftMilkGraph
            };

            if (applicationPlan == ApplicationPlan.Starter)
            {
                return starterGraphs;
            }

            return fullGraphs;
        }
    }
}
