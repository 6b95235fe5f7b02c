/*
 * Turns server error payloads into localized error dialogs. Each Show method reads an ErrorTypes
 * value from a JSON error string or from a WebResult. It gets the message text from
 * GetErrorTypeTranslation and shows the header and body through the INotifyUserProvider resolved
 * from the MvvmCross container. Parsing or translation exceptions are passed to ILogService, and
 * because ShowError sits in a finally block, the dialog still appears, with an empty body if the
 * exception came before the body was set. SetError returns translated text instead of showing it,
 * and falls back to the generic internal server error text.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.Enums.Error;
using Seldetro.Core.Models.Errors;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.Responses;
using Seldetro.Core.Models.Reports;
using MvvmCross;
using System;
using System.Linq;

namespace Seldetro.Core.Helpers
{
    public static class ErrorHelper
    {
        /// <summary>
        /// Shows a fixed General_Failed title and General_InternalServerError body without reading
        /// any payload.
        /// </summary>
        public static void ShowInternalServerError()
        {
            Mvx.IoCProvider.Resolve<INotifyUserProvider>().ShowError(TextSourceValueConverter.Instance.GetTranslation("General_Failed"),
                    TextSourceValueConverter.Instance.GetTranslation("General_InternalServerError"));
        }

        public static void ShowGroupError(string errorMessage, string header) 
        {
            var notifyUser = Mvx.IoCProvider.Resolve<INotifyUserProvider>();
            // The body starts empty so that, if parsing throws, the finally block still shows the
            // header with a blank body.
            string body = "";

            try
            {
                if (String.IsNullOrEmpty(header))
                {
                    header = TextSourceValueConverter.Instance.GetTranslation("General_EditDetailsErrorTitle");
                }

                ErrorTypes? error = null;

                if (!String.IsNullOrEmpty(errorMessage))
                {
                    // Only the first failure's Key picks the message; any later failures are
                    // ignored, and a missing result or list leaves error null.
                    ErrorModelResult respRasult = JsonHelper.DeSerializerResponse<ErrorModelResult>(errorMessage, "Result");

                    ErrorModel errorModel = respRasult?.Failures?.FirstOrDefault();
                    error = errorModel?.Key;
                }

                // A null error, from an empty message or no failures, still produces the
                // Enum_ErrorTypes_Null text instead of an empty body.
                body = GetErrorTypeTranslation(error);
            }
            catch (Exception ex) 
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            finally
            {
                // Runs after both success and a logged exception, so the user always gets a
                // dialog.
                notifyUser.ShowError(header, body);
            }
        }

        public static void ShowCowDetailsError(string errorMessage, string header)
        {
            var notifyUser = Mvx.IoCProvider.Resolve<INotifyUserProvider>();
            string body = "";

            try
            {
                if (String.IsNullOrEmpty(header))
                {
                    // This runs only when header is null or empty, so a default title is used.
                    header = TextSourceValueConverter.Instance.GetTranslation("General_EditDetailsErrorTitle");
                }

                ErrorTypes? error = null;

                if (!String.IsNullOrEmpty(errorMessage))
                {
                    // Passing null instead of "Result", the payload is read as a
                    // CowDetailsErrorResult, whose Description holds the error type.
                    var respRasult = JsonHelper.DeSerializerResponse<CowDetailsErrorResult>(errorMessage, null);

                    error = respRasult?.Description;
                }
                body = GetErrorTypeTranslation(error);
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            finally
            {
                notifyUser.ShowError(header, body);
            }
        }

        /// <summary>
        /// Unlike the group and cow-details variants, no default title is filled in, so a null or
        /// empty header reaches ShowError as given.
        /// </summary>
        public static void ShowReportFavoriteError(string errorMessage, string header)
        {
            var notifyUser = Mvx.IoCProvider.Resolve<INotifyUserProvider>();
            string body = string.Empty;

            try
            {
                ErrorTypes? error = null;

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    var respRasult = JsonHelper.DeSerializerResponse<ReportFavoriteErrorResult>(errorMessage, null);

                    error = respRasult?.Error;
                }
                body = GetErrorTypeTranslation(error);
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            finally
            {
                notifyUser.ShowError(header, body);
            }
        }

        public static void ShowCowError(string errorMessage, string header)
        {
            var notifyUser = Mvx.IoCProvider.Resolve<INotifyUserProvider>();
            // Null becomes "" so that a call with an empty errorMessage never passes a null title.
            header = header ?? "";
            string body = "";

            try
            {
                ErrorTypes? error = null;

                if (!String.IsNullOrEmpty(errorMessage))
                {
                    var respRasult = JsonHelper.DeSerializerResponse<ErrorModelResult>(errorMessage, "Result");

                    // respRasult and Failures are not null-checked here; a NullReferenceException
                    // goes to the catch block and the dialog shows with the current header and an
                    // empty body.
                    var errorModel = respRasult.Failures.FirstOrDefault();
                    if (string.IsNullOrEmpty(header))
                    {
                        // With no caller header, the first failure's FieldName becomes the title;
                        // if there are no failures this sets header to null.
                        header = errorModel?.FieldName;
                    }
                    error = errorModel?.Key;
                }

                body = GetErrorTypeTranslation(error);
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            finally
            {
                notifyUser.ShowError(header, body);
            }
        }

        /// <summary>
        /// The header is a translation key rather than text, defaulting to General_Failed; the font
        /// and image arguments are only forwarded to ShowError.
        /// </summary>
        public static void ShowErrorModel<ErrorModel>(WebResult<ErrorModel> res, string headerTranslationKey, string titleFont = null,
            string bodyFont = null, string leftTitleImage = null) where ErrorModel : ErrorModelBase
        {
            string header = "";
            string body = "";

            try
            {
                if (String.IsNullOrEmpty(headerTranslationKey))
                {
                    headerTranslationKey = "General_Failed";
                }
                header = TextSourceValueConverter.Instance.GetTranslation(headerTranslationKey);

                ErrorTypes? error = null;
                if (res != null && res.HasData)
                {
                    // GetError is called once to test and again to read, so it should return the
                    // same value on both calls.
                    if (res.Data.GetError() != null)
                    {
                        error = res.Data.GetError();
                    }
                }

                body = GetErrorTypeTranslation(error);
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            finally
            {
                Mvx.IoCProvider.Resolve<INotifyUserProvider>().ShowError(header, body, titleFont, bodyFont, leftTitleImage);
            }
        }

        /// <summary>
        /// Finds text for an error type by trying prefixed keys in a fixed order and keeping the
        /// first hit. For example, a member named Foo tries Enum_ErrorTypes_Foo, then
        /// Enum_CowErrorTypes_Foo, Enum_GroupErrorTypes_Foo, Enum_FavoriteReportsError_Foo and
        /// Enum_TurnOnLedErrorTypes_Foo.
        /// </summary>
        public static string GetErrorTypeTranslation(ErrorTypes? errorType)
        {
            string key;
            var localizationService = AppServices.GetIocDependcy<ILocalizationService>();

            // The zero value counts as no error, the same as null.
            if (errorType == null || errorType == 0)
            {
                localizationService.TryGetText(("Enum_ErrorTypes_Null"), out key);
            }
            else if
                (!localizationService.TryGetText(($"Enum_ErrorTypes_{errorType.Value}"), out key)
                && !localizationService.TryGetText(($"Enum_CowErrorTypes_{errorType.Value}"), out key)
                && !localizationService.TryGetText(($"Enum_GroupErrorTypes_{errorType.Value}"), out key)
                && !localizationService.TryGetText(($"Enum_FavoriteReportsError_{errorType.Value}"), out key)
                && !localizationService.TryGetText(($"Enum_TurnOnLedErrorTypes_{errorType.Value}"), out key)
                )
            {
                // When no prefix matches, the generic null text is used and the missing key is
                // reported through LogInfoAndBreak.
                localizationService.TryGetText(("Enum_ErrorTypes_Null"), out key);
                AppServices.GetIocDependcy<ILogService>().LogInfoAndBreak("Missing Error Type Prefix !");
            }

            // key is null when even the Enum_ErrorTypes_Null lookup fails, so callers get an empty
            // string, not null.
            return key ?? string.Empty;
        }

        public static string SetError(string errorMessage)
        {
            try
            {
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    // "Result" is passed only when the raw text contains "Result":, so both
                    // wrapped and bare payloads can be parsed.
                    var response = JsonHelper.DeSerializerResponse<ErrorModelResult>(errorMessage, errorMessage.Contains(@"""Result"":") ? "Result" : null);
                    if (response?.Failures != null && response.Failures.Any())
                    {
                        var error = response.Failures[0];
                        if (error != null)
                        {
                            // The Key's enum name is tried first as a bare localization key and
                            // then with the Enum_ErrorTypes_ prefix.
                            var translationKey = error.Key.ToString();

                            if (AppServices.GetIocDependcy<ILocalizationService>()
                                .TryGetText(translationKey, out string translatedText))
                            {
                                return translatedText;
                            }

                            var enumPrefixedKey = $"Enum_{nameof(ErrorTypes)}_{translationKey}";

                            if (AppServices.GetIocDependcy<ILocalizationService>()
                                .TryGetText(enumPrefixedKey, out string translatedTextFromEnum))
                            {
                                return translatedTextFromEnum;
                            }

                            // Both lookups failed, so a warning is logged and control falls
                            // through to the generic message.
                            Mvx.IoCProvider.Resolve<ILogService>().Warn("TRANSLATION", $"Unknown translation key: {response.Failures[0]}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<ILogService>().HandleException(ex);
            }
            // Reached on an empty message, no failures, a null first failure, missing
            // translations, or a caught exception.
            return TextSourceValueConverter.Instance.GetTranslation("General_InternalServerError");
        }
    }
}
