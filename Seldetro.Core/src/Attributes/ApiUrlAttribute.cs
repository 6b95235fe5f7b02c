/*
 * Marks an interface method with a relative URL template. AttributeDettacher appends the template
 * to a base URL, and GetApiData can fill its string.Format placeholders from arguments.
 */
using System;

namespace Seldetro.Core.Attributes
{
    /// <summary>
    /// Limited to methods because the attribute is found by reflecting on the method named after
    /// the caller.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ApiUrlAttribute : ApiBaseAttribute
    {
        public ApiUrlAttribute(string url, bool needsAuthentication = true, bool handleUnauthorized = true, bool useRefreshToken = false, bool useRemote = false, bool useDevicePairingAuth = false)
            : base(needsAuthentication, handleUnauthorized, useRefreshToken) 
        {
            Url = url;
            UseRemote = useRemote;
            UseDevicePairingAuth = useDevicePairingAuth;
        }

        public string Url { get; }
        public bool UseRemote { get; }
        public bool UseDevicePairingAuth { get; }
    }
}
