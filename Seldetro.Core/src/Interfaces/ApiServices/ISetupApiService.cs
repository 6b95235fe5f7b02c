/*
 * Declares setup and session calls: route discovery, authentication and token handling,
 * configuration, about, server upgrade, outbox, premium trial and data-sharing sign-in. Calls
 * tagged ApiUrl carry a fixed, partly versioned path, while calls tagged ApiHomePage are addressed
 * by a HomePageApi value and HTTP verb. The first five calls set the second flag false, where the
 * later ones set it true.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Compatibility;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.DataSharing;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Outbox;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;

namespace Seldetro.Core.Interfaces.ApiServices
{
    public interface ISetupApiService
    {
        /// <summary>
        /// Takes the server version string; its fixed path does not depend on any HomePageApi
        /// value.
        /// </summary>
        [ApiUrl("/v1/homepage", true, false, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<HomePageResult>> GetAllRoutesForServerVersion(string serverVersion);

        [ApiUrl("/v1/auth", true, false, false)]
        Task<WebResult<AuthStatusModel>> GetAuthStatus();

        [ApiUrl("/v1/token/login", true, false, false, SpecialApiLogging = SpecialApiLoggingType.LimitedLog)]
        Task<WebResult<LoginResponseModel>> GetLoginToken(LoginRequestModel signInRequest);

        /// <summary>
        /// The only call in these interfaces whose third flag is true.
        /// </summary>
        [ApiUrl("/v1/token/refresh", true, false, true)]
        Task<WebResult<RefreshResultModel>> UpdateToken(RefreshModel refreshModel);

        [ApiUrl("/v1/configuration", true, false, false)]
        Task<WebResult<EmpyWebResult>> GetTokenValidation();

        [ApiUrl("/v1/configuration/network", true, true, false)]
        Task<WebResult<NetworkConfigurationModel>> GetNetworkConfiguration();
        
        [ApiUrl("/v2/auth/login", true, true, false)]
        Task<WebResult<AuthorizedModel>> GetLoginAuthorized();

        /// <summary>
        /// Two ways to fetch the same LoginModel: by HomePageApi route, or by the fixed v3 path in
        /// GetConfiguration_Old.
        /// </summary>
        [ApiHomePage(HomePageApi.Configuration, RequestMethod.Get, true, true, false)]
        Task<WebResult<LoginModel>> GetConfiguration();
        [ApiUrl("/v3/auth/configuration", true, true, false)]
        Task<WebResult<LoginModel>> GetConfiguration_Old();

        [ApiHomePage(HomePageApi.SystemAbout, RequestMethod.Get, true, true, false)]
        Task<WebResult<AboutModel>> GetAbout();

        /// <summary>
        /// This path has no version prefix, unlike the other fixed paths here.
        /// </summary>
        [ApiUrl("/SoftwareBatch", true, true, false)]
        Task<WebResult<SoftwareBatchResponseModel>> RequestUpdateServerVersion(string version);
        
        [ApiHomePage(HomePageApi.ServerUpgrade, RequestMethod.Get, true, true, false)]
        Task<WebResult<ServerUpgradeVersionModel>> ServerUpgradeCheck();

        /// <summary>
        /// Check and upgrade share one route, GET versus PUT; the upgrade's result is an untyped
        /// object.
        /// </summary>
        [ApiHomePage(HomePageApi.ServerUpgrade, RequestMethod.Put, true, true, false)]
        Task<WebResult<object>> ServerUpgrade();

        /// <summary>
        /// The only call here with DoNotLog rather than LimitedLog.
        /// </summary>
        [ApiHomePage(HomePageApi.Outbox, RequestMethod.Get, true, true, false, SpecialApiLogging = SpecialApiLoggingType.DoNotLog)]
        Task<WebResult<OutboxModel>> GetOutboxModel();
        
        [ApiHomePage(HomePageApi.AuthPremiumTrial, RequestMethod.Get, true, true, false)]
        Task<WebResult<PremiumTrialStatusModel>> GetPremiumTrial();

        [ApiHomePage(HomePageApi.AuthPremiumTrial, RequestMethod.Put, true, true, false)]
        Task<WebResult<PremiumTrialStatusModel>> EditPremiumTrial(PremiumTrialStatusModel premiumTrial);

        [ApiHomePage(HomePageApi.DataSharingSignin, RequestMethod.Post, true, true, false)]
        Task<WebResult<DataSharingSignInResponse>> SignInToDataSharing(DataSharingSignInRequest request);

        /// <summary>
        /// Status is queried by correlationId on the same route that the POST sign-in uses.
        /// </summary>
        [ApiHomePage(HomePageApi.DataSharingSignin, RequestMethod.Get, true, true, false)]
        Task<WebResult<DataSharingSignInStatusResponse>> GetSignInToDataSharingStatus(string correlationId);
    }
}
