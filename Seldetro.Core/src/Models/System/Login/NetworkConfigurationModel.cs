/*
 * Holds a single server IP address string for network configuration.
 */
namespace Seldetro.Core.Models.System.Login
{
    public class NetworkConfigurationModel
    {
        public string ServerIP { get; set; }
    }
}
