using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Settings
{
    /// <summary>
    /// A language of the language list: its code, its flag icon and whether it is the chosen one.
    /// </summary>
    public class LanguageListItem : MvxNotifyPropertyChanged
    {
        private bool _isSelected;

        public LanguageListItem(string language, string iconName)
        {
            Language = language;
            IconName = iconName;
        }

        public string Language { get; }

        public string IconName { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
