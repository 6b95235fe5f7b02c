/*
 * Holds the email, password and farm id of a login, serialized under the lower-case JSON names
 * email, password and farmId.
 */
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class LoginRequestModel
    {
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "password")]
        public string Password { get; set; }

        [JsonProperty(PropertyName = "farmId")]
        public string FarmId { get; set; }

        /// <summary>
        /// Sets all three values at construction; the setters stay public for later changes.
        /// </summary>
        public LoginRequestModel(string email, string password, string farmId)
        {
            Email = email;
            Password = password;
            FarmId = farmId;
        }
    }
}
