/*
 * Pseudo-localizes every looked-up text by passing the base provider's text through
 * PsuedoLocalization, constructed with 40 by default. InitializeAsync loads the translation list
 * and restores the cached UserLanguage value from the user-account cache.
 */
using System;
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra.Localisation;

namespace Seldetro.Core.Services
{
    public class PseudoLocalizationService : LocalizationService
    {
        private readonly PsuedoLocalization _psuedoLocalization;

        public PseudoLocalizationService(double precentage = 40)
        {
            _psuedoLocalization = new PsuedoLocalization(precentage);
        }

        public override async Task InitializeAsync()
        {
            LoadLocalTranslation(GetLangList(null));

            UserLanguageCode = await CacheHelper.GetObject<string>("UserLanguage", null, CacheType.UserAccount);
        }

        public override bool TryGetText(string key, out string textValue)
        {
            // textValue is built from original whether or not the lookup succeeded. The return
            // value still reports the lookup result.
            var result = TextProvider.TryGetText(key, out string original);

            textValue = _psuedoLocalization.PsuedoTranslate(original);

            return result;
        }

        protected override Func<string, string> OnGetTextFromProvider()
        {
            // Keys fetched through the provider delegate get the same pseudo-translation as
            // TryGetText.
            return key => _psuedoLocalization.PsuedoTranslate(TextProvider.GetText(key));
        }
    }
}
