/*
 * Holds the current language code and its translations. It offers lookup by key through
 * TryGetText, an indexer text source and a dictionary, and raises OnLanguageCodeChanged with a
 * string argument.
 */
namespace Seldetro.Core.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Seldetro.Core.Infra;

    public interface ILocalizationService
    {
        event EventHandler<string> OnLanguageCodeChanged;

        string UserLanguageCode { get; }

        IndexerProvider<string, string> TextSource { get; }

        Dictionary<string, string> TranslationsDictionary { get; }

        Task InitializeAsync();

        bool TryGetText(string key, out string textValue);

        /// <summary>
        /// downloadTranslation and waitForFinishingDownloading are separate flags, and the wait
        /// flag defaults to true.
        /// </summary>
        Task LoadTextProvider(string languageCode, bool downloadTranslation, bool waitForFinishingDownloading = true);

        string GetCurrentLanguageCodeTranslation();

        string GetLanguageCodeTranslation(string languageCode);

        string GetTwoDigitOfUserLanguageCode();
    }
}
