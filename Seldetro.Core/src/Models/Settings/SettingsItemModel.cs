using Seldetro.Core.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Settings
{
    /// <summary>
    /// A row of the settings menu. SecondaryInfoTitle shows the current value (language, LED
    /// state, IP); a disabled row ignores taps.
    /// </summary>
    public class SettingsItemModel : MvxNotifyPropertyChanged
    {
        private string _title;
        private string _secondaryInfoTitle;
        private bool _isEnabled = true;

        public SettingsType SettingsType { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string SecondaryInfoTitle
        {
            get => _secondaryInfoTitle;
            set => SetProperty(ref _secondaryInfoTitle, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }
    }
}
