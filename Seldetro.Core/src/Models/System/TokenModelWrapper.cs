/*
 * Pairs a token string with its TokenType, both fixed at construction, and joins them into one
 * string.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.System
{
    public class TokenModelWrapper
    {
        private string _token;

        public TokenType TypeOfToken { get; private set; }
        public string Token
        {
            get => _token;
            private set => _token = value;
        }

        public TokenModelWrapper(string token, TokenType typeOfToken)
        {
            TypeOfToken = typeOfToken;
            Token = token;
        }

        /// <summary>
        /// The enum member's name comes first, then one space, then the token string.
        /// </summary>
        public string GetFullToken()
        {
            return $"{TypeOfToken} {Token}";
        }
    }
}
