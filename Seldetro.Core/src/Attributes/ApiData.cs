using Seldetro.Core.Enums;

namespace Seldetro.Core.Attributes
{
    /// <summary>
    /// Carries what AttributeDettacher resolves for one endpoint: the final request URL, the copied
    /// auth flags, a UrlType string (the home-page key name or the raw URL template) and the
    /// logging mode.
    /// </summary>
    public class ApiData
    {
        public ApiData(string url, bool isAuth, bool handleUnauthorized, bool useRefreshToken, string urlType, SpecialApiLoggingType specialApiLogging)
        {
            Url = url;
            IsAuth = isAuth;
            HandleUnauthorized = handleUnauthorized;
            UseRefreshToken = useRefreshToken;
            UrlType = urlType;
            SpecialApiLogging = specialApiLogging;
        }

        public string UrlType { get; }

        public SpecialApiLoggingType SpecialApiLogging { get; }

        public string Url { get; }

        public bool IsAuth { get; }

        public bool HandleUnauthorized { get; }

        /// <summary>
        /// The only settable property, so a caller can change refresh-token use after the object is
        /// built.
        /// </summary>
        public bool UseRefreshToken { get; set; }
    }
}
