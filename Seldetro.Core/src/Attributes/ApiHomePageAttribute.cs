/*
 * Marks an endpoint whose URL is not written inline. AttributeDettacher looks it up at runtime in
 * the login service's home-page URL list, where Key.ToString() must equal an entry's Name and
 * Method.ToString() must equal its Method.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.Attributes
{
    public class ApiHomePageAttribute : ApiBaseAttribute
    {
        public ApiHomePageAttribute(HomePageApi key, RequestMethod method, bool needsAuthentication = true, bool handleUnauthorized = true, bool useRefreshToken = false, bool handleResponseWithUserAlert = false, bool useDevicePairingAuth = false)
            : base(needsAuthentication, handleUnauthorized, useRefreshToken) 
        {
            Key = key;
            Method = method;
            HandleResponseWithUserAlert = handleResponseWithUserAlert;
            UseDevicePairingAuth = useDevicePairingAuth;
        }

        public HomePageApi Key { get; set; }
        public RequestMethod Method { get; set; }
        public bool HandleResponseWithUserAlert { get; }
        public bool UseDevicePairingAuth { get; }
    }
}
