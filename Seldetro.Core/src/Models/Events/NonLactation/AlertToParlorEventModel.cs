/*
 * Alert event carrying a screen message and a segments text. The segments property is the one
 * flagged IsDefault in its display attribute.
 */
using Seldetro.Core.Infra.Attributes;
using Seldetro.Core.Models.Reports;

namespace Seldetro.Core.Models.Events.NonLactation
{
    public class AlertToParlorEventModel : BaseEventModel
    {
        #region Properties

        [DispalyEvent("EventList_ScreenMessage")]
        public string ScreenMessage { get; set; }

        [DispalyEvent("EventList_Segments", IsDefault = true)]
        public string Segments { get; set; }

        #endregion
    }
}
