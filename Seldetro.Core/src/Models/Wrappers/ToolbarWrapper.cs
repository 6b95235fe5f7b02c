/*
 * Bindable toolbar state for list screens: a title, a row count, icons, visibility flags, and sort
 * and filter colour pairs that act as on/off indicators. Both constructors start with sort and
 * filter shown as off. The one-argument constructor leaves SecondarySortCommand null.
 * SetSortEnabled and SetFilterEnabled swap the same two colours between foreground and background,
 * so an enabled button is drawn as the inverse of a disabled one.
 */
using System.Windows.Input;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class ToolbarWrapper : MvxNotifyPropertyChanged
    {
        private bool _isSortAndFilterVisible;
        private bool _isAggregationVisible;
        private string _countFont;
        private string _sortIcon;
        private string _filterIcon;
        private string _iconName;
        private string _title;
        private string _rowCount;
        private string _filterEnabledColor;
        private string _filterBackgroundEnabledColor;
        private string _sortEnabledColor;
        private string _sortBackgroundEnabledColor;

        public ToolbarWrapper(ICommand showSortFilterModeCommand, ICommand secondarySortCommand)
        {
            ShowSortFilterModeCommand = showSortFilterModeCommand;
            SecondarySortCommand = secondarySortCommand;
            // Starting in the off state guarantees the four colour properties hold a value right
            // after construction.
            SetFilterEnabled(false);
            SetSortEnabled(false);
        }

        public ToolbarWrapper(ICommand showSortFilterModeCommand)
        {
            ShowSortFilterModeCommand = showSortFilterModeCommand;
            SetFilterEnabled(false);
            SetSortEnabled(false);
        }

        /// <summary>
        /// No constructor sets these visibility flags, so they start as false until a caller sets
        /// them.
        /// </summary>
        public bool IsSortAndFilterVisible { get => _isSortAndFilterVisible; set => SetProperty(ref _isSortAndFilterVisible, value); }
        public bool IsAggregationVisible { get => _isAggregationVisible; set => SetProperty(ref _isAggregationVisible, value);}
        public string CountFont { get => _countFont; set => SetProperty(ref _countFont, value); }
        public string SortIcon { get => _sortIcon; set => SetProperty(ref _sortIcon, value); }
        public string FilterIcon { get => _filterIcon; set => SetProperty(ref _filterIcon, value); }
        public string IconName { get => _iconName; set => SetProperty(ref _iconName, value); }
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string RowCount { get => _rowCount; set => SetProperty(ref _rowCount, value); }
        public string FilterEnabledColor { get => _filterEnabledColor; set => SetProperty(ref _filterEnabledColor, value); }
        public string FilterBackgroundEnabledColor { get => _filterBackgroundEnabledColor; set => SetProperty(ref _filterBackgroundEnabledColor, value); }
        public string SortEnabledColor { get => _sortEnabledColor; set => SetProperty(ref _sortEnabledColor, value); }
        public string SortBackgroundEnabledColor { get => _sortBackgroundEnabledColor; set => SetProperty(ref _sortBackgroundEnabledColor, value); }

        /// <summary>
        /// When enabled, the background is #e0eceb and the foreground #56c3b8; when disabled, the
        /// two are swapped. Calling with the current state assigns the same values again, which
        /// SetProperty treats as no change.
        /// </summary>
        public void SetSortEnabled(bool enabled)
        {
            if (enabled)
            {
                SortBackgroundEnabledColor = "#e0eceb";
                SortEnabledColor = "#56c3b8";
            }
            else
            {
                SortBackgroundEnabledColor = "#56c3b8";
                SortEnabledColor = "#e0eceb";
            }
        }

        /// <summary>
        /// Applies the same colour swap as SetSortEnabled to the filter pair, so both buttons look
        /// the same in the same state.
        /// </summary>
        public void SetFilterEnabled(bool enabled)
        {
            if (enabled)
            {
                FilterBackgroundEnabledColor = "#e0eceb";
                FilterEnabledColor = "#56c3b8";
            }
            else
            {
                FilterBackgroundEnabledColor = "#56c3b8";
                FilterEnabledColor = "#e0eceb";
            }
        }

        public ICommand ShowViewByFilterCommand { get; }
        public ICommand ShowSortFilterModeCommand { get; }
        public ICommand SecondarySortCommand { get; }
    }
}
