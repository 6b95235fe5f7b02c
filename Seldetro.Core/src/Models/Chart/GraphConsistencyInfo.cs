/*
 * Holds the bindable state of a chart's consistency panel: whether it is open, the severity with
 * its icon and colour, and the recent average and consistency figures as text. SetInfo opens the
 * panel and, when a severity is given, assigns it, which in turn fills the icon and colour.
 * Assigning a null severity instead closes the panel and clears both figures.
 */
using Seldetro.Core.Models.Chart.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart
{
    public class GraphConsistencyInfo : MvxNotifyPropertyChanged
    {
        #region Properties
        private bool _isPanelOpen;
        private string _severityIcon;
        private string _severityColor;
        private string _lastDaysAverage;
        private string _lastDaysConsistency;
        private ConsistencySeverity? _consistencySeverity;
        #endregion

        #region Public properties

        public bool IsPanelOpen
        {
            get => _isPanelOpen;
            set => SetProperty(ref _isPanelOpen, value);
        }

        public string SeverityIcon
        {
            get => _severityIcon;
            set => SetProperty(ref _severityIcon, value);
        }

        public string SeverityColor
        {
            get => _severityColor;
            set => SetProperty(ref _severityColor, value);
        }

        public string LastDaysAverage
        {
            get => _lastDaysAverage;
            set => SetProperty(ref _lastDaysAverage, value);
        }

        public string LastDaysConsistency
        {
            get => _lastDaysConsistency;
            set => SetProperty(ref _lastDaysConsistency, value);
        }

        public ConsistencySeverity? ConsistencySeverity
        {
            get => _consistencySeverity;
            set
            {
                // The follow-up work below runs on every set, even when the value is unchanged.
                SetProperty(ref _consistencySeverity, value);
                if (_consistencySeverity != null)
                {
                    SetSeverityInfo();
                }
                else
                {
                    // SeverityIcon and SeverityColor keep their previous values in this branch.
                    IsPanelOpen = false;
                    LastDaysConsistency = null;
                    LastDaysAverage = null;
                }
            }
        }
        #endregion

        #region Private methods

        private void SetSeverityInfo()
        {
            // Only Intermediate and High change the icon and colour; any other severity leaves
            // them as they were.
            switch (ConsistencySeverity)
            {
                case Enums.ConsistencySeverity.Intermediate:
                    SeverityColor = "#FFCC08";
                    SeverityIcon = "group_consistency_yellow"; 
                    break;
                case Enums.ConsistencySeverity.High:
                    SeverityColor = "#F04C39";
                    SeverityIcon = "group_consistency_red";
                    break;
            }
        }
        #endregion

        #region Public methods
        public void SetInfo(ConsistencySeverity? consistencySeverity, int? lastDaysAverage, int? lastDaysConsistency)
        {
            // The panel opens even when the call then returns without data, and earlier figures
            // stay in place.
            IsPanelOpen = true;
            if (consistencySeverity == null || (consistencySeverity == null && consistencySeverity == 0))
            {
                return;
            }

            // Assigned before the figures, so the icon and colour are updated first through the
            // setter.
            ConsistencySeverity = consistencySeverity;
            // A null figure becomes a null string; for example, 7 becomes "7".
            LastDaysAverage = lastDaysAverage?.ToString();
            LastDaysConsistency = lastDaysConsistency?.ToString();
        }
        #endregion
    }
}
