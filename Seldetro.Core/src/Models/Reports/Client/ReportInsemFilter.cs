using System;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Reports.Client
{
    /// <summary>
    /// The report's server-defined quick filter (a toolbar toggle). A change of IsSelected is passed
    /// to ButtonState, which colours the toolbar button, and then to FilterAction, which reruns the
    /// report.
    /// </summary>
    public class ReportInsemFilter : MvxNotifyPropertyChanged
    {
        private bool _isSelected;
        private bool _isVisible;
        private bool _isEnabeld;
        private string _title;

        public Action<bool> ButtonState { get; set; }

        public Action<bool> FilterAction { get; set; }

        public bool IsInitialised { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (SetProperty(ref _isSelected, value))
                {
                    ButtonState?.Invoke(value);
                    FilterAction?.Invoke(value);
                }
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public bool IsEnabeld
        {
            get => _isEnabeld;
            set => SetProperty(ref _isEnabeld, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
    }
}
