/*
 * Holds the display state of one report row for binding: its title, badge, breeding window, group,
 * lactation icon, action items and the cells shown. DisplayCells is the full cell set. Setting
 * ReportDisplayType copies either all of those cells or only the short-report ones into Cells.
 * UseSmallTitle and HasBreedingWindow are computed on each read, and the setters of the values
 * they depend on announce them. A breeding-window click goes through a command that builds a
 * dialog model and hands it to the callback given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Enums;
using Seldetro.Core.Models.Reports;
using Seldetro.Core.Models.Reports.Client;
using Seldetro.Core.Models.Wrappers;
using Seldetro.Core.ViewModels.Reports.Dialogs;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.Reports
{
    [Versioning(ViewModelType.ReportRowViewModel, "1.0")]
    public class ReportRowViewModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Receives the dialog model built on each breeding-window click; when it is null, clicks
        /// do nothing.
        /// </summary>
        private readonly Action<BreedingWindowDialogViewModel> _onClickBreedingWindow;
        private List<ReportCellDataContext> _cells;
        private string _displayTitle;
        private BadgeWrapper _badge;
        private BreedingWindowWrapper _breedingWindow;
        private string _groupName;
        private string _lactationIcon;
        private List<ReportActionItem> _actionItems;
        private ReportType _reportDisplayType;
        private ICommand _openBreedingWindowDialogCommand;
        /// <summary>
        /// Keyed source that ReportDisplayType filters into Cells; it must be assigned before
        /// ReportDisplayType is set to Short or Long, because that setter reads it directly.
        /// </summary>
        public Dictionary<string, ReportCellDataContext> DisplayCells { get; set; }

        public List<ReportCellDataContext> Cells
        {
            get { return _cells; }
            set
            {
                SetProperty(ref _cells, value);
            }
        }

        public string DisplayTitle
        {
            get { return _displayTitle; }
            set
            {
                SetProperty(ref _displayTitle, value);
                // UseSmallTitle has no setter of its own, so the title setter announces it to keep
                // bound views in step.
                RaisePropertyChanged(() => UseSmallTitle);
            }
        }

        public bool UseSmallTitle
        {
          
            // A null title compares as false, so the flag reads false; an 11-character title reads
            // true and a 10-character one reads false.
            get { return DisplayTitle?.Length > 10; }
            
        }

        public int RowNumber { get; set; }
        public BadgeType BadgeType { get; set; }
        /// <summary>
        /// value of badge in case it exisist
        /// </summary>
        public BadgeWrapper Badge { get { return this._badge; } set { if (this.SetProperty(ref this._badge, value)) { this.RaisePropertyChanged(() => this.HasBreedingWindow); } } }
        /// <summary>
        /// The breeding window value
        /// </summary>
        public BreedingWindowWrapper BreedingWindow
        {
          get => this._breedingWindow;
          set
          {
            if (!this.SetProperty(ref this._breedingWindow, value))
              return;
            this.RaisePropertyChanged(() => this.HasBreedingWindow);
          }
        }
        /// <summary>
        /// True only when a breeding window is set and the badge is missing or reports no badge;
        /// for example, a set window with Badge.HasBadge true reads false, so the badge wins over
        /// the window.
        /// </summary>
        public bool HasBreedingWindow
        {
          
            get
            {
                bool? hasBadge;
                if (BreedingWindow != null)
                {
                    hasBadge = Badge?.HasBadge;
                    return !hasBadge.GetValueOrDefault();
                }
                return false;
            }
        }

        public string GroupName
        {
            get { return _groupName; }
            set
            {
                SetProperty(ref _groupName, value);
            }
        }

        public LactationStatuses LactationStatuses { get; set; }

        public string LactationIcon
        {
            get { return _lactationIcon; }
           set
            {
                SetProperty(ref _lactationIcon, value);
            }
        }




        public List<ReportActionItem> ActionItems
        {
            get
            {
                return _actionItems;
            }
            set
            {
                SetProperty(ref _actionItems, value);
            }
        }

        /// <summary>
        /// Starts false because the constructor assigns an empty list; it raises no change notice
        /// of its own, so views see updates only when they read it again.
        /// </summary>
        public bool IsEditable { get { return ActionItems.Count > 0;} }


        public ReportType ReportDisplayType
        {
            get { return _reportDisplayType; }
            set
            {
                // The field is set directly, so no notice is raised for ReportDisplayType itself;
                // only the Cells assignment below notifies.
                _reportDisplayType = value;
                if (_reportDisplayType == ReportType.Short)
                {
                    // Keeps only cells whose own display type is Short, in the dictionary's
                    // enumeration order; any type other than Short or Long leaves Cells as it was.
                    Cells = DisplayCells.Values.Where(c => c.ReportDisplayType == ReportType.Short).ToList();
                } else if (_reportDisplayType == ReportType.Long)
                {
                    Cells = DisplayCells.Values.ToList();
                }
            }
        }

        public int? NavigationId { get; set; }
        public Action<ReportRowViewModel> NavigationAction { get; set; }

        public ReportRowViewModel(Action<BreedingWindowDialogViewModel> onClickBreedingWindow)
        {
            ActionItems = new List<ReportActionItem>();
            _onClickBreedingWindow = onClickBreedingWindow;
        }

    

        public void NavigateTo()
        {
            // Passes this row to the navigation handler; nothing happens when no handler is set.
            NavigationAction?.Invoke(this);
        }

     


        /// <summary>
        /// Created on first read and cached, so every binding shares one command instance.
        /// </summary>
        public ICommand OpenBreedingWindowDialogCommand => _openBreedingWindowDialogCommand ?? (_openBreedingWindowDialogCommand = new MvxCommand(OnOpenBreedingWindowDialog));

        private void OnOpenBreedingWindowDialog()
        {
            // The row's values are read at click time, so the dialog gets whatever window, group,
            // title and lactation status the row holds at that moment.
            _onClickBreedingWindow?.Invoke(new BreedingWindowDialogViewModel(BreedingWindow,GroupName,DisplayTitle,LactationStatuses));
        }
        
    }
}
