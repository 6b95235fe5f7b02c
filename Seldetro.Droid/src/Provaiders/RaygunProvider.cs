using System.Diagnostics;
using Seldetro.Core.IProviders;

namespace Seldetro.Droid.Provaiders
{
    /// <summary>
    /// Stands in for tagging Raygun crash reports with the user: the name is only logged.
    /// </summary>
    public class RaygunProvider : IRaygunProvider
    {
        public void SetIdentifier(string userName)
        {
            Debug.WriteLine($"Raygun identifier: {userName}");
        }
    }
}
