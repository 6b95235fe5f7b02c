/*
 * Bindable state for a card header: left and right icons with their colours, texts and click
 * commands, plus a filter icon, filter colours and a sort/filter command. Setting LeftIcon or
 * RightIcon also sets the matching Has flag, so a view can bind visibility to that flag. The
 * constructor sets the filter icon, the commands and the icon colours, then calls Reset, which
 * clears both icons and both texts. Icons must therefore be set after construction.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class CardToolbarWrapper : MvxNotifyPropertyChanged
    {
        private bool _showFilterIcon;
        private string _leftIconColor;
        private string _leftIcon;
        private bool _hasLeftIcon;
        private string _rightIconColor;
        private string _rightIcon;
        private bool _hasRightIcon;
        private string _leftText = "";
        private string _rightText = "";
        private string _filterIcon;
        /// <summary>
        /// These filter colour defaults stay in place until a caller overrides them, because
        /// neither the constructor nor Reset touches them.
        /// </summary>
        private string _filterEnabledColor = "#168C84";
        private string _filterBackgroundEnabledColor = "#e7f8f6";
        private ICommand _onClickLeftIcon;
        private ICommand _onClickRightIcon;
        private ICommand _showSortFilterModeCommand;

        public bool ShowFilterIcon { get => _showFilterIcon; set => SetProperty(ref _showFilterIcon, value); }
        public string LeftIconColor { get => _leftIconColor; set => SetProperty(ref _leftIconColor, value); }

        public string LeftIcon
        {
            get => _leftIcon;
            set
            {
                // The Has flag is recomputed on every assignment, even when SetProperty found no
                // change. Both null and empty strings count as no icon.
                SetProperty(ref _leftIcon, value);
                HasLeftIcon = !string.IsNullOrEmpty(_leftIcon);
            }
        }

        public bool HasLeftIcon { get => _hasLeftIcon; set => SetProperty(ref _hasLeftIcon, value); }
        public string LeftText { get => _leftText; set => SetProperty(ref _leftText, value); }
        public string RightIconColor { get => _rightIconColor; set => SetProperty(ref _rightIconColor, value); }

        public string RightIcon
        {
            get => _rightIcon;
            set
            {
                SetProperty(ref _rightIcon, value);
                HasRightIcon = !string.IsNullOrEmpty(_rightIcon);
            }
        }

        public bool HasRightIcon { get => _hasRightIcon; set => SetProperty(ref _hasRightIcon, value); }
        public string RightText { get => _rightText; set => SetProperty(ref _rightText, value); }
        public string FilterIcon { get => _filterIcon; set => SetProperty(ref _filterIcon, value); }
        public string FilterEnabledColor { get => _filterEnabledColor; set => SetProperty(ref _filterEnabledColor, value); }
        public string FilterBackgroundEnabledColor { get => _filterBackgroundEnabledColor; set => SetProperty(ref _filterBackgroundEnabledColor, value); }
        public ICommand OnClickLeftIcon { get => _onClickLeftIcon; set => SetProperty(ref _onClickLeftIcon, value); }
        public ICommand OnClickRightIcon { get => _onClickRightIcon; set => SetProperty(ref _onClickRightIcon, value); }
        public ICommand ShowSortFilterModeCommand { get => _showSortFilterModeCommand; set => SetProperty(ref _showSortFilterModeCommand, value); }

        /// <summary>
        /// Every argument is optional; any that is omitted leaves its command or colour null.
        /// </summary>
        public CardToolbarWrapper(ICommand onClickLeftIcon = null, string leftIconColor = null, string rightIconColor = null, ICommand rightCommand = null)
        {
            FilterIcon = "filter_add";
            OnClickLeftIcon = onClickLeftIcon;
            OnClickRightIcon = rightCommand;
            LeftIconColor = leftIconColor;
            RightIconColor = rightIconColor;
            Reset();
        }

        /// <summary>
        /// Clears only the icons and texts, leaving colours, commands and the filter icon as they
        /// are. Setting both icons to null also turns both Has flags off.
        /// </summary>
        public void Reset()
        {
            LeftIcon = null;
            LeftText = "";
            RightIcon = null;
            RightText = "";
        }
    }
}
