/*
 * Sign-in request body carrying an admin name and a password.
 */
namespace Seldetro.Core.Models.DataSharing
{
    public class DataSharingSignInRequest
    {
        public string AdminName { get; set; }

        public string Password { get; set; }
    }
}
