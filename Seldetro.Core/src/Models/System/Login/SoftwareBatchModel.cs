/*
 * Holds a software version string together with its version type string.
 */
namespace Seldetro.Core.Models.System.Login
{
    public class SoftwareBatchModel
    {
        public string Version { get; set; }
        public string VersionType { get; set; }
    }
}
