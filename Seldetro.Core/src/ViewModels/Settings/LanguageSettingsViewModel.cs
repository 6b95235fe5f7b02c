/*
 * Shows a fixed list of language codes, each with a flag icon, and marks as selected every item
 * whose code equals a given code. The initial selection comes from the navigation parameter's
 * string. Save takes the first selected item, reloads the localized texts for it, caches its code,
 * rebuilds the menu items from the new texts, and closes the view. If no item is selected, save
 * does nothing and the view stays open.
 */
namespace Seldetro.Core.ViewModels.Settings
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;

    using Seldetro.Core.Attributes;
    using Seldetro.Core.Enums;
    using Seldetro.Core.Helpers;
    using Seldetro.Core.Models.Infra;
    using Seldetro.Core.Models.Settings;
    using Seldetro.Core.Models.Wrappers;

    using MvvmCross.Commands;

    [Versioning(ViewModelType.LanguageSettingsViewModel)]
    public class LanguageSettingsViewModel : BaseViewModel<InitParams>, ISettingsSetup
    {
        private SettingsToolbarWrapper _settingsToolBarViewModel;
        private List<LanguageListItem> _languageMenuList;
        private ICommand _rightButton;
        private ICommand _selectLanguageItemCommand;

        public override async Task Initialize()
        {
            await base.Initialize();

            // The toolbar title is read from TextSource before any language change, so it shows in
            // the language that was active on entry.
            this.SettingsToolBarViewModel = new SettingsToolbarWrapper(this,
                this.TextSource["Language"], false, this.RightButton);
            // The list must exist before the selection call below, because OnSelectLanguageItem
            // returns early while the list is null.
            this.LanguageMenuList = this.InitLanguageList();

            // A null parameter, or a code not in the list, leaves no item selected, and saving
            // then does nothing.
            this.OnSelectLanguageItem(this.NavigationParameter?.StringValue);
        }

        /// <summary>
        /// Builds a new list on each call. Codes are lowercase, and selection compares them with
        /// exact, case-sensitive equality, so "en-US" would match no item.
        /// </summary>
        private List<LanguageListItem> InitLanguageList()
        {
            return new List<LanguageListItem>()
            {
                new LanguageListItem("en-us", "flag_us"),
                new LanguageListItem("en-gb", "flag_uk"),
                new LanguageListItem("bg-bg", "flag_bulgaria"),
                new LanguageListItem("zh-chs", "flag_chinese"),
                new LanguageListItem("zh-cht", "flag_hong_kong"),
                new LanguageListItem("hr-hr", "flag_croatia"),
                new LanguageListItem("cs-cz", "flag_czech_republic"),
                new LanguageListItem("da-dk", "flag_denmark"),
                new LanguageListItem("de-de", "flag_germany"),
                new LanguageListItem("es-mx", "flag_spain"),
                new LanguageListItem("fr-fr", "flag_french"),
                new LanguageListItem("fr-ca", "flag_french_canadian"),
                new LanguageListItem("el-gr", "flag_greece"),
                new LanguageListItem("it-it", "flag_italy"),
                new LanguageListItem("ja-jp", "flag_japan"),
                new LanguageListItem("ko-kr", "flag_korea"),
                new LanguageListItem("lv-lv", "flag_latvia"),
                new LanguageListItem("lt-lt", "flag_lithuania"),
                new LanguageListItem("hu-hu", "flag_hungary"),
                new LanguageListItem("nl-nl", "flag_netherlands"),
                new LanguageListItem("nb-no", "flag_norway"),
                new LanguageListItem("pl-pl", "flag_poland"),
                new LanguageListItem("pt-pt", "flag_portugal"),
                new LanguageListItem("pt-br", "flag_brazil"),
                new LanguageListItem("ro-ro", "flag_romania"),
                new LanguageListItem("ru-ru", "flag_russia"),
                new LanguageListItem("sl-si", "flag_slovenia"),
                new LanguageListItem("sk-sk", "flag_slovakia"),
                new LanguageListItem("fi-fi", "flag_finland"),
                new LanguageListItem("sv-se", "flag_sweden"),
                new LanguageListItem("th-th", "flag_thailand"),
                new LanguageListItem("tr-tr", "flag_turkey"),
                new LanguageListItem("vi-vn", "flag_vietnam")
            };
        }

        public SettingsToolbarWrapper SettingsToolBarViewModel
        {
            get => this._settingsToolBarViewModel;
            set => this.SetProperty(ref this._settingsToolBarViewModel, value);
        }

        public List<LanguageListItem> LanguageMenuList
        {
            get => this._languageMenuList;
            set => this.SetProperty(ref this._languageMenuList, value);
        }

        public ICommand RightButton => this._rightButton ??= new MvxAsyncCommand(this.OnSaveLanguageCommand);

        /// <summary>
        /// Passes the tapped item's code into the same selection routine that Initialize uses.
        /// </summary>
        public ICommand SelectLanguageItemCommand => this._selectLanguageItemCommand ??= new MvxCommand
            <LanguageListItem>((item) => { this.OnSelectLanguageItem(item.Language); });

        /// <summary>
        /// False when there is no navigation parameter or it carries no boolean.
        /// </summary>
        public bool IsNavigatedFromLogin => this.NavigationParameter?.BooleanValue ?? false;

        private void OnSelectLanguageItem(string languageCode)
        {
            if (this.LanguageMenuList == null)
            {
                return;
            }

            // Every item is reassigned, not only the new one, which clears the previous selection
            // in the same pass.
            foreach (LanguageListItem item in this.LanguageMenuList)
            {
                item.IsSelected = item.Language == languageCode;
            }
        }

        private async Task OnSaveLanguageCommand()
        {
            // FirstOrDefault also covers a null list through the null-conditional, returning null
            // in that case.
            var selectedLanguage = this.LanguageMenuList?.FirstOrDefault(l => l.IsSelected);
            if (selectedLanguage == null)
            {
                return;
            }

            // The view closes only after the update finishes. If the update throws, the exception
            // propagates, the finally block clears IsLoading, and the view stays open.
            await this.UpdateSelectedLanguageAsync(selectedLanguage.Language);
            await this.AppServices.NavigationService.CloseViewModel(this);
        }

        private async Task UpdateSelectedLanguageAsync(string language)
        {
            this.IsLoading = true;

            try
            {
                // The texts are loaded first, so the cached code and the rebuilt menu items both
                // correspond to texts that loaded successfully.
                await this.AppServices.LocalizationService.LoadTextProvider(language, true, true);
                await CacheHelper.InsertObject("UserLanguage", language, CacheType.UserAccount);
                this.AppServices.AppRepository.SetMenuItems(this.TextSource);
            }
            finally
            {
                this.IsLoading = false;
            }
        }
    }
}
