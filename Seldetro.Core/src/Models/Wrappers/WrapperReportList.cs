/*
 * Bindable holder for a refreshable list of report rows, with refreshing and swipe-close flags and
 * a refresh command supplied by the caller.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Seldetro.Core.ViewModels.Reports;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Wrappers
{
    public class WrapperReportList : MvxNotifyPropertyChanged
    {
        private List<ReportRowViewModel> _list;
        private bool _closeSwipe;
        private bool _isRefreshing;

        public WrapperReportList(ICommand refreshCommand)
        {
            List = new List<ReportRowViewModel>();
            RefreshCommand = refreshCommand;
        }


        /// <summary>
        /// Only reassigning the property notifies bindings; adding rows to the existing list raises
        /// nothing.
        /// </summary>
        public List<ReportRowViewModel> List { get => _list; set { _list = value; RaisePropertyChanged(() => List); } }


        /// <summary>
        /// Unlike SetProperty, these setters notify on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool CloseSwipe { get => _closeSwipe; set { _closeSwipe = value; RaisePropertyChanged(() => CloseSwipe); } }

        public bool IsRefreshing { get => _isRefreshing; set { _isRefreshing = value; RaisePropertyChanged(()=>IsRefreshing);} }

        public ICommand RefreshCommand { get; set; }
    }
}
