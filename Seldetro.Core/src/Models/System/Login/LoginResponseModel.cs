/*
 * Holds the access and refresh tokens plus a never-signed-EULA flag.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.System.Login
{
    public class LoginResponseModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public bool HasNeverSignedEula { get; set; }
    }
}
