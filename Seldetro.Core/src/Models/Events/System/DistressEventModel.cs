using System;
using System.Globalization;
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Enums;

namespace Seldetro.Core.Models.Events.System
{
    /// <summary>
    /// A distress alert. The alert type is shown translated through its enum key.
    /// </summary>
    public class DistressEventModel : SystemEventModel
    {
        #region Properties

        [DispalyEvent("EventList_DistressType", IsDefault = true, TranslateKey = "Enum_DistressAlertType_{0}")]
        public DistressAlertType AlertType { get; set; }

        public int Duration { get; set; }

        [DispalyEvent("EventList_AlertDuration")]
        public string DurationText { get; set; }

        [DispalyEvent("EventList_DaysInPregnancy")]
        public int? DaysInPregnancy { get; set; }

        #endregion

        #region Help Methods

        /// <summary>
        /// Duration is treated as minutes. For example, 135 gives "02:15". Zero or a negative value
        /// gives an empty text. The hours include whole days, so 1500 minutes shows as "25:00".
        /// </summary>
        public void SetDisplayTexts()
        {
            if(Duration > 0)
            {
                var timeSpan = TimeSpan.FromMinutes(Duration);
                DurationText = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", (long)timeSpan.TotalHours, timeSpan.Minutes);
            }
            else
            {
                DurationText = "";
            }
        }

        #endregion
    }
}
