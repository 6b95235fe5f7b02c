/*
 * Wraps the server's setup, login and system endpoints: route lookup for a server version, sign-in
 * and token checks, EULA, configuration and about data, server upgrade, outbox, premium trial,
 * network configuration and data sharing sign-in. Each method asks _dettacher for a URL using its
 * own name and passes it, with any query dictionary or body, to ApiHelper.HttpServiceInstance. It
 * then returns that WebResult directly. Query parameters are built fresh on each call as string
 * dictionaries. RequestUpdateServerVersion is the one call that goes through PostIMSAsync instead
 * of PostAsync.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.Compatibility;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.DataSharing;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Outbox;
using Seldetro.Core.Models.System.About;
using Seldetro.Core.Models.System.BizModel;
using Seldetro.Core.Models.System.Login;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.Services.ApiServices
{
    public class SetupApiService : ISetupApiService
    {
        /// <summary>
        /// Current Api dettacher
        /// 
        /// </summary>
        private AttributeDettacher<ISetupApiService> _dettacher;

        public SetupApiService()
        {
            // The lambda defers reading LoginServiceInstance.BaseUrl to whenever the dettacher
            // calls it, rather than passing a string captured here.
            _dettacher = AttributeDettacher<ISetupApiService>.Of(() => ApiHelper.LoginServiceInstance.BaseUrl);
        }

        public async Task<WebResult<HomePageResult>> GetAllRoutesForServerVersion(string serverVersion)
        {
            // serverVersion is placed in the query as given, without checks; Dictionary accepts a
            // null value, so a null version still builds the map.
            var additionalParams = new Dictionary<string, string>
            {
                {"serverVersion", serverVersion},
            };

            return await ApiHelper.HttpServiceInstance.GetAsync<HomePageResult>(
                _dettacher.GetApiData(nameof(GetAllRoutesForServerVersion)), additionalParams);
        }

        public async Task<WebResult<AuthStatusModel>> GetAuthStatus()
        {
            // Auth status is a plain GET on its route key, with no query or body.
            return await ApiHelper.HttpServiceInstance.GetAsync<AuthStatusModel>(
                _dettacher.GetApiData(nameof(GetAuthStatus)));
        }

        public async Task<WebResult<LoginResponseModel>> GetLoginToken(LoginRequestModel signInRequest)
        {
            // The sign-in request goes as the POST body, and no "Result" argument is passed,
            // unlike SignInToDataSharing.
            return await ApiHelper.HttpServiceInstance.PostAsync<LoginRequestModel, LoginResponseModel>(
                _dettacher.GetApiData(nameof(GetLoginToken)), signInRequest);
        }
        public async Task<WebResult<RefreshResultModel>> UpdateToken(RefreshModel refreshModel)
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<RefreshResultModel>(
                _dettacher.GetApiData(nameof(UpdateToken)));
        }

        public async Task<WebResult<EmpyWebResult>> GetTokenValidation()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<EmpyWebResult>(
                _dettacher.GetApiData(nameof(GetTokenValidation)));
        }

        public async Task<WebResult<AuthorizedModel>> GetLoginAuthorized()
        {
            // Passes null for the query and "Result" as the third argument, the same shape used by
            // GetEula, GetConfiguration_Old, GetPremiumTrial and ServerUpgradeCheck.
            return await ApiHelper.HttpServiceInstance.GetAsync<AuthorizedModel>(
                _dettacher.GetApiData(nameof(GetLoginAuthorized)), null, "Result");
        }

        public async Task<WebResult<EulaModel>> GetEula()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<EulaModel>(_dettacher.GetApiData(nameof(GetEula)),
                null,
                "Result");
        }

        public async Task<WebResult<EmpyWebResult>> UpdateEula(EulaModel eulaModel)
        {
            // The EulaModel type read by GetEula is sent back here as a POST body, and the
            // response is typed EmpyWebResult.
            return await ApiHelper.HttpServiceInstance.PostAsync<EulaModel, EmpyWebResult>(
                _dettacher.GetApiData(nameof(UpdateEula)),
                eulaModel);
        }

        public async Task<WebResult<LoginModel>> GetConfiguration()
        {
            // GetConfiguration and GetConfiguration_Old both return LoginModel but use separate
            // route keys, and only the _Old variant passes "Result".
            return await ApiHelper.HttpServiceInstance
                .GetAsync<LoginModel>(_dettacher.GetApiData(nameof(GetConfiguration)));
        }

        public async Task<WebResult<LoginModel>> GetConfiguration_Old()
        {
            return await ApiHelper.HttpServiceInstance
                .GetAsync<LoginModel>(_dettacher.GetApiData(nameof(GetConfiguration_Old)), null, "Result");
        }

        public async Task<WebResult<AboutModel>> GetAbout()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<AboutModel>(
                _dettacher.GetApiData(nameof(GetAbout)));
        }

        public async Task<WebResult<SoftwareBatchResponseModel>> RequestUpdateServerVersion(string version)
        {
            // The body is built here: Version comes from the caller and VersionType is always the
            // fixed string "3", so callers cannot choose the type.
            return await ApiHelper.HttpServiceInstance.PostIMSAsync<SoftwareBatchModel, SoftwareBatchResponseModel>(
                _dettacher.GetApiData(nameof(RequestUpdateServerVersion)), new SoftwareBatchModel()
                {
                    Version = version,
                    VersionType = "3"
                });
        }

        public async Task<WebResult<ServerUpgradeVersionModel>> ServerUpgradeCheck()
        {
            // projection=upgradeavailable is the only query entry, and the answer is read into
            // ServerUpgradeVersionModel with "Result".
            var additionalParams = new Dictionary<string, string>
            {
                {"projection", "upgradeavailable"}
            };

            return await ApiHelper.HttpServiceInstance.GetAsync<ServerUpgradeVersionModel>(
                _dettacher.GetApiData(nameof(ServerUpgradeCheck)), additionalParams, "Result");
        }

        public async Task<WebResult<object>> ServerUpgrade()
        {
            // Sends a PUT with only the URL and no body, query or "Result" argument. Both type
            // arguments are object, so the caller gets an untyped result.
            return await ApiHelper.HttpServiceInstance.PutAsync<object, object>(
                _dettacher.GetApiData(nameof(ServerUpgrade)));
        }


        public async Task<WebResult<OutboxModel>> GetOutboxModel()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<OutboxModel>(
                _dettacher.GetApiData(nameof(GetOutboxModel))
            );
        }


        public async Task<WebResult<PremiumTrialStatusModel>> GetPremiumTrial()
        {
            // GetPremiumTrial and EditPremiumTrial share PremiumTrialStatusModel. The edit PUTs
            // the whole model with no id in the route, and unlike this read it passes no "Result".
            return await ApiHelper.HttpServiceInstance.GetAsync<PremiumTrialStatusModel>(
                _dettacher.GetApiData(nameof(GetPremiumTrial)), null, "Result"
            );
        }

        public async Task<WebResult<PremiumTrialStatusModel>> EditPremiumTrial(PremiumTrialStatusModel premiumTrial)
        {
            return await ApiHelper.HttpServiceInstance.PutAsync<PremiumTrialStatusModel, PremiumTrialStatusModel>(
                _dettacher.GetApiData(nameof(EditPremiumTrial)),
                premiumTrial);
        }

        public async Task<WebResult<NetworkConfigurationModel>> GetNetworkConfiguration()
        {
            return await ApiHelper.HttpServiceInstance.GetAsync<NetworkConfigurationModel>(
                    _dettacher.GetApiData(nameof(GetNetworkConfiguration)));
        }

        public async Task<WebResult<DataSharingSignInResponse>> SignInToDataSharing(DataSharingSignInRequest request)
        {
            // Posts the data sharing sign-in request and reads a DataSharingSignInResponse with
            // "Result".
            return await ApiHelper.HttpServiceInstance
                .PostAsync<DataSharingSignInRequest, DataSharingSignInResponse>(
                    _dettacher.GetApiData(nameof(SignInToDataSharing)), request, "Result");
        }

        public async Task<WebResult<DataSharingSignInStatusResponse>> GetSignInToDataSharingStatus(string correlationId)
        {
            // correlationId is the only query entry and is added without validation, so a null id
            // is still placed in the map.
            var additionalParams = new Dictionary<string, string>
            {
                { "correlationId", correlationId }
            };

            return await ApiHelper.HttpServiceInstance
                .GetAsync<DataSharingSignInStatusResponse>(
                    _dettacher.GetApiData(nameof(GetSignInToDataSharingStatus)), additionalParams, "Result");
        }
    }
}
