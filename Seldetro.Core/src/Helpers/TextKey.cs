/*
 * Holds translation keys for the about view, login validation, and network and clock errors as
 * string constants whose values equal their names.
 */
namespace Seldetro.Core.Helpers
{
    /// <summary>
    /// Translation keys, read as TextSource[nameof(TextKey.X)]; each value is the key itself.
    /// </summary>
    public static class TextKey
    {
        public const string EndingToday = nameof(EndingToday);

        public const string AboutView_Title = nameof(AboutView_Title);
        public const string AboutView_Title_FarmMode = nameof(AboutView_Title_FarmMode);
        public const string AboutView_LinkedEnabled = nameof(AboutView_LinkedEnabled);
        public const string AboutView_LinkedDisabled = nameof(AboutView_LinkedDisabled);

        public const string Login_UserNameValidation = nameof(Login_UserNameValidation);
        public const string Login_PasswordValidation = nameof(Login_PasswordValidation);
        public const string Login_FarmIDValidation = nameof(Login_FarmIDValidation);
        public const string Login_Unauthorized = nameof(Login_Unauthorized);
        /// <summary>
        /// The key string is NewtWorkErrorView_NoInternet exactly as written, so the translation
        /// entry must use the same spelling.
        /// </summary>
        public const string NewtWorkErrorView_NoInternet = nameof(NewtWorkErrorView_NoInternet);
        public const string ClientSyncClockError = nameof(ClientSyncClockError);

        /// <summary>
        /// This is the same string as TextTokens.General_InternalServerError, so either constant
        /// reaches one entry.
        /// </summary>
        public const string General_InternalServerError = nameof(General_InternalServerError);
    }
}
