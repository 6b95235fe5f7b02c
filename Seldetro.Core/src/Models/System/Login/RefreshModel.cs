/*
 * Wraps a single refresh token string in its own model object.
 */
namespace Seldetro.Core.Models.System.Login
{
    public class RefreshModel
    {
        public string RefreshToken { get; set; }
    }
}
