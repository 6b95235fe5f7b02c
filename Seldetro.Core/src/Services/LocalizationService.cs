/*
 * Loads a key-to-text translation table into a dictionary-backed text provider and answers
 * lookups, the current language code and native display names for known codes. InitializeAsync
 * reads the cached language code and passes it to LoadTextProvider without downloading.
 * LoadTextProvider lower-cases the code and builds a language set that starts with "en-us". It
 * then either fetches remote translations, awaited or in the background, or uses the cached
 * dictionary, falling back to embedded JSON resources. A remote load requests presigned URLs and
 * loads each fetched dictionary, using the embedded resource for any language whose fetch fails,
 * then caches the provider's entries. Each assignment to UserLanguageCode raises
 * OnLanguageCodeChanged.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Seldetro.Core.Infra;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Infra.Localisation;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Interfaces.ApiServices;
using Seldetro.Core.Models.DataFetcher;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Infra;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// LocalizationService.
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        #region Fields

        /// <summary>
        /// The text provider.
        /// </summary>
        protected readonly DictionaryTextProvider TextProvider = new DictionaryTextProvider();

        /// <summary>
        /// The log service.
        /// </summary>
        protected readonly ILogService LogService = AppServices.GetIocDependcy<ILogService>();

        #endregion Fields

        #region Properties

        /// <summary>
        /// The user language code.
        /// </summary>
        private string _userLanguageCode;

        /// <summary>
        /// Gets or sets the user language code.
        /// </summary>
        /// <value>The user language code.</value>
        public string UserLanguageCode
        {
            get => _userLanguageCode;
            set
            {
                _userLanguageCode = value;
                // The event fires on every assignment, even when the value is unchanged or null.
                // LoadTextProvider assigns first, so handlers run before any translations for the
                // new code are loaded.
                OnLanguageCodeChanged?.Invoke(this, _userLanguageCode);
            }
        }

        /// <summary>
        /// The on language code changed.
        /// </summary>
        public event EventHandler<string> OnLanguageCodeChanged;

        /// <summary>
        /// The text source.
        /// </summary>
        private IndexerProvider<string, string> _textSource;

        /// <summary>
        /// Gets the all entries.
        /// </summary>
        /// <value>The all entries.</value>
        public IndexerProvider<string, string> TextSource => _textSource ?? (_textSource = new IndexerProvider<string, string>(OnGetTextFromProvider()));
        #endregion Properties

        #region Methods

        /// <summary>
        /// Translations Dictionary
        /// </summary>
        /// <value>The translations dictionary.</value>
        public Dictionary<string, string> TranslationsDictionary => TextProvider.Entries;

        /// <summary>
        /// Reads the cached language code of the current user and loads its translations
        /// </summary>
        public virtual async Task InitializeAsync()
        {
            // No API fallback is tried, so if nothing is cached the code is null. LoadTextProvider
            // then works with the language set {"en-us"} only.
            var languageCode = (await CacheHelper.GetObject<string>(key: "UserLanguage", 
                    defaultValue: null, 
                    userType: CacheType.UserAccount, 
                    tryGetfromApi: false));

            // With downloadTranslation false, startup uses only the cached dictionary or the
            // embedded resources, never the network.
            await LoadTextProvider(languageCode, downloadTranslation: false);

        }

        /// <summary>
        /// tries to get the text value for the given key
        /// </summary>
        /// <param name="key">key</param>
        /// <param name="textValue">text translation value</param>
        /// <returns></returns>
        public virtual bool TryGetText(string key, out string textValue)
        {
            // Reads whatever the provider holds at call time, so results depend on which load path
            // has finished.
            return TextProvider.TryGetText(key, out textValue);
        }

        /// <summary>
        /// get translation text from translation provider
        /// </summary>
        /// <param name="languageCode"></param>
        /// <param name="downloadTranslation"></param>
        /// <param name="waitForFinishingDownloading"></param>
        /// <returns></returns>
        public async Task LoadTextProvider(string languageCode, bool downloadTranslation, bool waitForFinishingDownloading = true)
        {
            try
            {
                // Lower-casing makes mixed-case codes such as "de-DE" match the lower-case
                // literals in GetLangList and GetLanguageCodeTranslation. A null code stays null
                // through the conditional access.
                UserLanguageCode = languageCode?.ToLower();

                // For example, "de-de" gives {"en-us", "de-de"}, while "en-gb" or null give
                // {"en-us"} only.
                var langList = GetLangList(UserLanguageCode);

                if (downloadTranslation)
                {
                    if (waitForFinishingDownloading)
                    {
                        await LoadRemoteTranslation(langList).ConfigureAwait(continueOnCapturedContext: false);
                    }
                    else
                    {
                        // The download is not awaited, so the info log below is written and this
                        // method returns while translations may still be loading.
                        LoadRemoteTranslation(langList).SafeFireAndForget();
                    }
                }
                else
                {
                    // The key matches the one LoadRemoteTranslation writes after a remote load, so
                    // this reuses the last downloaded set.
                    var result = await CacheHelper.GetObject<Dictionary<string, string>>(key: "UserLanguageDictionary", defaultValue: null, userType: CacheType.UserAccount, tryGetfromApi: false);
                    // A null or empty cached dictionary sends the load to the embedded resources.
                    if (result.IsNotNullOrEmpty())
                    {
                        TextProvider.LoadFromDictionary(result);
                    }
                    else
                    {
                        LoadLocalTranslation(langList);
                    }
                }

                LogService.Info("SETUP", $"Application language set to {UserLanguageCode}");
            }
            catch
            {
                // Any exception is swallowed here and logged only as a warning, so callers,
                // including InitializeAsync, never see it.
                LogService.Warn("SETUP", $"LoadTextProvider failed. Application language set to en-us");
            }
        }

        /// <summary>
        /// get current language code translation
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLanguageCodeTranslation()
        {
            return GetLanguageCodeTranslation(UserLanguageCode);
        }

        /// <summary>
        /// Maps a lower-case code to its native display name. Matching is exact and case-sensitive,
        /// so "de-DE" falls to the default branch. Null returns the same name as "en-us", and
        /// "pt-pt" and "pt-br" share one name. An unrecognised code is logged and yields an empty
        /// string, never null.
        /// </summary>
        public string GetLanguageCodeTranslation(string languageCode)
        {
            switch (languageCode)
            {
                case null:
                case "en-us":
                    return "English (US)";
                case "en-gb":
                    return "English (UK)";
                case "bg-bg":
                    return "Български";
                case "zh-chs":
                    return "简体字";
                case "zh-cht":
                    return "正體字";
                case "hr-hr":
                    return "Hrvatski";
                case "cs-cz":
                    return "Čzech";
                case "da-dk":
                    return "Dansk";
                case "de-de":
                    return "Deutsch";
                case "es-mx":
                    return "Español";
                case "et-ee":
                    return "Eestlane";
                case "fr-fr":
                    return "Français";
                case "fr-ca":
                    return "Français Canadien";
                case "el-gr":
                    return "Ελληνικά";
                case "it-it":
                    return "Italiano";
                case "ja-jp":
                    return "日本語";
                case "ko-kr":
                    return "한국어";
                case "lv-lv":
                    return "Latviski";
                case "lt-lt":
                    return "Lietuviškai";
                case "hu-hu":
                    return "Magyar";
                case "nl-nl":
                    return "Nederlands";
                case "nb-no":
                    return "Norsk";
                case "pl-pl":
                    return "Polski";
                case "pt-pt":
                    return "Português";
                case "pt-br":
                    return "Português";
                case "ro-ro":
                    return "Română";
                case "ru-ru":
                    return "Русский";
                case "sl-si":
                    return "Slovenščina";
                case "sk-sk":
                    return "Slovák";
                case "fi-fi":
                    return "Suomi";
                case "sv-se":
                    return "Svenska";
                case "th-th":
                    return "คนไทย";
                case "tr-tr":
                    return "Türkçe";
                case "vi-vn":
                    return "Tiếng Việt";
                default:
                    LogService.LogInfoAndBreak($"Missing Language Code {languageCode}");
                    return "";
            }
        }

        /// <summary>
        /// get two digit of user language code
        /// </summary>
        /// <returns></returns>
        public string GetTwoDigitOfUserLanguageCode()
        {
            // The property is copied to a local so the fallback below never changes the stored
            // code.
            var tempUsrLangCode = UserLanguageCode;

            // Null or one-character codes fall back to "en-us". This prevents Substring from
            // throwing on short input.
            if (tempUsrLangCode == null || tempUsrLangCode.Length < 2)
            {
                tempUsrLangCode = "en-us";
            }

            // Takes the first two characters, for example "fr-ca" gives "fr" and an empty code
            // gives "en".
            return tempUsrLangCode.Substring(0, 2);
        }


        /// <summary>
        /// Gets the lang list.
        /// </summary>
        /// <returns>The lang list.</returns>
        /// <param name="lang">Lang.</param>
        protected HashSet<string> GetLangList(string lang)
        {
            // Every set starts with "en-us", and because it is a HashSet, adding the same code
            // twice has no effect.
            var langList = new HashSet<string> { "en-us" };

            // The comparisons are ordinal and case-sensitive. "en-gb" is deliberately left out, so
            // English (UK) users get only the "en-us" entries.
            if (!string.IsNullOrEmpty(lang) && !string.Equals(lang, "en-us") && !string.Equals(lang, "en-gb"))
            {
                langList.Add(lang ?? "");
            }

            return langList;
        }

        /// <summary>
        /// Loads the local translation.
        /// </summary>
        /// <param name="langList">Lang list.</param>
        protected void LoadLocalTranslation(HashSet<string> langList)
        {
            foreach (var lang in langList)
            {
                // The resource name is built from the code, so "de-de" reads
                // "Text.Dairy.de-de.json". Each dictionary is handed to the provider in turn.
                var translations = JsonHelper.ResourceJson<Dictionary<string, string>>($"Text.Dairy.{lang}.json", null);
                TextProvider.LoadFromDictionary(translations);
            }
        }

        /// <summary>
        /// Loads the remote translation.
        /// </summary>
        /// <returns>The remote translation task.</returns>
        /// <param name="langList">Lang list.</param>
        private async Task LoadRemoteTranslation(HashSet<string> langList)
        {
            try
            {
                var loginService = AppServices.GetIocDependcy<ILoginService>();

                var serverVersion = loginService.ServerVersion.ToString(2);
                var clientVersion = loginService.MobileVersion.ToString(2);

                // The request carries the whole language set together with the farm mode and the
                // formatted client and server versions.
                var presignedS3PathData = await AppServices.GetIocDependcy<IDataService>().GetTranslationsPresignedUrl(new TranslationPresignedUrlRequest(langList: langList,
                        farmMode: FarmMode.Dairy,
                        currentMobileVersion: clientVersion,
                        currentServerVersion: serverVersion));

                // All three checks must pass. If the call fails, reports no success, or returns no
                // URLs, the whole set is loaded from embedded resources instead.
                if (presignedS3PathData.SucessWithData && presignedS3PathData.Data.Succeeded && presignedS3PathData.Data.Result.S3PathUrls.IsNotNullOrEmpty())
                {
                    foreach (var path in presignedS3PathData.Data.Result.S3PathUrls)
                    {
                        // Each URL is fetched on its own, so one failed download does not stop the
                        // others from loading.
                        var presignedURlDataRes = await ((IDataFetcherService)AppServices.GetIocDependcy<IDataService>()).GetDataPresignedUrl<Dictionary<string, string>>(path.Url);

                        if (presignedURlDataRes.SucessWithData)
                        {
                            TextProvider.LoadFromDictionary(presignedURlDataRes.Data);
                        }
                        else
                        {
                            // The failed path is mapped back to a language by finding a code
                            // contained in its S3 key. If no code matches, First throws, and the
                            // catch below reloads every language from embedded resources.
                            var lang = langList.First(x => path.S3PathKey.Contains(x));
                            LoadLocalTranslation(new HashSet<string> { lang });
                        }
                    }

                    // Runs after the loop, so the cached entries include any embedded-resource
                    // fallbacks. LoadTextProvider reuses them on later loads that do not download.
                    await CacheHelper.InsertObject(key: "UserLanguageDictionary",
                        value: TextProvider.Entries,
                        userType: CacheType.UserAccount);
                }
                else
                {
                    LoadLocalTranslation(langList);
                }
            }
            catch (Exception e)
            {
                LogService.HandleException(e);

                // Any failure in the remote path, including the service lookups, falls back to
                // loading every language in the set from embedded resources.
                LoadLocalTranslation(langList);
            }
        }

        /// <summary>
        /// Supplies the lookup TextSource wraps the first time it is read. The lambda reads
        /// TextProvider on each call, so text loaded afterwards is still seen, and subclasses can
        /// override it to change the lookup.
        /// </summary>
        protected virtual Func<string, string> OnGetTextFromProvider()
        {
            return key => TextProvider.GetText(key);
        }

        #endregion Methods
    }
}
