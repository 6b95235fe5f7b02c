/*
 * Backs one entry of a chart legend with bindable text, icon and colour values, plus the series
 * settings it is drawn with. The first non-empty colour assigned is remembered as the default, so
 * SetWarningColor can switch to a fixed warning colour and later restore the colour the item
 * started with.
 */
using Seldetro.Core.Models.Chart.Enums;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.Chart
{
    public class ChartLegendItem : MvxNotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Captured once by the Color setter and never changed afterwards; SetWarningColor(false)
        /// restores it.
        /// </summary>
        private string _defaultColor;
        private string _value;
        private string _iconName;
        private string _title;
        private string _color;
        private string _markerColor;
        #endregion

        #region Public properties

        public ChartLegendItem()
        {
            Setting = new SeriesSetting();
        }

        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public string IconName
        {
            get => _iconName;
            set => SetProperty(ref _iconName, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Color
        {
            get => _color;
            set
            {
                // Only the first non-empty value is kept. That includes the warning colour if
                // SetWarningColor(true) runs before any other colour is set.
                if (string.IsNullOrEmpty(_defaultColor))
                {
                    _defaultColor = value;
                }

                SetProperty(ref _color, value);
            }
        }

        public string MarkerColor
        {
            get => _markerColor;
            set => SetProperty(ref _markerColor, value);
        }

        public SeriesSetting Setting { get; set; }

        public string ValueFormat { get; set; }

        public bool IsEmpty { get; set; }

        #endregion

        public void SetWarningColor(bool isWarning)
        {
            if (isWarning)
            {
                Color = "#A51E22";
            }
            else
            {
                // If no colour was ever set, this assigns the null or empty default.
                Color = _defaultColor;
            }
        }
    }
}
