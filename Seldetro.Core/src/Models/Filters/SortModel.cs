/*
 * One sort choice for a column key, with its direction, order and display caption.
 */
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Filters
{
    public class SortModel : MvxNotifyPropertyChanged
    {
        #region Memebers

        private bool _isAscending;
        private string _caption;
        private bool _isSelected;

        #endregion

        #region Properties


        public string Key { get; set; }

        public bool IsDefault { get; set; }

        public string DescendingPath { get; private set; }

        public int? SortOrder { get; set; }

        /// <summary>
        /// Setting the direction also sets DescendingPath to "" or "-", which SortText uses as a
        /// key prefix. DescendingPath stays null until this is set, and unlike Caption this setter
        /// raises no change notice.
        /// </summary>
        public bool IsAscending { get => _isAscending; set { _isAscending = value; DescendingPath = _isAscending ? "" : "-"; } }

        public string Caption { get => _caption; set => SetProperty(ref _caption, value); }

        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

        #endregion
    }
}
