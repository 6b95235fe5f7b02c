/*
 * Starts and stops listening for UDP traffic.
 */
namespace Seldetro.Core.IProviders
{
    public interface IUDPProvider
    {
        void StartListening();

        void StopListening();
    }
}
