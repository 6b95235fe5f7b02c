/*
 * Builds API request URLs and query-parameter dictionaries. Each URL is the login service's
 * current base URL, an optional version segment and the target path joined with no separator
 * added. The query helpers add only the values that are non-empty, so callers can pass null for
 * any value they do not want sent.
 */
using System.Collections.Generic;
using Seldetro.Core.Interfaces;
using MvvmCross;

namespace Seldetro.Core.Helpers
{
    public static class ApiHelper
    {
        /// <summary>
        /// Both services are resolved from the MvvmCross container when this type is initialised,
        /// so they must be registered before any member here is first used.
        /// </summary>
        public static readonly IHttpService HttpServiceInstance = Mvx.IoCProvider.Resolve<IHttpService>();
        public static readonly ILoginService LoginServiceInstance = Mvx.IoCProvider.Resolve<ILoginService>();

        public static string GetUrl(string target)
        {
            // The target is appended as given, so it should start with a slash, e.g. "/items"
            // gives BaseUrl + "/items".
            return LoginServiceInstance.BaseUrl + target;
        }

        public static string GetUrl_V2(string target)
        {
            // The version variants put their segment between base and target, e.g. "/reports"
            // gives BaseUrl + "/v2/reports".
            return LoginServiceInstance.BaseUrl + "/v2" + target;
        }

        public static string GetUrl_V3(string target)
        {
            return LoginServiceInstance.BaseUrl + "/v3" + target;
        }

        public static string GetUrl_V4(string target)
        {
            return LoginServiceInstance.BaseUrl + "/v4" + target;
        }

        public static Dictionary<string, string> GetReportQueryParameters(int limit, string filter = null, string sort = null)
        {
            // The limit is always sent; e.g. (20, null, "name") gives limit=20 and sort=name with
            // no filter key.
            var queryParams = new Dictionary<string, string> { { "limit", limit.ToString() } };

            if (!string.IsNullOrEmpty(sort))
                queryParams.Add("sort", sort);

            if (!string.IsNullOrEmpty(filter))
                queryParams.Add("filter", filter);

            return queryParams;
        }

        /// <summary>
        /// Key casing differs between "resolution" and the capitalised keys; if every argument is
        /// empty the dictionary is empty.
        /// </summary>
        public static Dictionary<string, string> GetGraphDataQueryParameters(string resolution, string series, string events, string days = null)
        {
            var queryParams = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(resolution))
                queryParams.Add("resolution", resolution);

            if (!string.IsNullOrEmpty(series))
                queryParams.Add("Series", series);

            if (!string.IsNullOrEmpty(events))
                queryParams.Add("ShowEvents", events);

            if (!string.IsNullOrEmpty(days))
                queryParams.Add("Days", days);

            return queryParams;
        }
    }
}
