/*
 * An observable source of IP strings that can be enabled, started, stopped, switched to reverse
 * proxy, and used to ping a host.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Threading.Tasks;

    public interface IIpTicker
    {
        bool IsEnable { get; set; }

        bool IsDirectIp { get; }

        IDisposable Subscribe(IObserver<string> observer);

        bool UnSubscribe(IObserver<string> observer);

        void Start();

        void Stop();

        void SetAsReverseProxy();

        Task<bool> PingIp(string host);
    }
}
