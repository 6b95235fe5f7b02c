/*
 * Sign-in response body that carries only a correlation id string.
 */
namespace Seldetro.Core.Models.DataSharing
{
    public class DataSharingSignInResponse
    {
        public string CorrelationId { get; set; }
    }
}
