/*
 * Controls a listening lifecycle: initialization, starting and stopping listening, starting an IP
 * ticker, and discovery updates.
 */
namespace Seldetro.Core.Interfaces
{
    using System.Threading.Tasks;

    public interface IApplicationContextService
    {
        bool IsOnBackground { get; set; }

        Task Init();

        Task StartListening();

        void StartListeningIpTicker();

        void StopListening();

        void UpdateDiscoveryInfo(string message, string IP);
    }
}
