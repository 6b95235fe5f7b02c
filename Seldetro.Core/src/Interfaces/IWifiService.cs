/*
 * Reports Wi-Fi state and quality, raises an event when quality changes, and checks whether a host
 * is reachable.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;

    public interface IWifiService
    {
        bool WifiIsOn { get; }

        bool WifiWithGoodQuality { get; }

        event EventHandler OnWifiQualityChanged;

        Task<bool> IsReachable(string host);
    }
}
