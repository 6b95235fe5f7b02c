using System;

namespace Seldetro.Core.Attributes
{
    /// <summary>
    /// Url is relative and is joined to a base URL at call time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ApiUrlAttribute : ApiBaseAttribute
    {
        public ApiUrlAttribute(string url, bool needsAuthentication = true, bool handleUnauthorized = true, bool useRefreshToken = false)
            : base(needsAuthentication, handleUnauthorized, useRefreshToken) 
        {
            Url = url;
        }

        public string Url { get; }
    }
}
