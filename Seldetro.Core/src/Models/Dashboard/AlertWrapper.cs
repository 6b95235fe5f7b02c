/*
 * Wraps an AlertModel and derives display fields from it. Assigning Alert, including through the
 * constructor, fills the title, both colors and the icon at once from the newly set alert.
 */
using Seldetro.Core.Converters;
using Seldetro.Core.Helpers;

namespace Seldetro.Core.Models.Dashboard
{
    public class AlertWrapper
    {
        private AlertModel _alert;

        public AlertWrapper()
        {
        }

        public AlertWrapper(AlertModel alert)
        {
            Alert = alert;
        }

        public AlertModel Alert
        {
            get => _alert;
            // Assigning null stores null but keeps the display fields of the previous alert,
            // because SeAlert returns early.
            set
            {
                _alert = value;
                SeAlert();
            }
        }

        public string DisplayTitle { get; set; }

        public string HeaderColor { get; set; }

        public string BodyColor { get; set; }
        
        public string IconName { get; set; }

        public string CalcDate { get; set; }

        private void SeAlert()
        {
            if (_alert == null)
            {
                return;
            }

            // The translation key is "Alarts_" followed by the AlertLocalization member name, so a
            // member named X gives "Alarts_X".
            DisplayTitle = TextSourceValueConverter.Instance.GetTranslation($"Alarts_{_alert.AlertLocalization}");
            SetColorBackground();
            IconName = SearchHelper.GetIconForEntity(_alert.EntityType);
        }

        /// <summary>
        /// Only Maintenance and the four Incidents types set colors; any other type leaves both
        /// colors as they were, null on a fresh wrapper.
        /// </summary>
        private void SetColorBackground()
        {
            switch (_alert.AlertType)
            {
                case Enums.AlertTypes.Maintenance:
                    BodyColor = "#1999D6";
                    HeaderColor = "#2978A0";
                    break;
                case Enums.AlertTypes.Incidents:
                case Enums.AlertTypes.Incidents1:
                case Enums.AlertTypes.Incidents2:
                case Enums.AlertTypes.Incidents3:
                    BodyColor = "#E42420";
                    HeaderColor = "#A51E22";
                    break;
            }
        }
    }
}
