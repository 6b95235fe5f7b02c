/*
 * Holds a refresh token and an access token string together.
 */
namespace Seldetro.Core.Models.System.Login
{
    public class RefreshResultModel
    {
        public string RefreshToken { get; set; }
        public string AccessToken { get; set; }
    }
}
