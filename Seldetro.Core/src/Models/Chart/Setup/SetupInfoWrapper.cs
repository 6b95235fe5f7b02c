/*
 * Bindable wrapper around a SetupInfoModel for one item in a chart setup list. Selection changes
 * go through IsSelected, which writes back to the model only while CanBeSelected is true.
 * SelectedCommand toggles selection for removable items and does nothing for the rest.
 * RefreshSelectedState is an optional callback that runs at the start of each IsSelected
 * assignment.
 */
using System;
using System.Windows.Input;
using Seldetro.Core.Models.Chart.Setup;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart.Setup
{
    public class SetupInfoWrapper : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// infoModel must not be null, because its flags are read at once. IsSelected is set
        /// through its setter while RefreshSelectedState is still unset and CanBeSelected is true,
        /// so the model just gets its own value back.
        /// </summary>
        public SetupInfoWrapper(SetupInfoModel infoModel)
        {
            InfoModel = infoModel;
            IsSelected = InfoModel.IsSelected;
            IsRemovable = InfoModel.IsRemovable;
            IsVisible = infoModel.IsVisible;
            IconCheck = "checkbox_checked";
        }

        public Action RefreshSelectedState { get; set; }

        private bool _canBeUnselected = true;
        public bool CanBeSelected
        {
            get { return _canBeUnselected; }
            set => SetProperty(ref _canBeUnselected, value);
        }

        public SetupInfoModel InfoModel { get; }
        public string Key { get; set; }

        
        private bool _isRemovable;
        public bool IsRemovable
        {
            get => _isRemovable;
            set => SetProperty(ref _isRemovable, value);
        }

        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // This runs before the new value is stored, so the callback still sees the
                // previous selection.
                RefreshSelectedState?.Invoke();

                _isSelected = value;
                // When selection is blocked, the model is left unchanged and the field ends as the
                // inverse of the assigned value. For example, toggling from true assigns false,
                // and the field returns to true.
                if (CanBeSelected)
                {
                    InfoModel.IsSelected = _isSelected;
                }
                else
                {
                    _isSelected = !_isSelected;
                }

                // Raised on every assignment, even when the value is unchanged or was reverted.
                RaisePropertyChanged(() => IsSelected);
            }
        }

        
        private string _iconName;
        public string IcomName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        private string _tintColor;
        public string TintColor
        {
            get => _tintColor;
            set => SetProperty(ref _tintColor, value);
        }

        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _iconCheck;
        public string IconCheck
        {
            get => _iconCheck;
            set => SetProperty(ref _iconCheck, value);
        }


        private ICommand _selectedCommand;
        public ICommand SelectedCommand
        {
            get
            {
                if (_selectedCommand == null)
                {
                    _selectedCommand = new MvxCommand(OnSelectedCommand);
                }
                return _selectedCommand;
            }
        }

        private void OnSelectedCommand()
        {
            if (!IsRemovable)
            {
                return;
            }

            IsSelected = !IsSelected;
        }
    }
}
