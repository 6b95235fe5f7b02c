/*
 * Represents one selectable chart type in a chart picker, with its translated name, selection
 * state and colour. The constructor maps the GraphType to a translation key and, for the routine
 * and consistency charts, hides the setup button. Selecting or deselecting the item switches Color
 * between two fixed values, so views bound to Color follow the selection.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Models.Chart.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart
{
    public class ChartTypeItem : MvxNotifyPropertyChanged
    {
        #region Properties
        private GraphType _graphType;
        private string _nameTranslation;
        private bool _isSelected;
        private bool _isSetupBtnHidden;
        private string _color;
        private bool _isLast;
        #endregion

        /// <summary>
        /// Position supplied by the creator; it cannot change after construction.
        /// </summary>
        public int Index { get; }
        public ChartTypeItem(GraphType graphType, int index)
        {
            Index = index;
            GraphType = graphType;
            // Setting false runs the IsSelected setter, so every new item starts with the
            // unselected Color rather than null.
            IsSelected = false;

            // Several GraphType values share one translation key. For example, HealthGraph and
            // FinishingHealthGraph both show the CowChartView_Health text, and DailyHeatStress and
            // BranchHeatStressGraph both use GroupChartView_DailyHeatstress.
            switch (graphType)
            {
                case GraphType.ReproductionGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("CowChartView_Heat");
                    break;
                case GraphType.HealthGraph:
                case GraphType.FinishingHealthGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("CowChartView_Health");
                    break;
                case GraphType.ShiftMilkGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("CowChartView_ShiftYield");
                    break;
                case GraphType.RoutineActivity:
                    IsSetupBtnHidden = true;
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_RoutineActivity");
                    break;
                case GraphType.RoutineRumination:
                    IsSetupBtnHidden = true;
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_RoutineRumination");
                    break;
                case GraphType.RoutineRuminationConsistency:
                case GraphType.FinishingGroupConsistencyGraph:
                    IsSetupBtnHidden = true;
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_RuminationConsistency");
                    break;
                case GraphType.RoutineHeatStress:
                case GraphType.FinishingGroupDailyHeatStressGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_RoutineHeatStress");
                    break;
                case GraphType.DailyHeatStress:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_DailyHeatstress");
                    break;
                case GraphType.BranchHeatStressGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_DailyHeatstress");
                    break;
                case GraphType.BranchConsistencyGraph:
                    NameTranslation = TextSourceValueConverter.Instance.GetTranslation("GroupChartView_RuminationConsistency");
                    IsSetupBtnHidden = true;
                    break;
                // Any other GraphType leaves NameTranslation null and IsSetupBtnHidden false.
                default:
                    return;
            }
        }

        public GraphType GraphType
        {
            get => _graphType;
            set => SetProperty(ref _graphType, value);
        }

        public string NameTranslation
        {
            get => _nameTranslation;
            set => SetProperty(ref _nameTranslation, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Color is reassigned on every set, even when the value is unchanged and
                // SetProperty raises no notification.
                SetProperty(ref _isSelected, value);
                if (_isSelected)
                {
                    Color = "#178B82";
                }
                else
                {
                    Color = "#003040";
                }
            }
        }

        /// <summary>
        /// The constructor sets this to true only for RoutineActivity, RoutineRumination,
        /// RoutineRuminationConsistency, FinishingGroupConsistencyGraph and BranchConsistencyGraph.
        /// </summary>
        public bool IsSetupBtnHidden
        {
            get => _isSetupBtnHidden;
            set => SetProperty(ref _isSetupBtnHidden, value);
        }

        public string Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        /// <summary>
        /// Never set by this class itself.
        /// </summary>
        public bool IsLast
        {
            get => _isLast;
            set => SetProperty(ref _isLast, value);
        }

    }
}
