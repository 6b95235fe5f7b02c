/*
 * Holds the user's session: credentials, access and refresh tokens, farm and environment settings,
 * base URLs and server version. It also performs login, logout, configuration fetch and token
 * validation. Because it extends IAsyncInitializationSupport, its AsyncInitializer task can be
 * awaited before reading that state.
 */
namespace Seldetro.Core.Interfaces
{
	using System;
	using System.Threading.Tasks;
	using Seldetro.Core.Enums;
	using Seldetro.Core.Models.DataFetcher;
	using Seldetro.Core.Models.Enums;
	using Seldetro.Core.Models.Infra;
	using Seldetro.Core.Models.SortingGate;
	using Seldetro.Core.Models.System;
	using Seldetro.Core.Models.System.Login;

	public interface ILoginService : IAsyncInitializationSupport
	{
		string UserName { get; }

		string Password { get; }

		string FarmId { get; }

		bool HasUserCredentials { get; }

		TokenModelWrapper AccessToken { get; }

		TokenModelWrapper RefreshToken { get; }

		bool HasAccessToken { get; }

		bool HasRefreshToken { get; }

		EnvironmentMode AppEnvironment { get; }

		VerbosityLevel AppVerbosityLevel { get; }

		FarmMode FarmModePlan { get; }

		string TagDistributeAlertPush { get; }

		string TagTrialPlanPush { get; }

		string DeviceToken { get; set; }

		string BaseUrl { get; }

		bool IsUserLoggedIn { get; }

		LoginModel LoginData { get; set; }

		SortingGateMetaDataModel SortingGateMetaData { get; set; }

		DiscoveryModel DiscoveryModel { get; }

		FarmMode? ForceFarmMode { get; set; }

		Version ServerVersion { get; }

		System.Collections.Generic.List<HomePageResultModel> HomePageUrl { get; }

		/// <summary>
		/// The bool result reports the outcome, and the flag lets the caller ask for a move to the
		/// login view on failure.
		/// </summary>
		Task<bool> ValidateAndRefreshToken(bool moveToLoginViewIfFailed);

		Task SetLocalSetting(string userName, string password, string farmId);

		/// <summary>
		/// Login returns the non-generic IWebResult, unlike GetConfiguration, which returns a typed
		/// WebResult&lt;LoginModel&gt;.
		/// </summary>
		Task<IWebResult> Login(string userName, string password, string farmId);

		Task<WebResult<LoginModel>> GetConfiguration();

		Task Logout(bool isLogoutUserIntended = false);

		Task SetBaseUrl(string url, bool saveToCache = true);

		string GetReverseProxyBaseUrl();

		string GetImsBaseUrl();

		Task SetReverseProxyBaseUrl();

		Task SetLastDiscoveryMessage(DiscoveryModel lastDiscoveryMessage);

		/// <summary>
		/// This is the synchronous counterpart to SetLocalSetting and takes the same three inputs.
		/// </summary>
		void SetUserCredentials(string userName, string password, string farmId);

		string GetPushNotificationConnectionString();

		string GetPushNotificationHubName();

		Task SetEnvironmentMode(EnvironmentMode environmentMode);

		Task GetServerInfo();

		bool IsViewOnlyUser { get; }

		Version MobileVersion { get; }

		string GetDataFetcherUrl();
	}
}
