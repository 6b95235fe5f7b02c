/*
 * Holds a user's farm role, messaging language, id and password as properties that Newtonsoft.Json
 * can serialize.
 */
using Seldetro.Core.Converters;
using Newtonsoft.Json;

namespace Seldetro.Core.Models.System.Login
{
    public class UserModel
    {
        /// <summary>
        /// Newtonsoft.Json reads and writes this enum through the named converter instead of its
        /// default handling.
        /// </summary>
        [JsonConverter(typeof(StringEnumNotExistConverter))]
        public FarmRole FarmRole { get; set; }
        
        public string MessagingLanguage { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }
    }
}
