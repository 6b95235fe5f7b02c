/*
 * Base attribute for API endpoint markers. The three auth flags are fixed by the constructor.
 * SpecialApiLogging has a setter, so it can be given as a named argument where the attribute is
 * applied.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.Attributes
{
    public class ApiBaseAttribute : System.Attribute
    {
        public ApiBaseAttribute(bool needsAuthentication, bool handleUnauthorized, bool useRefreshToken)
        {
            NeedsAuthentication = needsAuthentication;
            HandleUnauthorized = handleUnauthorized;
            UseRefreshToken = useRefreshToken;
        }

        public bool NeedsAuthentication { get;}

        public bool HandleUnauthorized { get; }

        public bool UseRefreshToken { get; }

        public SpecialApiLoggingType SpecialApiLogging { get; set; }
    }
}
